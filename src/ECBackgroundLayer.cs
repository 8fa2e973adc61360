/*
 * Holds a layer size and default position, and pins the object to its parent's origin every frame,
 * even in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ECBackgroundLayer : MonoBehaviour
{
	public Vector2 Size;
	public Vector2 DefaultPosition;
	
	void Update()
	{
		this.transform.localPosition = Vector3.zero;
	}
}
