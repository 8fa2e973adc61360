/*
 * Silverlight event subtype with no behavior of its own.
 */
using UnityEngine;

public class ECSilverlightMarkEvent : ECSilverlightEvent
{
}
