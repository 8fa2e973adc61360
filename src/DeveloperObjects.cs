/*
 * Removes its own GameObject, children included, as soon as Start runs.
 */
using UnityEngine;


public class DeveloperObjects : MonoBehaviour
{


	void Start()
	{
		Destroy(gameObject);
	}
}
