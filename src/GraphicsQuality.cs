/// <summary>
/// Quality levels; Globals passes the int value straight to SetQualityLevel, so the order matters.
/// </summary>
public enum GraphicsQuality
{
	Low,
	Medium,
	High
}
