/// <summary>
/// Lists three transform kinds, numbered 0 to 2: position, scale and rotation.
/// </summary>
public enum ECStyleTypes
{
	Position, Scale, Rotation
}
