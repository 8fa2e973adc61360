/*
 * Pins this object to its parent's origin every frame, even in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ECEventData : MonoBehaviour
{
	void Update()
	{
		this.transform.localPosition = Vector3.zero;
	}
}
