/*
 * Component whose Start and Update handlers are both empty.
 */
using UnityEngine;

public class ECDetailManager : MonoBehaviour
{
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
}
