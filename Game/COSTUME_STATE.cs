/// <summary>
/// NORMAL is zero, TIER_ONE one, and MAX two, the count before it.
/// </summary>
public enum COSTUME_STATE
{
	NORMAL,
	TIER_ONE,
	MAX
}
