/*
 * Touch event that ends its own flag, starts its scrap flag and posts GET_SCRAP.
 */
using UnityEngine;

public class ECScrapEvent : ECTouchEvent
{
    public string ScrapFlag;

    /// <summary>
    /// Bypasses the base checks, so it needs no item or count.
    /// </summary>
    public override bool OnTouch()
    {
        if (Sound != null)
        {
            GameManager.Sound.PlaySE(Sound.name.ToString());
        }

        FlagManager.Instance.SetFlagStatus(Flag, (int)ECEventStatus.Over);
        FlagManager.Instance.SetFlagStatus(ScrapFlag, (int)ECEventStatus.Start, true, true);
        NotificationCenter.Instance.PostNotification(MSG.GET_SCRAP, ScrapFlag);

        return true;
    }
}
