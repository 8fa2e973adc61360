/*
 * Anchors its text panel to the UI camera, then shows LK_OPENING_B01 to B15 in turn, waiting each
 * line's returned duration. A sound effect plays after the last line.
 */
using UnityEngine;
using System.Collections;

public class OpeningStep5 : OpeningStep
{
    public TextPanel Text;
    public new GameObject Background;

    public override void OnStart()
    {
        var anchors = Text.GetComponentsInChildren<tk2dCameraAnchor>();
        foreach (var anchor in anchors)
        {
            anchor.AnchorCamera = GameManager.Display.UICamera;
        }

        StartCoroutine(OpeningCoroutine());
    }

    IEnumerator OpeningCoroutine()
    {
        for (int i = 1; i < 16; ++i)
        {
            string key = "LK_OPENING_B" + i.ToString("D2");
            // Unlike the A-line loops, no extra pause is added between lines.
            yield return new WaitForSeconds(Text.Show(key));
        }

        GameManager.Sound.PlaySE(Sounds.se_ashioto);
    }
}
