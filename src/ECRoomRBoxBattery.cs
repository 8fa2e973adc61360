/*
 * Toggles a battery in a slot when touched. Holding the battery item places it and sets
 * set_item_battery_on to 1. Touching with anything else while it is placed gives the item back and
 * sets the flag to 0. Battery's visibility always follows that flag, and Light follows it only
 * while item_glassball_seted is 2. Start applies the same mapping, so a reloaded scene matches the
 * saved flags.
 */
using UnityEngine;

public class ECRoomRBoxBattery : ECTouchEvent
{
    public GameObject Battery;
    public GameObject Light;

    public override bool OnTouch()
    {
        if (Singleton<ItemManager>.Instance.CurrentItem == "item_battery")
        {
            Singleton<ItemManager>.Instance.Remove("item_battery");
            FlagManager.Instance.SetFlagStatus(ECEventFlags.set_item_battery_on, 1, true, true);
            GameManager.Sound.PlaySE(Sounds.se_gimicopen);
        } else if (FlagManager.Instance.GetFlagStatus(ECEventFlags.set_item_battery_on) == 1) {
            NotificationCenter.Instance.PostNotification("MSG_GET_ITEM", "item_battery");
            FlagManager.Instance.SetFlagStatus(ECEventFlags.set_item_battery_on, 0, true, true);
        }
        Battery.SetActive(FlagManager.Instance.GetFlagStatus(ECEventFlags.set_item_battery_on) == 1);
        if (FlagManager.Instance.GetFlagStatus(ECEventFlags.item_glassball_seted) == 2)
        {
            // When item_glassball_seted is not 2, Light keeps whatever state it had; Start turns
            // it off, so it stays dark until the glass ball is set.
            Light.SetActive(FlagManager.Instance.GetFlagStatus(ECEventFlags.set_item_battery_on) == 1);
        }
        return base.OnTouch();
    }

    protected override void Start()
    {
        // Light is forced off first and only the branch below can turn it on, for example with
        // item_glassball_seted 2 and set_item_battery_on 1.
        Light.SetActive(false);
        
        Battery.SetActive(FlagManager.Instance.GetFlagStatus(ECEventFlags.set_item_battery_on) == 1);
        if (FlagManager.Instance.GetFlagStatus(ECEventFlags.item_glassball_seted) == 2)
        {
            Light.SetActive(FlagManager.Instance.GetFlagStatus(ECEventFlags.set_item_battery_on) == 1);
        }
        base.Start();
    }
}
