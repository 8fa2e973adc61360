/*
 * A keyhole that shows its key when its own flag is 2. It posts the light puzzle once, after all
 * three coloured keys reach 2. A touch without the needed item shows a hint and is refused.
 */
using UnityEngine;

public class ECBRoomLightSwitchEvent : ECTouchEvent
{
    public GameObject Key;

    public ECDetailEventData DetailEventData;

    public override void OnFlagChanged(object flagName)
    {
        base.OnFlagChanged(flagName);
        Key.SetActive(false);

        // The key is hidden first, so any status other than 2 leaves it off.
        if (FlagManager.Instance.GetFlagStatus(Flag) == 2)
            Key.SetActive(true);

        if (FlagManager.Instance.GetFlagStatus(ECEventFlags.r_b_light_goto) == 0 &&
            FlagManager.Instance.GetFlagStatus(ECEventFlags.r_b_light_key_yellow) == 2 &&
            FlagManager.Instance.GetFlagStatus(ECEventFlags.r_b_light_key_red) == 2 &&
            FlagManager.Instance.GetFlagStatus(ECEventFlags.r_b_light_key_blue) == 2)
        {
            // Setting the goto flag to 1 first stops the notification from being posted again on
            // later flag changes.
            FlagManager.Instance.SetFlagStatus(ECEventFlags.r_b_light_goto, 1, true, true);
            NotificationCenter.Instance.PostNotification("MSG_DETAIL_EVENT", DetailEventData);
        }
    }

    public override bool OnTouch()
    {
        if (Singleton<ItemManager>.Instance.CurrentItem !=
            NeedItem)
        {
            ECTextEvent.Show(Strings.LK_B_KEYHOLE);
            return false;
        }
        return base.OnTouch();
    }
}
