/*
 * Shows one save slot in the save list and acts on it. It turns the slot key into a creation
 * timestamp, reads the last-save scene and time stored under that key in PlayerPrefs, and marks
 * the slot whose key equals CurrentSaveDataKey. The private handlers delete, overwrite, log or
 * load the slot through Persistence, and deleting rebuilds the whole list through the save-data
 * panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SaveDataItem : MonoBehaviour
{
	public tk2dTextMesh Title;
	public tk2dTextMesh LastSaveTime;
	public string SaveKey;
	public GameObject IsUsing;

	public void Initialize(string key)
	{
		// The key must be at least 21 characters long: characters 7 to 20 are read as
		// yyyyMMddHHmmss digits and regrouped as "yyyy-MM-dd HH:mm:ss", and a shorter key throws.
		string value = key.Substring(7, 4) + "-" + key.Substring(11, 2) + "-" + key.Substring(13, 2) + " " + key.Substring(15, 2) + ":" + key.Substring(17, 2) + ":" + key.Substring(19, 2);
		this.SaveKey = key;
		this.Title.text = Localize.Format(Strings.LK_CREATE_TIME, new object[0]) + value;
		this.LastSaveTime.text = string.Empty;
		string @string = PlayerPrefs.GetString(this.SaveKey);
		if (!string.IsNullOrEmpty(@string))
		{
			// Only the last newline-separated record is examined; it is expected in the form
			// "sLastSaveTime,scene,time", whose scene and time part SaveGameData writes.
			string[] array = @string.Split(new char[]
			{
				'\n'
			});
			string[] array2 = array[array.Length - 1].Split(new char[]
			{
				','
			});
			if (array2[0] == "sLastSaveTime")
			{
				// Scene names map to localization keys by prefix and upper-casing; when no Strings
				// enum member has that name, the "_SAVE" variant is used instead.
				string text = "LK_RN_" + array2[1].ToUpper();
				List<string> list = Enum.GetNames(typeof(Strings)).ToList<string>();
				if (!list.Contains(text))
				{
					text += "_SAVE";
				}
				this.LastSaveTime.text = Localize.Format(text, new object[0]) + "\n" + array2[2];
			}
		}
		this.IsUsing.SetActive(PlayerPrefs.GetString("CurrentSaveDataKey") == this.SaveKey);
	}

	private void DeleteGameData()
	{
		Persistence.DeleteSaveData(SaveKey);
		
		// リストを更新.
		Singleton<GUIGroup>.Instance.SaveData.Format();
	}

	private void SaveGameData()
	{
		// Instantiated scenes carry a "(Clone)" suffix, which is stripped so the stored name is
		// the plain scene name.
		string sScene = GameController.Instance.CurrentScene.name.Replace("(Clone)", string.Empty);
		string sLastSaveTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		
		Persistence.SaveCurrentDatas(SaveKey, sScene + "," + sLastSaveTime);
	}

	private void ShowGameData()
	{
		string value = PlayerPrefs.GetString(SaveKey);
		Debug.Log(value);
	}

	private void LoadGameData()
	{
		// Everything runs inside the fade callback, so the panels are hidden and the scene is
		// switched while the screen is covered; a slot without game data shows the attention panel
		// instead of loading a scene.
		Singleton<GUIGroup>.Instance.Fade(delegate
		{
			Singleton<GUIGroup>.Instance.Startup.gameObject.SetActive(false);
			Singleton<GUIGroup>.Instance.SaveData.gameObject.SetActive(false);
			
			// セーブデータをロード.
			Persistence.LoadSaveData(SaveKey);
			GameController.Instance.LoadGameData();
			
			if (!PlayerDatas.Instance.IsHasGameData)
			{
				Singleton<GUIGroup>.Instance.ShowAttentionPanel();
			}
			else
			{
				GameController.Instance.LoadScene(Singleton<Navigation>.Instance.CurrentScene, Singleton<Navigation>.Instance.CurrentSource);
			}
		});
	}
}
