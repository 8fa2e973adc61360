/*
 * Touch event that carries customize-mark and flash settings and adds no touch logic of its own.
 */
using UnityEngine;

public class ECLightSwitchEvent : ECTouchEvent
{
	public bool IsCustomizeMark;
	public bool Flash;
}
