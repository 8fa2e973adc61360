// Stand-in for the 2D Toolkit (tk2d) plug-in's tk2dFont (a bitmap font asset); the game only holds a reference to it.
using UnityEngine;

public class tk2dFont : MonoBehaviour { }
