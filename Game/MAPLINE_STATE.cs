/// <summary>
/// DROP zero, KEEP one, GROW two; MAX equals three, the count before it.
/// </summary>
public enum MAPLINE_STATE
{	
	DROP = 0,
	KEEP = 1,
	GROW = 2,
	MAX
}
