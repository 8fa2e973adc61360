/*
 * A panel holding a title label whose escape handling is overridden to do nothing.
 */
using UnityEngine;

public class TitlePanel : Panel
{
	public tk2dTextMesh Title;

	protected override void OnEscape()
	{
	}
}
