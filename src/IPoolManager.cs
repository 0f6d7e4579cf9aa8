/// <summary>
/// A pool of objects created once at start and reused by the flight scene.
/// </summary>
public interface IPoolManager
{
	void InitializePool();
	void ResetPool();
}
