/*
 * A touchable wheel. Format builds a child "Sprite" object holding two copies of the given sprites
 * stacked 66 units apart, so the owner can scroll the strip in steps of 66. The second copy fills
 * the view when the strip wraps from the last sprite back to the first.
 */
using UnityEngine;

public class PasswordDetailWord : Button 
{
    public int Index;
    public int Value = 0;
    public GameObject Sprite;

    public void Format(SpriteList words)
    {
        int count = 0;
        Sprite = new GameObject();
        Sprite.gameObject.name = "Sprite";
        Sprite.transform.SetParent(transform);
        Sprite.transform.localPosition = Vector3.zero;
        for (int layer = 0; layer < 2; layer++)
        {
            for (int j = 0; j < words.SpriteData.Length; j++)
            {
                SpriteRenderer sr = (new GameObject().AddComponent<SpriteRenderer>());
                sr.sprite = words.SpriteData[j];
                sr.transform.SetParent(Sprite.transform);
                // For example, with 10 sprites the first copy sits at y 0 to 594 and the second at
                // 660 to 1254.
                sr.transform.localPosition = new Vector3(0, count * 66, 0);
                count++;
            }
        }        
        // Gives the new strip this wheel's layer.
        Sprite.gameObject.SetLayer((LayerMask)gameObject.layer, true);
        
    }

}
