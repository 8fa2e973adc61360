/// <summary>
/// Three loop modes; None is 0, so an unset field holds None.
/// </summary>
public enum LoopTypes
{
	None, Loop, Pingpong
}
