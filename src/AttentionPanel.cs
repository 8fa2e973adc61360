/*
 * A panel that ignores the escape key and hides itself twenty seconds after showing. On hiding it
 * destroys its own object and asks GUIGroup to show the opening panel.
 */
using UnityEngine;
using System.Collections;

public class AttentionPanel : Panel
{
    protected override void OnEscape()
    {
    }

    protected override void OnPanelShowed()
    {
        base.OnPanelShowed();
        StartCoroutine(AutoDestroy());
    }

    IEnumerator AutoDestroy()
    {
        yield return new WaitForSeconds(20.0f);
        Hide();
    }

    protected override void OnPanelHided()
    {
        base.OnPanelHided();
        Destroy(gameObject);
        GUIGroup.Instance.ShowOpeningPanel();
    }

}
