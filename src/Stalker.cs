/*
 * In LateUpdate, snaps this object's position to Target's and turns its rotation part of the way
 * toward Target's, so rotation lags while position does not; with no Target nothing moves. The
 * Lerp fraction is Time.deltaTime times Speed, for example 0.016 times 10 = 0.16, and Lerp clamps
 * it to 1.
 */
using UnityEngine;

public class Stalker : MonoBehaviour 
{
	public GameObject Target;
	public float Speed = 10f;

	void LateUpdate ()
	{
		if (Target != null) {
			transform.position = Target.transform.position;
			transform.rotation = Quaternion.Lerp(transform.rotation, Target.transform.rotation, Time.deltaTime * Speed);
		}
	}
}
