using UnityEngine;

/// <summary>
/// No behaviour beyond CCObject.
/// </summary>
public class CCNode : CCObject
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
