/*
 * Lists every save slot named in the comma-separated PlayerPrefs entry SaveDataPoolKeys as
 * SaveDataItem rows, newest key first. It can also add a fresh slot holding the current scene and
 * time, then rebuild the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SaveDataPanel : Panel
{
	public Transform ItemParent;
	
	public SaveDataItem SaveDataItemPrefab;
	
	public tk2dUIScrollableArea ScrollableArea;
	
	public int ContentHeight;
    
	protected override void OnPanelShowing()
	{
		base.OnPanelShowing();
		Format();
	}

	/// <summary>
	/// Format this instance.
	/// </summary>
	public void Format()
	{
		// Format empties the container and rebuilds every row; each row sits ContentHeight below
		// the previous one, so with ContentHeight 100 the third row is at y = -200.
		ItemParent.Clear();
		
		int num = 0;
		
		string saveDataPoolKeys = PlayerPrefs.GetString("SaveDataPoolKeys");
		
		if (!string.IsNullOrEmpty(saveDataPoolKeys))
		{
			List<string> list = saveDataPoolKeys.Split(',').ToList<string>();
			
			// Keys are read in stored order, so reversing puts the last-added key at the top.
			list.Reverse();
			
			foreach (string key in list)
			{
				SaveDataItem saveDataItem = GameManager.Instantiate<SaveDataItem>(SaveDataItemPrefab);
				saveDataItem.transform.parent = this.ItemParent;
				saveDataItem.Initialize(key);
				saveDataItem.transform.localPosition = new Vector3(0f, (float)(num*-this.ContentHeight), 0f);
				num++;
			}
		}
		
		ScrollableArea.ContentLength = num * 100;
	}
	
	private void NewGame()
	{
		string sScene = GameController.Instance.CurrentScene.name.Replace("(Clone)", string.Empty);
		string sLastSaveTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		
		// セーブデータを保存.
		Persistence.SaveCurrentDatas(Persistence.GenerateSaveDatakey(), sScene + "," + sLastSaveTime);
		// Flushes PlayerPrefs before the list re-reads SaveDataPoolKeys.
		PlayerPrefs.Save();

		Format();
	}
}
