/// <summary>
/// Kind of popup: a regular one or an in-game ad.
/// </summary>
public enum PopupAddType
{
	Regular,
	InGameAd
}
