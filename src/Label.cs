using UnityEngine;

/// <summary>
/// ラベル
/// Its text is the text of the tk2dTextMesh on the same object.
/// </summary>
public class Label : MonoBehaviour
{
    public string Text
    {
        get { return GetComponent<tk2dTextMesh>().text; }
        set { GetComponent<tk2dTextMesh>().text = value; }
    }
}
