using UnityEngine;

/// <summary>
/// Pins the object to its parent's origin every frame, in the editor as well.
/// </summary>
[ExecuteInEditMode]
public class ECMusics : MonoBehaviour
{
	void Update()
	{
		this.transform.localPosition = Vector3.zero;
	}
}
