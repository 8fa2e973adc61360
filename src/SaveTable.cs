/*
 * Asset listing saved entries, each with a flag, a type, a default value and a current value, all
 * as strings.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SaveTable : ScriptableObject {

	public List<SaveData> Datas = new List<SaveData>();
}
[Serializable]
public class SaveData{

	public string Flag;
	public string Type;
	public string DefaultValue;
	public string Value;
}
