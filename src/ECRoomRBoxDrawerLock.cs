/*
 * Opens a lock when it is touched with the key item and shows a locked message otherwise. The
 * unlock runs as a coroutine of about two seconds: it takes the key, plays sounds, fades Picture
 * out, and then writes two flags.
 */
using UnityEngine;
using System.Collections;

public class ECRoomRBoxDrawerLock : ECTouchEvent
{
    public SpriteRenderer Picture;

    public override bool OnTouch()
    {
        if (Singleton<ItemManager>.Instance.CurrentItem == "item_key")
        {
            StartCoroutine(UnlockCoroutine());
        }
        else
        {
            ECTextEvent.Show(Strings.LK_R_CHEST_ROCK);
        }
        // Both branches return true without calling base.OnTouch.
        return true;
    }

    IEnumerator UnlockCoroutine()
    {
        Singleton<ItemManager>.Instance.Remove("item_key");
        GameManager.Sound.PlaySE(Sounds.se_bigdoor_unlook);

        yield return new WaitForSeconds(1f);

        GameManager.Sound.PlaySE(Sounds.se_chain);
        Picture.ColorTo(new Color(1, 1, 1, 0), 1f);
        // The second wait lets the one-second fade to alpha 0 finish before the flags change.
        yield return new WaitForSeconds(1f);
        // This uses the plain overload, so it neither notifies nor saves. The next call commits,
        // which saves both values through Persistence.
        FlagManager.Instance.SetFlagStatus(Flag, 4);
        FlagManager.Instance.SetFlagStatus(ECEventFlags.f_window_night, 2, true, true);
    }
}
