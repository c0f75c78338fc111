/// <summary>
/// Signed values: LEFT is minus one, NORMAL zero, RIGHT plus one.
/// </summary>
public enum MAPCURVE_SIDE
{
	LEFT = -1,
	NORMAL = 0,
	RIGHT = 1
}
