/*
 * Flag-driven event that adds only a Percent value to the base event behaviour.
 */
using UnityEngine;

public class ECBatteryEvent : ECEvent
{
	public float Percent;
}
