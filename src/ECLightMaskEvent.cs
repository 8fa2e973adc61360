/*
 * Flag-driven event that carries a single Flash setting.
 */
using UnityEngine;

public class ECLightMaskEvent : ECEvent
{
	public bool Flash;
}
