/*
 * Places the glass ball when touched with it, setting item_glassball_seted to 2. Otherwise it asks
 * a yes/no question whose text depends on whether the ball is already set. On Yes it posts
 * MSG_DETAIL_EVENT with DetailEventData.
 */
using UnityEngine;

public class ECRoomRBoxGotoLookup : ECTouchEvent
{
    public ECDetailEventData DetailEventData;

    public override bool OnTouch()
    {
        if (Singleton<ItemManager>.Instance.CurrentItem == "item_glassball")
        {
            Singleton<ItemManager>.Instance.Remove("item_glassball");
            FlagManager.Instance.SetFlagStatus(ECEventFlags.item_glassball_seted, 2, true, true);
            GameManager.Sound.PlaySE(Sounds.se_gimicopen);
        }
        else
        {
            string dialogString = Localize.Format(Strings.LK_R_UP_PANEL_HOLE_POPUP);
            if (FlagManager.Instance.GetFlagStatus(ECEventFlags.item_glassball_seted) == 2)
            {
                dialogString = Localize.Format(Strings.LK_R_UP_PANEL_HOLE_POPUP2);
            }

            MessageDialog dialog = MessageDialog.Show(dialogString, DialogButtons.YesNo);
            // The callback runs later, when the player answers, after OnTouch has already
            // returned, so the notification is not part of this touch.
            dialog.Callback = (r) =>
            {
                if (r == DialogButtons.Yes)
                {
                    NotificationCenter.Instance.PostNotification("MSG_DETAIL_EVENT", DetailEventData);
                }
            };

        }
        return base.OnTouch();
    }
}
