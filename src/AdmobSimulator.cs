/*
 * Editor-running component that only stores a width, a height and a sprite; its Update does
 * nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AdmobSimulator : MonoBehaviour
{
	public int Width;
	public int Height;
	public tk2dSprite Sprite;
	void Update()
	{
	}
}
