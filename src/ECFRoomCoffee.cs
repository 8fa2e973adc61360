/*
 * A touch shows a text and locks input for two seconds. It then offers a yes/no dialog, and Yes
 * plays a video through the advertisement manager.
 */
using UnityEngine;
using System.Collections;

public class ECFRoomCoffee : ECTouchEvent
{

    public override bool OnTouch()
    {
        StartCoroutine(TextCoroutine());
        return base.OnTouch();
    }

    public IEnumerator TextCoroutine()
    {
        GameController.Instance.Lock();

        ECTextEvent.Show(Strings.LK_COFFEE_A);
        yield return new WaitForSeconds(2.0f);

        var textkey = Strings.LK_COFFEE_POPUP_A.ToString();
        if (FlagManager.Instance.GetFlagStatus(ECEventFlags.choko_splited) == 1)
            textkey = textkey.Remove(textkey.Length - 2) + "_B";

        GameController.Instance.UnLock();
        MessageDialog md = MessageDialog.Show(Localize.Format(textkey), DialogButtons.YesNo);
        md.Callback = (r) =>
        {
            if (r == DialogButtons.Yes)
            {
                // The result passed to the callback is ignored.
                Singleton<AdvertisementManager>.Instance.ShowMovie(b =>
                {

                });
            }
        };
    }
}
