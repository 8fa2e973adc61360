using UnityEngine;

/// <summary>
/// Settings for one music or sound effect.
/// </summary>
public class ECMusic : MonoBehaviour
{
	/// <summary>
	/// File.
	/// </summary>
	public UnityEngine.Object File;

	/// <summary>
	/// Loop.
	/// </summary>
	public bool Loop = false;
	
	/// <summary>
	/// BGM Delay.
	/// </summary>
	public float Delay;
	
	/// <summary>
	/// SE Interval.
	/// </summary>
	public float Interval;
	
	/// <summary>
	/// BGM FadeIn.
	/// </summary>
	public float FadeIn;
	
	/// <summary>
	/// BGM FadeOut.
	/// </summary>
	public float FadeOut;
}
