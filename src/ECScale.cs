using UnityEngine;

/// <summary>
/// Scale animation settings.
/// </summary>
public class ECScale : ECStyle
{
	/// <summary>
	/// From.
	/// </summary>
	public Vector2 From;

	/// <summary>
	/// To.
	/// </summary>
	public Vector2 To;
	
	/// <summary>
	/// as Scene.
	/// </summary>
	public bool Scene;

	/// <summary>
	/// The duration.
	/// </summary>
	public float Duration;

	/// <summary>
	///  The loop.
	/// </summary>
	public LoopTypes Loop;
}
