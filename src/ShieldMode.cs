/// <summary>
/// Five values; NoShield, numbered 0, is what an unset field holds.
/// </summary>
public enum ShieldMode
{
	NoShield,
	Invulnerable,
	AutoPilot,
	Skull,
	Drunk
}
