/*
 * A touch shows a short text and keeps input locked for two seconds. It then asks a yes/no
 * question, and Yes opens a URL read from the localized string table.
 */
using UnityEngine;
using System.Collections;

public class ECBRoomToilet : ECTouchEvent
{

    public override bool OnTouch()
    {
        StartCoroutine(TextCoroutine());
        return base.OnTouch();
    }

    public IEnumerator TextCoroutine()
    {
        GameController.Instance.Lock();

        ECTextEvent.Show(Strings.LK_B_ART_A);
        yield return new WaitForSeconds(2.0f);

        var textkey = Strings.LK_B_ART_LINK.ToString();
        GameController.Instance.UnLock();
        MessageDialog md = MessageDialog.Show(Localize.Format(textkey), DialogButtons.YesNo);
        md.Callback = (r) =>
        {
            if (r == DialogButtons.Yes)
            {
                Application.OpenURL(Localize.Format(Strings.LK_GO_TOILET_URL_ANDROID));
            }
        };
    }
}
