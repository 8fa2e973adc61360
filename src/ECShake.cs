/*
 * Data-only component describing a shake: type, scene switch, duration and amount.
 */
using UnityEngine;

public class ECShake : MonoBehaviour
{
    public ECStyleTypes Type;

    public bool Scene;

    public float Duration;

    public Vector3 Amount;
}
