using UnityEngine;

/// <summary>
/// Shows exactly one of three close-up pictures, chosen from the flags. Index 0 is the default, 1
/// means the battery is placed, and 2 means the battery is placed and the glass ball is set.
/// Pictures needs at least three entries.
/// </summary>
public class ECRoomRBoxLookup : ECDetailEventData
{
    public GameObject[] Pictures;

    public override void OnCreate()
    {
        base.OnCreate();

        Pictures[0].SetActive(true);
        Pictures[1].SetActive(false);
        Pictures[2].SetActive(false);
        if (FlagManager.Instance.GetFlagStatus(ECEventFlags.set_item_battery_on) == 1)
        {
            Pictures[0].SetActive(false);
            Pictures[1].SetActive(true);
            Pictures[2].SetActive(false);
        }
        // Later checks override earlier ones. For example, battery 1 with glass ball 2 passes both
        // checks and ends on Pictures[2]; glass ball 2 with battery 0 stays on Pictures[0].
        if (FlagManager.Instance.GetFlagStatus(ECEventFlags.item_glassball_seted) == 2 && FlagManager.Instance.GetFlagStatus(ECEventFlags.set_item_battery_on) == 1)
        {
            Pictures[0].SetActive(false);
            Pictures[1].SetActive(false);
            Pictures[2].SetActive(true);
        }
    }
}
