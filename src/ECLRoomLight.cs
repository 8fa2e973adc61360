/*
 * A light switch with two modes. With IsBroom it toggles the black light flags. Without IsBroom,
 * it does only base handling while the black light is off. When the black light is on, it toggles
 * the sliver light flags, fires a one-time scare and commits the flags.
 */
using UnityEngine;

public class ECLRoomLight : ECTouchEvent
{
	public bool IsBroom;

	public override bool OnTouch()
	{
		if(IsBroom)
		{
			GameManager.Sound.PlaySE(Sounds.se_switch);

			if(FlagManager.Instance.GetFlagStatus(ECEventFlags.black_light_on) == 0)
			{
                // Each on flag is written together with its off flag, holding the opposite value.
                FlagManager.Instance.SetFlagStatus(ECEventFlags.black_light_on, 1);
                FlagManager.Instance.SetFlagStatus(ECEventFlags.black_light_off, 0, true, true);
			}
			else
			{
                FlagManager.Instance.SetFlagStatus(ECEventFlags.black_light_off, 1);
                FlagManager.Instance.SetFlagStatus(ECEventFlags.black_light_on, 0, true, true);
			}
		}
		else
		{
			if(FlagManager.Instance.GetFlagStatus(ECEventFlags.black_light_on) == 0)
			{
				GameManager.Sound.PlaySE(Sounds.se_switch);

				return base.OnTouch();
			}
			
			if(FlagManager.Instance.GetFlagStatus(ECEventFlags.sliver_light_on) == 0)
            {
                FlagManager.Instance.SetFlagStatus(ECEventFlags.sliver_light_on, 1, true);
                FlagManager.Instance.SetFlagStatus(ECEventFlags.sliver_light_off, 0, true);

				GameManager.Sound.PlaySE(Sounds.se_blacklight_on);
			}
			else
			{
                FlagManager.Instance.SetFlagStatus(ECEventFlags.sliver_light_on, 0, true);
                FlagManager.Instance.SetFlagStatus(ECEventFlags.sliver_light_off, 1, true);

				GameManager.Sound.PlaySE(Sounds.se_switch);
			}

            // The first time only, background_light is set to 1, the flag ECBackgroundLightEvent
            // watches to change the music.
            if (FlagManager.Instance.GetFlagStatus(ECEventFlags.l_room_first_light) == 0)
            {
                FlagManager.Instance.SetFlagStatus(ECEventFlags.l_room_first_light, 1, true);
                FlagManager.Instance.SetFlagStatus(ECEventFlags.background_light, 1, true);
                ECTextEvent.Show(Strings.LK_L_BLACKLIGHT_EVENT1);
                GameManager.Sound.PlaySE(Sounds.se_shock);
                Singleton<EffectController>.Instance.ShakeSceneCamera();
                GameManager.Sound.Vibrate();
            }
        FlagManager.Instance.Commit();
		}


		// Both the IsBroom path and the black-light-on path return true without calling
		// base.OnTouch.
		return true;
	}
}
