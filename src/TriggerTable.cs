/*
 * Asset listing triggers and grouping them by Flag into a dictionary of lists, rebuilt each time
 * the asset is enabled. Every trigger for one flag then comes back from a single lookup. Each
 * entry pairs a flag and status with a type, a target flag, a target status and a parameter.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TriggerTable : ScriptableObject
{
	public List<TriggerData> ListDatas = new List<TriggerData>();
	public Dictionary<string, List<TriggerData>> Datas = new Dictionary<string, List<TriggerData>>();

	void OnEnable()
	{
		// Cleared first so a repeated OnEnable does not add each entry twice.
		Datas.Clear();
		foreach(TriggerData triggerData in ListDatas){
			// Repeated Flag values share one list, which keeps the order of ListDatas.
			if(!Datas.ContainsKey(triggerData.Flag)){
				Datas.Add(triggerData.Flag, new List<TriggerData>());
			}
			Datas[triggerData.Flag].Add(triggerData);
		}
	}
}
[Serializable]
public class TriggerData{

	public string Flag;
	public int Status;
	public string Type;
	public string TargetFlag;
	public int TargetStatus;
	public string Parameter;
	
}
