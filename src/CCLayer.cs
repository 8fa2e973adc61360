using UnityEngine;

/// <summary>
/// No behaviour beyond CCNode.
/// </summary>
public class CCLayer : CCNode
{
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
