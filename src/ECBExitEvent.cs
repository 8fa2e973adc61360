/*
 * Handles a touch on the exit. Unless the choko_splited flag is exactly 1, it asks the player to
 * confirm leaving and, on Yes, fades out and shows an ending panel chosen from the four desk
 * password flags. Otherwise it plays a locked-door sound and shows a text message. The dialog
 * callback runs later, so the base OnTouch result returned at the end never depends on the
 * player's answer.
 */
using UnityEngine;

public class ECBExitEvent : ECTouchEvent
{
    public override bool OnTouch()
    {

		// Any status other than exactly 1 lets the player leave; status 1 takes the locked branch.
		if (FlagManager.Instance.GetFlagStatus(ECEventFlags.choko_splited) != 1)
        {
			var messageDialog = MessageDialog.Show (Localize.Format (Strings.LK_B_EXIT_POPUP), DialogButtons.YesNo);
			messageDialog.Callback = (r) => {
				if (r ==  DialogButtons.Yes) {
					Singleton<GUIGroup>.Instance.Fade (() => {
                        // The four flags are read inside the fade callback, so their values when
                        // the fade runs decide the ending.
                        var f1 = false;
                        var f2 = false;
                        var f3 = false;
                        var f4 = false;
                        if (FlagManager.Instance.GetFlagStatus(ECEventFlags.f_desk_password1_open) != 0)
                        {
                            f1 = true;
                        }
                        if (FlagManager.Instance.GetFlagStatus(ECEventFlags.f_desk_password2_open) != 0)
                        {
                            f2 = true;
                        }
                        if (FlagManager.Instance.GetFlagStatus(ECEventFlags.f_desk_password3_open) != 0)
                        {
                            f3 = true;
                        }
                        if (FlagManager.Instance.GetFlagStatus(ECEventFlags.f_desk_password4_open) != 0)
                        {
                            f4 = true;
                        }

                        // Only a leading run of opened passwords counts: all four give ending 5,
                        // f1 to f3 give 4, f1 and f2 give 3, f1 alone gives 2, and anything
                        // without f1 gives 1. For example, f1, f2 and f4 set without f3 gives
                        // ending 3, because f4 is checked only together with all three others.
                        if(f1 && f2 && f3 && f4)
                        {
                            Singleton<GUIGroup>.Instance.ShowEndingPanel(5);
                        }else if(f1 && f2 && f3) {
                            Singleton<GUIGroup>.Instance.ShowEndingPanel(4);
                        }else if(f1 && f2) {
                            Singleton<GUIGroup>.Instance.ShowEndingPanel(3);
                        }else if(f1){
                            Singleton<GUIGroup>.Instance.ShowEndingPanel(2);
                        }else{
                            Singleton<GUIGroup>.Instance.ShowEndingPanel(1);
                        }
					});
				}
			};
         }
         else
         {
            GameManager.Sound.PlaySE(Sounds.se_door_lock);
            ECTextEvent.Show(Strings.LK_F_UP_WINDOW);
        }
        return base.OnTouch ();
    }
}
