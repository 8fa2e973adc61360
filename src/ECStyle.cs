/*
 * Component tagging its object with an event status.
 */
using UnityEngine;
using UnityEngine.UI;

public class ECStyle : MonoBehaviour
{
    public ECEventStatus Status;
}
