using UnityEngine;

/// <summary>
/// Open a step.(23/02/2016)
/// </summary>
public class OpeningStep : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before steps call GoNext or destroy it.
    /// </summary>
    public OpeningPanel Opening;

    /// <summary>
    /// Called when this step begins.
    /// </summary>
    public virtual void OnStart() { }
}
