/*
 * A three-button combination lock on a detail view. Each tap on the red, blue or yellow collider
 * appends 0, 1 or 2 to CurrentWord and turns that key. Once the string contains Password, the flag
 * b_light_unlock is set and the view closes. Three or more characters without a match start a
 * locked half-second reset.
 */
using UnityEngine;
using System.Collections;

public class ECBRoomLightDetailEvent : ECDetailEventData
{
    public GameObject Red;
    public GameObject Blue;
    public GameObject Yellow;
    public GameObject lightRed;
    public GameObject lightGreen;

    public string Password = "120";
    public string CurrentWord = string.Empty;

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        // Taps reach OnTargettaped through CheckEventHint, which also receives the game lock and
        // two GUI states.
        ECScene.CheckEventHint(GameManager.Display.UICamera, GameController.Instance.IsLock || Singleton<GUIGroup>.Instance.IsHintedUIButton || Singleton<GUIGroup>.Instance.IsSubShowed2, OnTargettaped);
    }

    public bool OnTargettaped(RaycastHit2D target)
    {
        if (target.collider.gameObject.name == "red")
        {
            CurrentWord += "0";
            RotateKey(Red);
        }

        else if (target.collider.gameObject.name == "blue")
        {
            CurrentWord += "1";
            RotateKey(Blue);
        }

        else if (target.collider.gameObject.name == "yellow")
        {
            CurrentWord += "2";
            RotateKey(Yellow);
        }

        // Blue, yellow, red builds 1, 12, 120 and unlocks. Red, blue, yellow builds 012, which
        // misses and triggers a reset.
        if (CurrentWord.Contains(Password))
        {
            Unlock(false);
            return true;
        }

        if (CurrentWord.Length >= 3)
            StartCoroutine(ResetCoroutine());

        return true;
    }

    IEnumerator ResetCoroutine()
    {
        GameController.Instance.Lock();
        yield return new WaitForSeconds(0.5f);
        Red.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        Blue.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        Yellow.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        GameManager.Sound.PlaySE(Sounds.se_key_turne);
        CurrentWord = string.Empty;
        GameController.Instance.UnLock();
    }

    public override void Unlock(bool byCoin)
    {
        base.Unlock(byCoin);
        StartCoroutine(UnLockCoroutine());
    }

    IEnumerator UnLockCoroutine()
    {
        // Input stays locked for the one-second pause before the flag is set and the view hides.
        GameController.Instance.Lock();
        yield return new WaitForSeconds(1.0f);
        FlagManager.Instance.SetFlagStatus(ECEventFlags.b_light_unlock, 1, true, true);
        Singleton<GUIGroup>.Instance.Detail.Hide();
        GameController.Instance.UnLock();
    }

    public void RotateKey(GameObject obj)
    {
        // Keys toggle between 0 and 90 degrees; any angle under 10 counts as upright.
        if (obj.transform.eulerAngles.z < 10.0f)
            obj.transform.eulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
        else
            obj.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        GameManager.Sound.PlaySE(Sounds.se_key_turne);
    }
}
