// Stand-in for the 2D Toolkit (tk2d) plug-in's tk2dUIScrollableArea: keeps the length of its content.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
    public float ContentLength;
}
