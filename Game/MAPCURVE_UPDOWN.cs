/// <summary>
/// Signed values: UP is minus one, NORMAL zero, DOWN plus one.
/// </summary>
public enum MAPCURVE_UPDOWN
{
	UP = -1,
	NORMAL = 0,
	DOWN = 1
}
