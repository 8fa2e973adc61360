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
	CompleteHidden,

	// The same values under the names the events use.
	None = 0,
	Starting = 1,
	Opend = 2,
	FinishAll = 3,
	Over = 4
}
