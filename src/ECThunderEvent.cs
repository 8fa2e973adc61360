/*
 * Event subtype with no members of its own.
 */
using UnityEngine;

public class ECThunderEvent : ECEvent
{
}
