/*
 * Destroys its own game object LifeTime seconds after the component starts.
 */
using UnityEngine;
public class AutoDestroy : MonoBehaviour
{
    public float LifeTime;
    void Start()
    {
        Destroy(gameObject, LifeTime);
    }
}
