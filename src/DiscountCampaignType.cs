/// <summary>
/// Three discount set kinds; Globals starts with DiscountSet3.
/// </summary>
public enum DiscountCampaignType
{
	DiscountSet3,
	DiscountSet4,
	DiscountSet5
}
