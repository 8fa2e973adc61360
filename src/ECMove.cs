using UnityEngine;

/// <summary>
/// Move animation settings.
/// </summary>
public class ECMove : ECStyle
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
}
