/*
 * Lets the player pan and zoom a map with the mouse wheel, a mouse drag or a two-finger pinch.
 * Each frame, Update first runs CheckPinch, and while a pinch is flagged the wheel and drag code
 * is skipped. Every change to scale or position is followed by Orthodontic, which clamps
 * localPosition to a box that grows with the scale, so the map cannot be dragged past its edges.
 */
using UnityEngine;

public class MapObject : MonoBehaviour
{
	public Vector3 m_beginPos;
	public Vector3 m_beginObjectPos;
	public float PinchMin;
	public float PinchMax;
	/// <summary>
	/// Used both as the wheel's scale step per frame and as how far a pinch may go beyond PinchMin
	/// and PinchMax.
	/// </summary>
	public float PinchTolerance = 0.1f;
	/// <summary>
	/// Divisor that turns a change in finger distance into a change in scale: fingers spreading by
	/// 30 units add 0.1 to the scale.
	/// </summary>
	private float m_PinchSmooth = 300f;
	public Vector3 moveDistancePos;
	public bool TouchFlag;
	
	private bool m_PinchFlag;
	
	private Vector3 m_PrevInputPosition;

	public float backDist;
	Vector3 beganDistancePos;
	Vector3 beganObjectPos;
	void  Update ()
	{
		CheckPinch ();
		
		if (m_PinchFlag) {
			return;
		}

		float flag = Input.GetAxis ("Mouse ScrollWheel");

		if (flag > 0) {
			// Each frame with positive wheel input adds PinchTolerance to x and y scale, clamped
			// to [PinchMin, PinchMax]. For example, scale 1.0 with tolerance 0.1 and PinchMax 1.05
			// becomes 1.05.
			transform.localScale = new Vector3 (Mathf.Clamp (transform.localScale.x + PinchTolerance, PinchMin, PinchMax), Mathf.Clamp (transform.localScale.y + PinchTolerance, PinchMin, PinchMax), 1f);
			Orthodontic ();
		}
		if (flag < 0) {
			transform.localScale = new Vector3 (Mathf.Clamp (transform.localScale.x - PinchTolerance, PinchMin, PinchMax), Mathf.Clamp (transform.localScale.y - PinchTolerance, PinchMin, PinchMax), 1f);
			Orthodontic ();
		}

		if (Input.GetMouseButtonDown (0)) {
			// The pointer's start point in world space and the object's start position are stored,
			// so each drag frame applies the total offset from the start rather than adding up
			// per-frame steps.
			m_beginPos = GameManager.Display.UICamera.ScreenToWorldPoint (Input.mousePosition);
			m_beginObjectPos = transform.localPosition;
			TouchFlag = true;
		}
		if (Input.GetMouseButton (0) && TouchFlag) {
			Vector3 pos = GameManager.Display.UICamera.ScreenToWorldPoint (Input.mousePosition);
			Vector3 na = pos - m_beginPos;
			// The new position is the start position plus the pointer offset, rounded to whole
			// units, with z forced to 0.
			transform.localPosition = new Vector3 (Mathf.Round (m_beginObjectPos.x + na.x), Mathf.Round (m_beginObjectPos.y + na.y), 0f);
			
			Orthodontic ();
		}

		if (Input.GetMouseButtonUp (0)) {
			TouchFlag = false;
		}   
	}
	
	
	
