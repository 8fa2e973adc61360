/*
 * Fills the title and body from text keys built from the hint ID, then shows the panel.
 */
using UnityEngine;

public class HintDetailPanel : Panel
{
    public tk2dTextMesh Title;
    public tk2dTextMesh Content;

    public void Show(HintData data)
    {
        Title.text = (data.HintID + "_TITLE").Format();
        Content.text = (data.HintID + "_CONTENT").Format();

        Show();
    }
}
