// Stand-in for the 2D Toolkit (tk2d) plug-in's sprite types (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite, tk2dSpriteDefinition): they keep their colour, sprite and size; nothing is drawn.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteDefinition
{
    public string name = "";
}

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;
    [SerializeField] tk2dSpriteDefinition currentSprite = new tk2dSpriteDefinition();

    public tk2dSpriteDefinition CurrentSprite { get { return currentSprite; } }
    public BoxCollider2D boxCollider2D { get { return GetComponent<BoxCollider2D>(); } }

    public void SetSprite(string spriteName) { currentSprite = new tk2dSpriteDefinition { name = spriteName }; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions;
}
