/*
 * Deactivates its object as soon as it wakes, so the container starts hidden.
 */
using UnityEngine;

public class ECDetailEventDatas : MonoBehaviour
{
	void Awake()
	{
		this.gameObject.SetActive(false);
	}
}
