using UnityEngine;

/// <summary>
/// Base of the CC classes; has no behaviour.
/// </summary>
public class CCObject : MonoBehaviour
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
