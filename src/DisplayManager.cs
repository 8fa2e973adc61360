/*
 * Scene component for display tasks: flipping between the two landscape orientations, slowing and
 * restoring game time, and hiding objects at startup. SetSlowFactor must run before SlowDown or
 * SlowRestore, because it computes the reduced time scale that both compare against.
 */
using UnityEngine;

public class DisplayManager : MonoBehaviour
{
	public Camera UICamera;
	public Camera GameCamera;
	public GameObject[] HiddenAtStart;
	public Panel Statup;
	
	private float slowFactor = 4.0f;
	private float newTimeScale;
	
	public void ScreenChange ()
	{
		// Any orientation other than LandscapeRight, portrait included, switches to
		// LandscapeRight.
		if (Screen.orientation == ScreenOrientation.LandscapeRight) {
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		} else {
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
	}
	
	public void SetSlowFactor (float slowFactor)
	{
		this.slowFactor = slowFactor;
		// Taken from the current scale: 1.0 / 4 gives 0.25. Changing the factor while slowed
		// leaves the physics step unrestored, since SlowRestore multiplies by the new factor.
		newTimeScale = Time.timeScale / slowFactor;
	}
	
	void SlowDown ()
	{
		if (Time.timeScale == 1.0f) {
			Time.timeScale = newTimeScale;
			Time.fixedDeltaTime /= slowFactor;
			Time.maximumDeltaTime /= slowFactor;
		}
	}
	
	void SlowRestore ()
	{
		if (Time.timeScale == newTimeScale) {
			Time.timeScale = 1.0f;
			Time.fixedDeltaTime *= slowFactor;
			Time.maximumDeltaTime *= slowFactor;
		}
	}
	
	public void GameStartup ()
	{
		if (Statup != null) {
			Statup.gameObject.SetActive (false);
			Statup.GetComponent<Panel> ().Show ();
		}
		
		foreach (GameObject h in HiddenAtStart) {
			if (h != null) {
				h.SetActive (false);
			}
		}
	}
}
