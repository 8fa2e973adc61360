/// <summary>
/// Status of one event flag, from not yet started through completion.
/// </summary>
public enum ECEventStatus
{
	Stay,
	Start,
	Executing,
	Complete,
	/// <summary>
	/// Finished, but with no visible result.
	/// </summary>
	CompleteHidden
}
