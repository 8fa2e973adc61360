using UnityEngine;

/// <summary>
/// Rotation animation settings.
/// </summary>
public class ECRotation : ECStyle
{
	/// <summary>
	/// From.
	/// </summary>
	public float From;

	/// <summary>
	/// To.
	/// </summary>
	public float To;

	/// <summary>
	/// The duration.
	/// </summary>
	public float Duration;

	/// <summary>
	///  The loop.
	/// </summary>
	public LoopTypes Loop;
}
