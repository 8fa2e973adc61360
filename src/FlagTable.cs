/*
 * Asset holding a list of flag names with their integer statuses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FlagTable : ScriptableObject
{
    public List<FlagData> Datas = new List<FlagData>();
}

[Serializable]
public class FlagData
{
    public string Flag;
    public int Status;
}
