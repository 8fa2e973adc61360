/*
 * Switches the background music when the background_light flag is 1, unless the ISGoEND preference
 * is set. GetInt gives 0 when the key is absent, and ECFRoomExitEvent stores 1 there.
 */
using UnityEngine;

public class ECBackgroundLightEvent : ECEvent
{
    protected override void Startup()
    {
        base.Startup();
    }

    public override void OnFlagChanged(object flagName)
    {
        base.OnFlagChanged(flagName);

        if (PlayerPrefs.GetInt("ISGoEND") == 0 && FlagManager.Instance.GetFlagStatus(ECEventFlags.background_light) == 1)
            GameManager.Sound.PlayBGM(Musics.bgm_darkside);
    }
}
