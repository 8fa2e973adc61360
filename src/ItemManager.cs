/*
 * Singleton that keeps the player's inventory as a list of item ID strings plus one equipped ID.
 * It reads both from Persistence when initialized and writes them back after each change.
 * Combining and dismantling look up recipes in MasterDatas.Items, and each method that changes
 * items posts notifications such as ITEM_ADDED, ITEM_REMOVED, ITEM_UPDATED or MSG_ITEM_EQUIP. The
 * list may hold duplicates, and each removal takes out one occurrence.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemManager : Singleton<ItemManager>
{
	public List<string> CurrentItems;
	
	public string CurrentItem;
	
	protected override void Initialize ()
	{
		base.Initialize ();
		Load ();
	}
	
	public void Equip (string itemID)
	{
		CurrentItem = itemID;
		NotificationCenter.Instance.PostNotification ("MSG_ITEM_EQUIP", itemID);
		Save ();
	}
	
	public void Demount ()
	{
		CurrentItem = string.Empty;
		NotificationCenter.Instance.PostNotification ("MSG_ITEM_EQUIP", null);
		Save ();
	}
	
	public string Combine (string itemA, string itemB)
	{
		string result = string.Empty;
		
		// The loop has no break, so when several recipes match, the last one enumerated wins.
		// Inputs match in either order: a recipe made from x and y is found by Combine(y, x).
		foreach (var item in MasterDatas.Items) {
			var data = item.Value;
			if ((data.FromA == itemA || data.FromA == itemB) && (data.FromB == itemA || data.FromB == itemB)) {
				result = data.ItemID;
			}
		}
		
		// With no match, nothing is saved or posted and an empty string is returned.
		if (result != string.Empty) {
			CurrentItems.Add (result);
			CurrentItems.Remove (itemA);
			CurrentItems.Remove (itemB);
			Save ();		
			NotificationCenter.Instance.PostNotification ("ITEM_ADDED", result);
			NotificationCenter.Instance.PostNotification ("ITEM_UPDATED", null);
		}
		
		return result;
	}
	
	public List<string> Dismantle (string itemID)
	{
		List<string> result = new List<string>();
		
		foreach (var item in MasterDatas.Items) {
			var data = item.Value;
			if (data.ItemID == itemID) {
				if (data.ToA != string.Empty) {
					result.Add(data.ToA);
					CurrentItems.Add (data.ToA);
					NotificationCenter.Instance.PostNotification ("ITEM_ADDED", data.ToA);
					NotificationCenter.Instance.PostNotification ("ITEM_UPDATED", null);
				}
				if (data.ToB != string.Empty) {
					result.Add(data.ToB);
					CurrentItems.Add (data.ToB);
					NotificationCenter.Instance.PostNotification ("ITEM_ADDED", data.ToB);
					NotificationCenter.Instance.PostNotification ("ITEM_UPDATED", null);
				}
				// The source item is kept when the recipe lists no outputs. Remove already saves,
				// so the Save after it writes the same state again.
				if (result.Count > 0) {
					Remove(itemID);
					Save();
				}
				break;
			}
		}
		
		return result;
	}
	
	public void Remove (string itemID)
	{
		CurrentItems.Remove (itemID);
		
		if (CurrentItem == itemID) {
			CurrentItem = string.Empty;
		}
		
		Save ();
		NotificationCenter.Instance.PostNotification ("ITEM_REMOVED", itemID);		
		// Posted on every removal, even when the removed item was not the equipped one.
		NotificationCenter.Instance.PostNotification ("MSG_ITEM_EQUIP", null);
		NotificationCenter.Instance.PostNotification ("ITEM_UPDATED", null);
	}
	
	public void Load ()
	{
		CurrentItem = Persistence.GetValue<string> (SaveKeys.ItemControllerCurrentItem, string.Empty);
		List<string> defaultValue = new List<string>();
		// Falls back to an empty list when nothing has been saved yet.
		CurrentItems = Persistence.GetValue<List<string>> (SaveKeys.ItemControllerItems, defaultValue);
	}
	
	public void Save ()
	{
		Persistence.SetValue (SaveKeys.ItemControllerCurrentItem, CurrentItem);
		Persistence.SetValue (SaveKeys.ItemControllerItems, CurrentItems);
		Persistence.Save ();
	}
	
	public  bool ContainsItem (string item)
	{
		for (int i = 0; i < CurrentItems.Count; i++) {
			if (CurrentItems [i] == item) {
				return true;	
			}
		}
		return false;
	}
	
	public void OnGetItem (string itemID)
	{
		CurrentItems.Add (itemID);
		Save ();
		NotificationCenter.Instance.PostNotification ("ITEM_ADDED", itemID);		
		NotificationCenter.Instance.PostNotification ("ITEM_UPDATED", null);
	}
	
	
}
