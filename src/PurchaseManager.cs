using UnityEngine;

/// <summary>
/// Grants coins through PlayerDatas when a purchase completes, with each listed PurchaseItems value
/// adding its own coin count. Values not listed grant nothing.
/// </summary>
public class PurchaseManager : Singleton<PurchaseManager> {
	
	public int item0 = 0;
	
	public void OnPurchaseCompleted(PurchaseItems item)
	{
		switch(item){
			case PurchaseItems.coin1:
				PlayerDatas.Instance.AddCoin (1);
				break;
			case PurchaseItems.coin2:
				PlayerDatas.Instance.AddCoin (2);
				break;
			case PurchaseItems.coin5:
				PlayerDatas.Instance.AddCoin (5);
				break;
			case PurchaseItems.coin16:
				PlayerDatas.Instance.AddCoin (16);
				break;
			case PurchaseItems.coin23:
				PlayerDatas.Instance.AddCoin (23);
				break;
			case PurchaseItems.coin31:
				PlayerDatas.Instance.AddCoin (31);
				break;
			case PurchaseItems.coin70:
				PlayerDatas.Instance.AddCoin (70);
				break;
		}
	}
	
	public void OnReviewCompleted()
	{
		// A completed review pays out the same single coin as the coin1 purchase.
		OnPurchaseCompleted(PurchaseItems.coin1);
	}
}
