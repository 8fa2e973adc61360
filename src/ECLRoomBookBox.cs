/*
 * A bookstand that can be slid away once both bolts are out. A confirmed touch fades the sprite
 * over one second, sets room_l_book_unlock to 1 and disables the object. Start disables it again
 * when that flag is already nonzero.
 */
using System.Collections;
using UnityEngine;


public class ECLRoomBookBox : ECTouchEvent
{
    public SpriteRenderer Sprite;

    public override bool OnTouch()
    {
        // Both bolt flags must be 4, the value ECLRoomBook writes; otherwise only base handling
        // runs.
        if (FlagManager.Instance.GetFlagStatus(ECEventFlags.room_l_book_lock1) == 4
            && FlagManager.Instance.GetFlagStatus(ECEventFlags.room_l_book_lock2) == 4)
        {
            MessageDialog dlg = MessageDialog.Show(Localize.Format(Strings.LK_L_BOOKSTAND_MOVE_POPUP),
                DialogButtons.YesNo);
            dlg.Callback = (r) =>
            {
                if (r == DialogButtons.Yes)
                {
                    StartCoroutine(UnlockCoroutine());
                }
            };
        }
        return base.OnTouch();
    }
	
    IEnumerator UnlockCoroutine()
    {
        GameManager.Sound.PlaySE(Sounds.se_bookstandslide);
        Sprite.ColorTo(new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.0f);
        yield return new WaitForSeconds(1.0f);
        FlagManager.Instance.SetFlagStatus(ECEventFlags.room_l_book_unlock, 1, true, true);
        gameObject.SetActive(false);
    }

    protected override void Start()
    {
        base.Start();
        var status = FlagManager.Instance.GetFlagStatus(ECEventFlags.room_l_book_unlock);
        if (status != 0)
            gameObject.SetActive(false);
    }
}
