/*
 * A touch without item_bar selected only shows a hint and reports handled; with item_bar, base
 * handling runs.
 */
using UnityEngine;

public class ECBroomNejiEvent : ECTouchEvent
{
    public override bool OnTouch()
    {
        if (Singleton<ItemManager>.Instance.CurrentItem != "item_bar")
        {
            ECTextEvent.Show(Strings.LK_B_KUGI);
            return true;
        }
        return base.OnTouch();
    }
}
