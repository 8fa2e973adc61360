using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty component; has no behaviour.
/// </summary>
public class ECVibrate : MonoBehaviour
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
