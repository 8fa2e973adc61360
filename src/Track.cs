/*
 * Reports a purchase as an analytics event by logging the item, count and price.
 */
using UnityEngine;

/// <summary>
/// Analytics events.
/// </summary>
public static class Track
{
	public static void OnPurchase(string item, int count, int price)
	{
		Debug.Log("Track.OnPurchase: " + item + " x" + count + " " + price);
	}
}
