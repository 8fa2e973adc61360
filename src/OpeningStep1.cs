/*
 * Stops the current music, waits one second, starts the train BGM with a 4.0 argument, then
 * advances the opening two seconds later.
 */
using UnityEngine;
using System.Collections;

public class OpeningStep1 : OpeningStep
{
    public override void OnStart()
    {
        StartCoroutine(OpeningCoroutine());
    }

    IEnumerator OpeningCoroutine()
    {
        GameManager.Sound.StopBGM();

        yield return new WaitForSeconds(1.0f);

        GameManager.Sound.PlayBGM(Musics.bgm_train, 4.0f);

        yield return new WaitForSeconds(2.0f);

        Opening.GoNext();
    }
}
