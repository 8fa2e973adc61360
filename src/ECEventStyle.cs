/*
 * Component whose Start and Update handlers are both empty.
 */
using UnityEngine;

public class ECEventStyle : MonoBehaviour
{
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
}
