using UnityEngine;

/// <summary>
/// Values are bit flags, so statuses can be combined and masked by triggers; Stay is 0, no bits.
/// </summary>
public class FlagStatus
{
    public const int Stay = 0;
    public const int Start = 1;
    public const int Complete = 2;
    public const int CompleteHidden = 4;

    // The same values under the names the events use.
    public const int UnTouched = 0;
    public const int UnLocked = 1;
    public const int Touched = 2;
    public const int Cleared = 4;
}
