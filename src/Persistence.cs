using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Saved values in PlayerPrefs under the SaveKeys names: int and float as themselves, bool as int
/// 0/1, string as itself, an enum by its name, List&lt;string&gt; joined by ",".
/// A save slot is a PlayerPrefs string under its own key: one "name,t:value" line per SaveKeys value
/// present (t is i, f or s, how it is stored), then "sLastSaveTime,&lt;scene&gt;,&lt;time&gt;".
/// </summary>
public static class Persistence
{
	private const string PoolKey = "SaveDataPoolKeys";
	private const string CurrentKey = "CurrentSaveDataKey";

	public static T GetValue<T>(SaveKeys key)
	{
		return GetValue<T>(key, default(T));
	}

	public static T GetValue<T>(SaveKeys key, T defaultValue)
	{
		string name = key.ToString();
		if (!PlayerPrefs.HasKey(name))
		{
			return defaultValue;
		}
		Type type = typeof(T);
		if (type == typeof(int))
		{
			return (T)(object)PlayerPrefs.GetInt(name);
		}
		if (type == typeof(bool))
		{
			return (T)(object)(PlayerPrefs.GetInt(name) != 0);
		}
		if (type == typeof(float))
		{
			return (T)(object)PlayerPrefs.GetFloat(name);
		}
		string text = PlayerPrefs.GetString(name);
		if (type.IsEnum)
		{
			return (T)Enum.Parse(type, text);
		}
		if (type == typeof(List<string>))
		{
			return (T)(object)(text == string.Empty ? new List<string>() : text.Split(',').ToList());
		}
		return (T)(object)text;
	}

	public static void SetValue(SaveKeys key, int value)
	{
		PlayerPrefs.SetInt(key.ToString(), value);
	}

	public static void SetValue(SaveKeys key, bool value)
	{
		PlayerPrefs.SetInt(key.ToString(), value ? 1 : 0);
	}

	public static void SetValue(SaveKeys key, float value)
	{
		PlayerPrefs.SetFloat(key.ToString(), value);
	}

	public static void SetValue(SaveKeys key, string value)
	{
		PlayerPrefs.SetString(key.ToString(), value);
	}

	public static void SetValue(SaveKeys key, List<string> value)
	{
		PlayerPrefs.SetString(key.ToString(), string.Join(",", value.ToArray()));
	}

	public static void SetValue(SaveKeys key, Enum value)
	{
		PlayerPrefs.SetString(key.ToString(), value.ToString());
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}

	public static SaveKeys ConvertKey(this string key)
	{
		return (SaveKeys)Enum.Parse(typeof(SaveKeys), key);
	}

	/// <summary>
	/// Deletes everything but the list of save slots; the caller keeps the slots' strings itself.
	/// </summary>
	public static void ClearAllDatas()
	{
		string pool = PlayerPrefs.GetString(PoolKey);
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString(PoolKey, pool);
	}

	/// <summary>
	/// A 7 character prefix and the time as yyyyMMddHHmmss, e.g. "SaveKey20240105093012".
	/// </summary>
	public static string GenerateSaveDatakey()
	{
		return "SaveKey" + DateTime.Now.ToString("yyyyMMddHHmmss");
	}

	public static void SaveCurrentDatas(string key, string sceneAndTime)
	{
		PlayerPrefs.SetString(key, GetCurrentDatas() + "sLastSaveTime," + sceneAndTime);
		List<string> keys = GetPoolKeys();
		if (!keys.Contains(key))
		{
			keys.Add(key);
			PlayerPrefs.SetString(PoolKey, string.Join(",", keys.ToArray()));
		}
		PlayerPrefs.SetString(CurrentKey, key);
	}

	/// <summary>
	/// Replaces every saved value with the slot's.
	/// </summary>
	public static void LoadSaveData(string key)
	{
		string[] lines = PlayerPrefs.GetString(key).Split('\n');
		foreach (string name in Enum.GetNames(typeof(SaveKeys)))
		{
			PlayerPrefs.DeleteKey(name);
		}
		// The last line is the slot's scene and time.
		for (int i = 0; i < lines.Length - 1; i++)
		{
			int comma = lines[i].IndexOf(',');
			string name = lines[i].Substring(0, comma);
			string value = lines[i].Substring(comma + 3);
			switch (lines[i][comma + 1])
			{
			case 'i':
				PlayerPrefs.SetInt(name, int.Parse(value));
				break;
			case 'f':
				PlayerPrefs.SetFloat(name, float.Parse(value));
				break;
			default:
				PlayerPrefs.SetString(name, value);
				break;
			}
		}
		PlayerPrefs.SetString(CurrentKey, key);
		PlayerPrefs.Save();
	}

	public static void DeleteSaveData(string key)
	{
		PlayerPrefs.DeleteKey(key);
		List<string> keys = GetPoolKeys();
		keys.Remove(key);
		PlayerPrefs.SetString(PoolKey, string.Join(",", keys.ToArray()));
		if (PlayerPrefs.GetString(CurrentKey) == key)
		{
			PlayerPrefs.DeleteKey(CurrentKey);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Logs the current saved values.
	/// </summary>
	public static void Test()
	{
		Debug.Log(GetCurrentDatas());
	}

	private static List<string> GetPoolKeys()
	{
		string pool = PlayerPrefs.GetString(PoolKey);
		return string.IsNullOrEmpty(pool) ? new List<string>() : pool.Split(',').ToList();
	}

	private static string GetCurrentDatas()
	{
		string datas = string.Empty;
		foreach (string name in Enum.GetNames(typeof(SaveKeys)))
		{
			if (!PlayerPrefs.HasKey(name))
			{
				continue;
			}
			// A key holds one kind of value; the others give their default.
			string text = PlayerPrefs.GetString(name, null);
			float number = PlayerPrefs.GetFloat(name, float.NaN);
			if (text != null)
			{
				datas += name + ",s:" + text + "\n";
			}
			else if (!float.IsNaN(number))
			{
				datas += name + ",f:" + number.ToString("R") + "\n";
			}
			else
			{
				datas += name + ",i:" + PlayerPrefs.GetInt(name) + "\n";
			}
		}
		return datas;
	}
}
