// Stand-in for the 2D Toolkit (tk2d) plug-in's tk2dTextMesh: keeps its text and look; nothing is drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    const float LineHeight = 50f, CharWidth = 25f; // font units at scale 1 (a half-width character is half the line height)

    public string text = "";
    public Color color = Color.white;
    public Color color2 = Color.white;
    public Vector3 scale = Vector3.one;
    public TextAnchor anchor = TextAnchor.UpperLeft;
    public bool inlineStyling;

    public void Commit() { }

    /// <summary>Bounds the string would take: one line height a line, the longest line's width, placed by the anchor.</summary>
    public Bounds GetEstimatedMeshBoundsForString(string str)
    {
        string[] lines = (str ?? "").Split('\n');
        int longest = 0;
        foreach (string line in lines) longest = Mathf.Max(longest, line.Length);
        float w = longest * CharWidth * scale.x, h = lines.Length * LineHeight * scale.y;
        int col = (int)anchor % 3, row = (int)anchor / 3;
        return new Bounds(new Vector3(w * (1 - col) * 0.5f, h * (row - 1) * 0.5f, 0f), new Vector3(w, h, 0f));
    }
}
