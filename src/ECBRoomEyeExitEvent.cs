/*
 * Plays one ending when touched and confirmed. Start hides every ending piece. OnTouch shows a
 * yes/no dialog. A Yes runs a timed coroutine that locks input, shows the eye, drives in a
 * spinning drill, runs blood down and closes the viewer's eyelids. It then fades to ending panel 6
 * with the lock still held.
 */
using UnityEngine;
using System.Collections;

public class ECBRoomEyeExitEvent : ECTouchEvent
{
    public GameObject EndingObject;
    public SpriteRenderer Eye;
    public GameObject Hole;
    public GameObject Drill;
    public GameObject Back;
    public GameObject Blood;
    public GameObject Blood2;
    public GameObject Blood1;
    public GameObject UserEyeUp;
    public GameObject UserEyeBottom;

    protected override void Start()
    {
        base.Start();

        EndingObject.SetActive(false);
        Eye.gameObject.SetActive(false);
        Hole.SetActive(false);
        Drill.SetActive(false);
        Back.SetActive(false);
        Blood.SetActive(false);
    }

	public override bool OnTouch()
	{
		// The dialog answers later, so base.OnTouch runs and its result is returned whatever the
		// choice.
		MessageDialog dlg = MessageDialog.Show(Localize.Format(Strings.LK_B_KUGI_POPUP), DialogButtons.YesNo);
		dlg.Callback = (r) =>
			{
				if (r == DialogButtons.Yes)
					Ending();
			};
		return base.OnTouch();
	}
	
	public void Ending()
    {
        StartCoroutine(EndingCoroutine());
    }

    /// <summary>
    /// Timeline from the start: the eye shows at 0 s and fades out from 2 s. The drill appears at 4
    /// s and hits at 5 s. The blood starts at 7 s, the eyelids at 11 s and the fade at 16 s.
    /// Blood2's 10 s move is still running at the fade.
    /// </summary>
    IEnumerator EndingCoroutine()
    {
        GameManager.Sound.StopBGM();

        GameController.Instance.Lock();
        EndingObject.SetActive(true);
        Eye.gameObject.SetActive(true);
        Hole.gameObject.SetActive(true);
        Back.gameObject.SetActive(true);

        GameManager.Sound.Vibrate();
        Singleton<EffectController>.Instance.ShakeUICamera();
        GameManager.Sound.PlaySE(Sounds.se_shock);
        Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(false);
        yield return new WaitForSeconds(2.0f);

        Eye.ColorTo(new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.5f);
        yield return new WaitForSeconds(2.0f);

        Drill.gameObject.SetActive(true);
        Drill.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
        iTween.ScaleTo(Drill.gameObject, iTween.Hash("scale", new Vector3(0.6f, 0.6f, 1.0f), "time", 1.0f, "easetype", iTween.EaseType.linear));
        // Over 2 s the drill turns 1800 degrees, five full turns. It is hidden after 1 s, so only
        // about 900 degrees show.
        iTween.RotateAdd(Drill.gameObject, iTween.Hash("amount", new Vector3(1.0f, 1.0f, -1800.0f), "time", 2.0f, "easetype", iTween.EaseType.linear));

        GameManager.Sound.PlaySE(Sounds.se_drill);

        yield return new WaitForSeconds(1.0f);
        GameManager.Sound.PlaySE(Sounds.se_eyehit);
        Eye.gameObject.SetActive(false);
        Hole.gameObject.SetActive(false);
        Back.gameObject.SetActive(false);
        Drill.gameObject.SetActive(false);
        yield return new WaitForSeconds(2.0f);
        Blood.SetActive(true);
        GameManager.Sound.PlaySE(Sounds.se_down);
        iTween.MoveTo(Blood1.gameObject, iTween.Hash("y", -500, "time", 9, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Blood2.gameObject, iTween.Hash("y", -500, "time", 10, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1.0f);
        GameManager.Sound.PlaySE(Sounds.se_bloodlast);
        yield return new WaitForSeconds(3.0f);

        // The lids move to local y 150 and -150 over 4 s, finishing one second before the fade.
        iTween.MoveTo(UserEyeUp.gameObject, iTween.Hash("y", 150, "time", 4, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(UserEyeBottom.gameObject, iTween.Hash("y", -150, "time", 4, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(5.0f);

        Singleton<GUIGroup>.Instance.Fade(() =>
        {
            Singleton<GUIGroup>.Instance.Detail.Hide();

                Singleton<GUIGroup>.Instance.ShowEndingPanel(6);
        });
    }
}
