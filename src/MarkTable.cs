/*
 * Asset listing marks, each an ID string paired with a type string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MarkTable : ScriptableObject {

	public List<MarkData> Datas = new List<MarkData>();

}
[Serializable]
public class MarkData{
	public string ID;
	public string Type;

}
