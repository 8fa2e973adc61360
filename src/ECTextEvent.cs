/*
 * Touch event that posts TEXT_EVENT with its text key; the static Show methods post the same
 * message for any key.
 */
using UnityEngine;

public class ECTextEvent : ECTouchEvent
{
    [HideInInspector]
    public string TextKey;

    public bool IsNeedCloseLight = false;

    public override bool OnTouch()
    {
        // The base result is ignored, and this always returns true, so it consumes the tap.
        base.OnTouch();

        if (Sound != null)
        {
            GameManager.Sound.PlaySE(Sound.name);
        }

        NotificationCenter.Instance.PostNotification(MSG.TEXT_EVENT, TextKey);

        return true;
    }

    public static void Show(string key)
    {
        NotificationCenter.Instance.PostNotification(MSG.TEXT_EVENT, key);
    }

    public static void Show(Strings key)
    {
        NotificationCenter.Instance.PostNotification(MSG.TEXT_EVENT, key.ToString());
    }
}
