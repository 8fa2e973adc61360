using UnityEngine;

/// <summary>
/// Empty component; has no behaviour.
/// </summary>
public class ECSmartItemBack : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
    }
}
