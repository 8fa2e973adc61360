/*
 * Asset listing navigation links and grouping them by their From value into a dictionary. The
 * dictionary is rebuilt each time the asset is enabled, so all links leaving one place come back
 * from a single lookup.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class NavigationTable : ScriptableObject
{
	public List<NavigationData> ListDatas = new List<NavigationData>();
	public Dictionary<string, List<NavigationData>> Datas = new Dictionary<string, List<NavigationData>>();

	void OnEnable()
	{
		Datas.Clear();
		foreach(NavigationData itemData in ListDatas){
			// Repeated From values are expected. Each value gets one list, which keeps the order
			// of ListDatas.
			if(!Datas.ContainsKey(itemData.From)){
				Datas.Add(itemData.From, new List<NavigationData>());
			}
			Datas[itemData.From].Add(itemData);
		}
	}
}
[Serializable]
public class NavigationData
{
	public string From;
	public string To;
	public string Source;
	public int X;
	public int Y;
	public Directions Direction;
	public string Source2;
	public bool IsQuick;
	public string Sound;
}
