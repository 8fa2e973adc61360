/*
 * Holds an event status and an integer tag, and pins the object to its parent's origin every
 * frame, even in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ECObject : MonoBehaviour
{
	public ECEventStatus Status;
	public int Tag;
	
	void Update()
	{
		this.transform.localPosition = Vector3.zero;
	}
}
