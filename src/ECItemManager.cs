/*
 * Holds a serializable list of items, each identified only by a string key.
 */
using System.Collections.Generic;
using UnityEngine;

public class ECItemManager : MonoBehaviour
{
	public List<ECItem> Items;
}

[System.Serializable]
public class ECItem
{
	public string Key;
}
