/*
 * On start, shows the store price of the product named after Coin's object, with the yen sign
 * swapped for its fullwidth form. The label is left unchanged when no price comes back.
 */
using UnityEngine;


public class CoinItem : MonoBehaviour
{
    public tk2dTextMesh Label;
    public GameObject Coin;

	void Start()
	{
		string price = Native.RequestPurchaseProductPrice(Coin.name);
		if (!string.IsNullOrEmpty(price)) {
			price = price.Replace("¥","￥");
			Label.text = price;
		}
	}
}
