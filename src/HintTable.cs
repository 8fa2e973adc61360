/*
 * Asset listing hint entries, each tying a scene and a flag to a hint ID and a price.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HintTable : ScriptableObject {
	public List<HintData> ListDatas = new List<HintData>();
}
[Serializable]
public class HintData{

	public string Scene;
	public string Flag;
	public string HintID;
	public int Price;

}
