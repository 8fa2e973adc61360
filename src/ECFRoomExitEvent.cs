/*
 * Leaving the room stops the music, records ISGoEND in PlayerPrefs, then fades to an ending panel.
 */
using UnityEngine;

public class ECFRoomExitEvent : ECTouchEvent
{
	public override bool OnTouch()
	{
		GameManager.Sound.StopBGM();
        PlayerPrefs.SetInt("ISGoEND", 1);
		PlayerPrefs.Save();
		GameManager.Sound.PlaySE(Sounds.se_window_open);
		Singleton<GUIGroup>.Instance.Fade(() =>
        {
            // Ending 8 needs item_recorder absent and every mark collected; any other case gets
            // ending 7.
            if (!Singleton<ItemManager>.Instance.ContainsItem("item_recorder") && PlayerDatas.GetCurrentMarkCount() == PlayerDatas.GetTotalMarkCount())
                Singleton<GUIGroup>.Instance.ShowEndingPanel(8);
            else
                Singleton<GUIGroup>.Instance.ShowEndingPanel(7);
        });
        return base.OnTouch();
	}
}
