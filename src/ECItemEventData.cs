/*
 * Component whose Start and Update handlers are both empty.
 */
using UnityEngine;

public class ECItemEventData : MonoBehaviour
{
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
}
