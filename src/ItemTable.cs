/*
 * Asset holding item definitions as a serialized list. A dictionary keyed by ItemID is rebuilt
 * from that list each time the asset is enabled.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ItemTable : ScriptableObject
{
	public Dictionary<string, ItemData> Datas = new Dictionary<string, ItemData>();
	public List<ItemData> ListDatas = new List<ItemData>();

	void OnEnable()
	{
		Datas.Clear();
		foreach(ItemData itemData in ListDatas){
			// Dictionary.Add throws on a repeated key, so every ItemID in ListDatas must be
			// unique.
			Datas.Add(itemData.ItemID, itemData);
		}
	}


}
[Serializable]
public class ItemData{

	public string ItemID;
	public string FromA;
	public string FromB;
	public string ToA;
	public string ToB;
	public string Flag;
	public bool Back;
	public bool Smart;

}
