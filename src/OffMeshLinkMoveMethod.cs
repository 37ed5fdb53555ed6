/// <summary>
/// Enum of ways to move across an off-mesh link, including teleporting.
/// </summary>
public enum OffMeshLinkMoveMethod
{
	Teleport,
	NormalSpeed,
	Parabola,
	Curve,
}
