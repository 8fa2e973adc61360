/*
 * Waits three seconds, then advances the opening to its next step.
 */
using UnityEngine;
using System.Collections;

public class OpeningStep3 : OpeningStep
{
    public override void OnStart()
    {
        StartCoroutine(OpeningCoroutine());
    }

    IEnumerator OpeningCoroutine()
    {
        yield return new WaitForSeconds(3.0f);

        Opening.GoNext();
    }
}
