/// <summary>
/// Numbered from 0, so any unset field of this type reads removeads.
/// </summary>
public enum PurchaseItems
{
	removeads,
	coin1,
	coin2,
	coin5,
	coin16,
	coin23,
	coin31,
	coin70
}
