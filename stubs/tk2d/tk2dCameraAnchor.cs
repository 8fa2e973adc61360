// Stand-in for the 2D Toolkit (tk2d) plug-in's tk2dCameraAnchor: keeps the camera it anchors to.
using UnityEngine;

public class tk2dCameraAnchor : MonoBehaviour
{
    public Camera AnchorCamera;
}
