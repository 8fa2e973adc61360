/*
 * Asset listing scrap entries, each an ID with Background and Smart strings.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ScrapTable : ScriptableObject {

	public List<ScrapData> Datas = new List<ScrapData>();

}
[Serializable]
public class ScrapData{
	public string ID;
	public string Background;
	public string Smart;
}
