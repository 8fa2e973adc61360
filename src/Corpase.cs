using UnityEngine;

/// <summary>
/// Empty component; neither method does anything.
/// </summary>
public class Corpase : MonoBehaviour {

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
