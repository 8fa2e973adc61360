/*
 * Runs a dial-lock puzzle. Each click advances a dial to its next angle index and rotates it to
 * that angle over half a second. Excuting blocks further clicks until the rotation ends. OnRoteted
 * then runs Check, which unlocks once every dial's index equals its entry in Passwords.
 */
using UnityEngine;
using System;

using System.Linq;
public class RoundPasswordDetailEventData : ECDetailEventData
{
    public RoundPasswordItem[] Items;

    public int[] Passwords;

    public bool Excuting;
    /// <summary>
    /// 點擊圓盤
    /// </summary>
    /// <param name="item"></param>
    public virtual void ClickRound(RoundPasswordItem item)
    {
        if(!Excuting)
        {
            Excuting = true;
            var index = item.Index;
            index += 1;
            // Wraps past the last angle back to 0; with three angles, index 2 becomes 0.
            if (index >= item.Angles.Length)
                index = 0;

            item.Index = index;
            // The oncomplete callback calls OnRoteted on this object, which clears Excuting only
            // after the turn finishes.
            iTween.RotateTo(item.gameObject, iTween.Hash(
                    "z", item.Angles[item.Index],
                    "islocal", true,
                    "time", 0.5f,
                    "oncomplete", "OnRoteted",
                    "oncompletetarget", this.gameObject));

			GameManager.Sound.PlaySE(Sounds.ButtonClick);
        }
    }

    private void OnRoteted()
    {
        Excuting = false;
        Check();
    }

    /// <summary>
    /// 檢查
    /// </summary>
    public void Check()
    {
        for (int i = 0; i < Passwords.Length; i++)
        {
            // Items[i] is paired with Passwords[i]; any items beyond Passwords.Length are not
            // checked.
            if(Passwords[i] != Items[i].Index)
            {
                return;
            }
        }

        Unlock(false);

    }
}
