/*
 * Shows one item: for "key" it uses LK_KEY_NAME, LK_KEY_DESC and the texture at Resources
 * "items/key". It destroys itself once hidden, so each use needs a fresh instance.
 */
using UnityEngine;

public class ItemDetailPanel : UpdateMeshColorPanel
{
    public MeshRenderer Image;
    public tk2dTextMesh Title;
    public tk2dTextMesh Descript;

    public void Show(string item)
    {
        Title.text = ( "LK_" + item.ToUpper() + "_NAME" ).Format();
        Descript.text = ( "LK_" + item.ToUpper() + "_DESC" ).Format();
        Image.material.mainTexture = Resources.Load<Texture>("items/" + item);

        GameManager.Sound.PlaySE(Sounds.se_itemget);

        Show();
    }

    protected override void OnPanelHided()
    {
        base.OnPanelHided();
        Destroy(gameObject);
    }

    void Invalid()
    {
    }
}
