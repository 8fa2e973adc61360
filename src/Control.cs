/*
 * Abstract base for input-driven controls: subclasses must handle press and release, and may
 * override IsEnable, which returns true by default.
 */
using UnityEngine;

public abstract class Control : MonoBehaviour
{
	public abstract void OnPressed();

	public abstract void OnRelease();

	public virtual bool IsEnable(GameObject obj)
	{
		return true;
	}
}
