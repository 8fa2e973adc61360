/*
 * Runs a startup background. It shows a random texture from Texutres, swaps it every ChangeTime
 * seconds behind a fade of the Mask sprite, and lets a one-finger or mouse drag pan the scene
 * camera. Start sets the camera region from BackgroundLayer.Size, and Update runs the drag check
 * and the swap timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartupBackground : ECScene
{
	public string[] Texutres;
	public float CurrentTime;
	public float ChangeTime = 10.0f;
	public tk2dBaseSprite Mask;
	public float MaskAlpha = 30.0f;
	public MeshRenderer Renderer;

	public override void Start ()
	{
		/******************************
		 * Setup camera range 
		 ******************************/
		Vector2 size = BackgroundLayer.Size;
		// For a size of 720 by 1260 this gives Rect(-360, 630, 360, -630).
		m_RegionOfMap = new Rect (size.x / -2, size.y / 2, size.x / 2, size.y / -2);
		LoadTexture (Texutres [Random.Range (0, Texutres.Length)]);
	}

	void LoadTexture (string name)
	{
		Renderer.material.mainTexture = Resources.Load<Texture> (name);
		// Collects after each load so the texture shown before can be released.
		Singleton<MemoryWarningReciever>.Instance.Collect ();
	}

	void OnEnable ()
	{
		// MaskAlpha is on a 0 to 255 scale, so 30 gives an alpha of about 0.118.
		Mask.color = new Color (0, 0, 0, MaskAlpha / 255);
	}
	
	protected override void Update ()
	{
		CheckSlide2 ();
		CurrentTime += Time.deltaTime;
		if (CurrentTime > ChangeTime) {
			// The timer is reset before the coroutine starts, so the next swap is counted from
			// here; the coroutine's 1.5 seconds of fading are shorter than the default 10-second
			// interval.
			CurrentTime = 0f;
			StartCoroutine (ChangeTextureCoroutine ());
		}
		
	}

	IEnumerator ChangeTextureCoroutine ()
	{
		Mask.ColorTo (Color.black, .5f);
		yield return new WaitForSeconds (1.0F);
		List<string> ts = new List<string> ();
		foreach (var d in Texutres) {
			// The current texture is left out by comparing its asset name with each entry exactly.
			// If every entry matches, ts is empty and ts[0] throws.
			if (d != Renderer.material.mainTexture.name) {
				ts.Add (d);
			}
		}
		LoadTexture (ts [Random.Range (0, ts.Count)]);
		Mask.ColorTo (new Color (0, 0, 0, MaskAlpha / 255), .5f);

	}
	
	private void CheckSlide2 ()
	{        
		// Two or more touches are ignored, so only a single finger or the mouse pans.
		if (Input.touchCount > 1) {
			return;
		}
		if (Input.GetMouseButtonDown(0)) {
			m_SlideTouchBeganPos = SceneCamera.ScreenToWorldPoint(Input.mousePosition) - SceneCamera.transform.position;
			m_CameraTouchBeganPos = SceneCamera.transform.localPosition;
		} else if (Input.GetMouseButton(0)) {
			Vector2 p1 = SceneCamera.ScreenToWorldPoint(Input.mousePosition) - SceneCamera.transform.position;
			// Movement shorter than ActiveMoveDistance from the start point is ignored, so a tap
			// does not nudge the camera.
			if (Vector2.Distance (m_SlideTouchBeganPos, p1) < ActiveMoveDistance) {
				return;
			}
			// The camera is placed at its start position plus the start point minus the current
			// point, both taken relative to the camera, so the view follows the finger.
			Vector2 p = m_SlideTouchBeganPos - p1;

			float posX = p.x + m_CameraTouchBeganPos.x;
			float posY = p.y + m_CameraTouchBeganPos.y;
			MoveCamera(posX, posY);
		}
	}
}
