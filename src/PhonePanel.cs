/*
 * Incoming-call panel. While showing it mutes the BGM and SE players, and on hide it restores them
 * to 1, resets phoneEvent.CurrentTime and destroys itself. It vibrates every 3 s while the accept
 * button is visible. Accept plays a random call clip, and Decline stops everything and hides.
 */
using System.Collections;
using UnityEngine;

public class PhonePanel : Panel
{
    public GameObject AcceptButton;
    public GameObject DeclineButton;

    public GameObject Accept_text;
    public GameObject Decline_text;
    public ECPhoneEvent phoneEvent;
    public AudioSource Sound;

    protected override void OnPanelHided()
    {
        base.OnPanelHided();

        GameManager.Sound.BGMPlayer.volume = 1;
        GameManager.Sound.SEPlayer.volume = 1;

        phoneEvent.CurrentTime = 0;
        Destroy(gameObject);
    }

    protected override void OnPanelShowing()
    {
        base.OnPanelShowing();

        GameManager.Sound.BGMPlayer.volume = 0;
        GameManager.Sound.SEPlayer.volume = 0;
    }

    protected override void OnPanelShowed()
    {
        base.OnPanelShowed();
        StartCoroutine(PhoneCoroutine());
    }

    IEnumerator PhoneCoroutine()
    {
        // The loop ends once Accept hides AcceptButton.
        while (AcceptButton.activeInHierarchy)
        {
            if (PlayerDatas.Instance.IsEnableSound)
            {
                GameManager.Sound.Vibrate();
            }
            yield return new WaitForSeconds(3);
        }
    }

    void Accept()
    {
        AcceptButton.SetActive(false);
        Accept_text.SetActive(false);
        DeclineButton.transform.SetLocalX(0);
        Decline_text.transform.SetLocalX(0);

        // The int max is exclusive, so this yields 1–14, formatted "se_phone_01" to "se_phone_14".
        // Enum.Parse throws if the name is not a Sounds member.
        int a = Random.Range(1, 15);
        string name = "se_phone_" + a.ToString("D2");
        if (PlayerDatas.Instance.IsEnableSound)
        {
            // The clip plays through the panel's own AudioSource, so the muted SEPlayer does not
            // silence it.
            Sound.clip = GameManager.Sound.mSoundList[(Sounds)System.Enum.Parse(typeof(Sounds), name)].Sound;
            Sound.Play();
        }
    }

    void Decline()
    {
        // Stops the vibration loop before the panel hides.
        StopAllCoroutines();
        GameManager.Sound.StopSE();

        Hide();
    }
}
