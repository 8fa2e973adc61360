/*
 * After three seconds, fades the GUI. In the fade callback it moves itself far back, loads the
 * navigation's current scene, destroys the opening and marks game data as present.
 */
using UnityEngine;
using System.Collections;

public class OpeningStep4 : OpeningStep
{
    public override void OnStart()
    {
        StartCoroutine(OpeningCoroutine());
    }

    IEnumerator OpeningCoroutine()
    {
        yield return new WaitForSeconds(3.0f);

        Singleton<GUIGroup>.Instance.Fade(
            () =>
        {
            transform.position = Vector3.back * 100000;
            GameController.Instance.GoToSceneQuick(Singleton<Navigation>.Instance.CurrentScene, Singleton<Navigation>.Instance.CurrentSource);
            Destroy(Opening.gameObject);
            PlayerDatas.Instance.IsHasGameData = true;
        });
    }
}
