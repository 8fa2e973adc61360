/*
 * Event type that adds nothing to the base flag-driven event behaviour.
 */
using UnityEngine;

public class ECCustomizeEvent : ECEvent
{
}
