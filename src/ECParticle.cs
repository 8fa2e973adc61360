/*
 * Style that references a single asset object.
 */
using UnityEngine;

public class ECParticle : ECStyle
{
	public UnityEngine.Object File;
}
