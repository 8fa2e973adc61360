/*
 * Detail content type that keeps the base detail-data behaviour unchanged.
 */
using UnityEngine;

public class ECGame : ECDetailEventData
{
}
