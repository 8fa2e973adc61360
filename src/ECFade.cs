using UnityEngine;

/// <summary>
/// Fade animation settings.
/// </summary>
public class ECFade : ECStyle
{
	/// <summary>
	/// From.
	/// </summary>
	public int From;

	/// <summary>
	/// To.
	/// </summary>
	public int To;

	/// <summary>
	/// The duration.
	/// </summary>
	public float Duration;

	/// <summary>
	///  The loop.
	/// </summary>
	public LoopTypes Loop;
	
	/// <summary>
	/// The delay.
	/// </summary>
	public float Delay;
}
