/*
 * Component holding a reference to a sound asset.
 */
using UnityEngine;

public class ECSound : MonoBehaviour
{
    public Object File;
}
