/*
 * A list button for one scrap; a scrap whose flag status is 0 shows "???" and has its collider
 * disabled so it can't be tapped.
 */
using UnityEngine;

public class ScrapItem : Button
{
	public ScrapData Data;
	public tk2dTextMesh Title;
	
	public void Initialize(ScrapData data)
	{
		Data = data;
		
		if (FlagManager.Instance.GetFlagStatus(data.ID) == 0)
		{
			Title.text = "???";
			GetComponent<BoxCollider2D>().enabled = false;
		}
		else
		{
			Title.text = Localize.Format(data.ID + "_TITLE");
		}
	}

	public void ShowNote()
	{
	}
}
