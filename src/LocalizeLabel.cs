using UnityEngine;

/// <summary>
/// ローカライズラベル
/// Writes the key's text into the tk2dTextMesh on the same object when it starts, so a label
/// disabled before then keeps whatever text was set on the mesh.
/// </summary>
public class LocalizeLabel : MonoBehaviour
{
    public string Key;

    void Start()
    {
        GetComponent<tk2dTextMesh>().text = Localize.Format(Key);
    }
}
