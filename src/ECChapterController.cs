/*
 * Component whose Start and Update handlers are both empty.
 */
using UnityEngine;

public class ECChapterController : MonoBehaviour
{

	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
}
