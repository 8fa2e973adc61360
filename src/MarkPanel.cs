/*
 * On showing, displays the current and total mark counts as "current/total" and plays the mark
 * sound. Hiding only defers to the base class.
 */
using UnityEngine;

public class MarkPanel : Panel
{
    public tk2dTextMesh CurrentCount;

    protected override void OnPanelShowing()
    {
        base.OnPanelShowing();

        CurrentCount.text = PlayerDatas.GetCurrentMarkCount() + "/" + PlayerDatas.GetTotalMarkCount();
        GameManager.Sound.PlaySE(Sounds.se_kiss);
    }

    protected override void OnPanelHided()
    {
        base.OnPanelHided();
    }
}
