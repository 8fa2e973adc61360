using UnityEngine;

/// <summary>
/// Returns time, independent of game speed when the timescale is very low
/// </summary>
public static class tk2dUITime
{
	static double lastRealTime = 0;
	static float _deltaTime = 1.0f / 60.0f;
	
	/// <summary>
	/// returns delta time, clamped to 1/15 of a second when timeScale is very low
	/// </summary>
	public static float deltaTime
	{
		get { return _deltaTime; }
	}
	
	public static void Init()
	{
		lastRealTime = Time.realtimeSinceStartup;
		_deltaTime = Time.maximumDeltaTime;
	}
	
	public static void Update()
	{
		double thisTime = Time.realtimeSinceStartup;
		if (Time.timeScale < 0.001f)
		{
			// Game time is effectively stopped, so use real elapsed time, capped at 1/15 s so a
			// long stall gives no single huge step.
			_deltaTime = Mathf.Min(1.0f/15.0f, (float)(thisTime - lastRealTime));
		}
		else
		{
			// Undoes the scaling: at timeScale 0.5, a 0.01 s game frame gives 0.02 s.
			_deltaTime = Time.deltaTime / Time.timeScale;
		}
		lastRealTime = thisTime;
	}
}