	public void  CheckPinch ()
	{
		// No pinch unless there are exactly two touches or Fire2 is held. The flag is cleared only
		// when no touches remain, so lifting one of two fingers keeps wheel and drag blocked until
		// every finger is up.
		if (Input.touchCount != 2 && !Input.GetButton ("Fire2")) {
			if (Input.touchCount == 0) {
				m_PinchFlag = false;
			}
			return;
		}
		m_PinchFlag = true;

		// With Fire2 held and no touches, master stays Canceled and the switch does nothing, so
		// the button only blocks wheel and drag.
		TouchPhase master = TouchPhase.Canceled;
		Vector3 touch0Pos = Vector3.zero;
		Vector3 touch1Pos = Vector3.zero;
		if (Input.touchCount > 0) {
			// Began takes priority over Moved, and Moved over Stationary, looking at either
			// finger. If neither finger matches, master stays Canceled and nothing moves.
			if (Input.GetTouch (0).phase == TouchPhase.Began || Input.GetTouch (1).phase == TouchPhase.Began) {
				master = TouchPhase.Began;
			} else if (Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (1).phase == TouchPhase.Moved) {
				master = TouchPhase.Moved;
			} else if (Input.GetTouch (0).phase == TouchPhase.Stationary || Input.GetTouch (1).phase == TouchPhase.Stationary) {
				master = TouchPhase.Stationary;
			}
			touch0Pos = GameManager.Display.UICamera.ScreenToWorldPoint (Input.GetTouch (0).position);
			touch1Pos = GameManager.Display.UICamera.ScreenToWorldPoint (Input.GetTouch (1).position);
		} 
		switch (master) {
		case TouchPhase.Began:
			// Distances below 1 are raised to 1, here and in Moved alike, so both sides of the
			// later subtraction use the same floor.
			backDist = Vector2.Distance (touch0Pos, touch1Pos);
			if (backDist < 1f) {
				backDist = 1f;
			}
			// The midpoint of the two fingers and the object's position at the start anchor the
			// two-finger pan below.
			this.beganDistancePos = new Vector3 ((touch0Pos.x + touch1Pos.x) / 2, (touch0Pos.y + touch1Pos.y) / 2, 0);
			this.beganObjectPos = this.transform.localPosition;
			break;
		case TouchPhase.Moved:
			float dist = Vector2.Distance (touch0Pos, touch1Pos);
			if (dist < 1f) {
				dist = 1f;
			}
			// Example: the finger distance grows from 120 to 150, so deltaPinch is (150 - 120) /
			// 300 = 0.1.
			float deltaPinch = (dist - backDist) / m_PinchSmooth;
			if (deltaPinch != 0) {
				float nextScale = transform.localScale.x + deltaPinch;
				// The scale moves only halfway toward nextScale, so 1.0 toward 1.1 gives 1.05. The
				// limits test nextScale, not the applied value, and allow overshoot by
				// PinchTolerance. backDist is then updated, so the next frame measures from the
				// new distance.
				float currentScale = Mathf.Lerp (transform.localScale.x, nextScale, 0.5f);

				transform.localScale = new Vector3 (currentScale, currentScale, 1f);

				if (nextScale >= PinchMax + PinchTolerance) {
					transform.localScale = new Vector3 (PinchMax + PinchTolerance, PinchMax + PinchTolerance, 1f);
				} else if (PinchMin - PinchTolerance >= nextScale) {
					transform.localScale = new Vector3 (PinchMin - PinchTolerance, PinchMin - PinchTolerance, 1f);
				}
				backDist = dist;          
			}
			// The object moves by the same amount the finger midpoint has moved since Began,
			// measured from the object's position at Began.
			this.moveDistancePos = new Vector3 ((touch0Pos.x + touch1Pos.x) / 2, (touch0Pos.y + touch1Pos.y) / 2, 0);
			Vector3 distance = new Vector3 (this.beganDistancePos.x - this.moveDistancePos.x, this.beganDistancePos.y - this.moveDistancePos.y, 0);
			Vector3 objPos = new Vector3 (this.beganObjectPos.x - distance.x, this.beganObjectPos.y - distance.y, this.beganObjectPos.z);
			this.transform.localPosition = new Vector3 (objPos.x, objPos.y, 0);

			Orthodontic ();
			break;
		}
	}
	/// <summary>
	/// Returns the average of the given vectors, or zero for null or none. For example, (0,0,0) and
	/// (2,4,0) give (1,2,0).
	/// </summary>
	public Vector3 CenterOfVectors (params Vector3[] vectors)
	{
		Vector3 centerscreenPoint = Vector3.zero;
		if (vectors == null || vectors.Length == 0) {
			return centerscreenPoint;
		} 
		foreach (var item in vectors) {
			centerscreenPoint += item;
		}
		return centerscreenPoint / vectors.Length;
	}

	private void Orthodontic ()
	{
		Vector3 tempPos = transform.localPosition;
		
		// The bounds are half of 720 by 1260 times the scale. At scale 1, x stays within [-360,
		// 360] and y within [-630, 630]; at scale 2 those double.
		Vector3 miniScreen = new Vector3 (720f * transform.localScale.x / -2, 1260f * transform.localScale.y / 2, 0);
		Vector3 maxiScreen = new Vector3 (720f * transform.localScale.x / 2, 1260f * transform.localScale.y / -2, 0);
		
		if (tempPos.x < miniScreen.x) {
			tempPos.x = miniScreen.x;
		}
		if (tempPos.y > miniScreen.y) {
			tempPos.y = miniScreen.y;
		}
		if (tempPos.x > maxiScreen.x) {
			tempPos.x = maxiScreen.x;
		}
		if (tempPos.y < maxiScreen.y) {
			tempPos.y = maxiScreen.y;
		}
		transform.localPosition = tempPos;
	}
}
