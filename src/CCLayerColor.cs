/*
 * Node type that requires a Canvas and an Image component on its object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(Image))]
public class CCLayerColor : CCNode
{
}
