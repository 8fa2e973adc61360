using UnityEngine;
using System.Collections;

/// <summary>
/// Plays shared visual effects: iTween camera shakes, a timed eye effect, tap effects and a coin
/// pickup flight. Each spawned effect is parented to this object's transform. A coin flies along a
/// three-point path to the HUD coin icon. When it arrives, iTween sends UpdateCoinPlus to the HUD
/// with the count and the coin object.
/// </summary>
public class EffectController : Singleton<EffectController>
{
    public GameObject TouchEffectPrefab;
    public GameObject CoinEffectPrefab;
    public CoinCountEffect CoinCountPrefab;
    public GameObject EyeEffectPrefab;

    protected override void Initialize()
    {
        base.Initialize();
    }

    public void ShakeUICamera()
    {
        // Shakes by up to 10 units on x and y for 2 seconds.
        iTween.ShakePosition(GameManager.Display.UICamera.gameObject, new Vector3(10, 10, 0), 2f);
    }

    public void ShakeSceneCamera()
    {
        // These overloads read GameController.Instance.CurrentScene, so a scene must be loaded
        // before they are called.
        iTween.ShakePosition(GameController.Instance.CurrentScene.SceneCamera.gameObject, new Vector3(10, 10, 0), 2f);
    }

    public void ShakeSceneCamera(Vector3 amount)
    {
        iTween.ShakePosition(GameController.Instance.CurrentScene.SceneCamera.gameObject, amount, 2f);
    }

    public void ShakeSceneCamera(Vector3 amount, float time)
    {
        iTween.ShakePosition(GameController.Instance.CurrentScene.SceneCamera.gameObject, amount, time);
    }

    public void ShowEyeEffect()
    {
        StartCoroutine(ShowEyeEffectCoroutine());
    }

    IEnumerator ShowEyeEffectCoroutine()
    {
        GameObject effect = GameManager.Instantiate(EyeEffectPrefab);
        effect.transform.SetParent(this.transform);
        // The effect is placed 10 units along world forward from the UI camera, and the coroutine
        // destroys it after 2 seconds.
        effect.transform.position = GameManager.Display.UICamera.transform.position + Vector3.forward * 10f;
        GameManager.Sound.PlaySE(Sounds.se_shock);
        GameManager.Sound.Vibrate();

        yield return new WaitForSeconds(2f);

        Destroy(effect);
    }

    public void ShowTouchEffect(Vector3 pos)
    {
        ShowTouchEffect(pos, Sounds.se_tap);
    }

    public void ShowTouchEffect(Vector3 pos, Sounds sound)
    {
        GameObject effect = GameManager.Instantiate(TouchEffectPrefab);
        effect.transform.parent = this.transform;
        // The effect is pulled 200 units toward negative z from the given point.
        effect.transform.position = pos + Vector3.back * 200f;
        GameManager.Sound.PlaySE(sound);
    }

    public void ShowCoinEffect(Vector3 pos, int count, bool ui)
    {
        GameObject coinObject = GameManager.Instantiate(CoinEffectPrefab);
        coinObject.SetLayer(Singleton<GUIGroup>.Instance.HUD.gameObject.layer);
        coinObject.transform.parent = this.transform;
        // When ui is true, pos is already in UI space. Otherwise it is mapped from scene world to
        // viewport through the scene camera, then to UI world through the UI camera.
        if (ui)
        {
            coinObject.transform.position = pos;
        }
        else
        {
            coinObject.transform.localPosition = GameManager.Display.UICamera.ViewportToWorldPoint(GameController.Instance.CurrentScene.SceneCamera.WorldToViewportPoint(pos));
        }

        // Depth is fixed at -500 whichever branch set the position.
        coinObject.transform.SetZ(-500f);

        Vector3[] path = new Vector3[3];
        path[0] = coinObject.transform.position;
        // The midpoint has a random x in [-200, 100), because the int Range excludes its max. Its
        // y is the UI camera's y plus half the vertical gap from coin to icon: camera y 0, coin y
        // -100 and icon y 300 give 200. Its z is -1000.
        path[1] = new Vector3(Random.Range(-200, 100), GameManager.Display.UICamera.transform.position.y + (Singleton<GUIGroup>.Instance.HUD.CoinIcon.position.y - coinObject.transform.position.y) / 2f, -1000);
        path[2] = Singleton<GUIGroup>.Instance.HUD.CoinIcon.position + Vector3.back * 1000f;
        // The count label starts at the coin's starting position, on the coin icon's layer.
        CoinCountEffect countEffect = GameManager.Instantiate<CoinCountEffect>(CoinCountPrefab);
        countEffect.transform.parent = this.transform;
        countEffect.gameObject.SetLayer(Singleton<GUIGroup>.Instance.HUD.CoinIcon.gameObject.layer);
        countEffect.transform.position = coinObject.transform.position;
        countEffect.Count.text = Localize.Format(Strings.LK_COIN_COUNT, count);
        GameManager.Sound.PlaySE(Sounds.se_getcoin);

        // The flight takes 2 seconds with quad easing. The params array is passed to
        // UpdateCoinPlus on the HUD in the order count, coin object.
        iTween.MoveTo(coinObject, iTween.Hash("path", path, "easetype", iTween.EaseType.easeInOutQuad, "time", 2, "oncomplete", "UpdateCoinPlus", "oncompletetarget", Singleton<GUIGroup>.Instance.HUD.gameObject, "oncompleteparams", new object[] { count, coinObject }));

        // Destroying the coin after 3 seconds leaves one second after the 2-second flight for
        // UpdateCoinPlus.
        GameObject.Destroy(coinObject, 3f);
    }
}
