/// <summary>
/// Four values in order: NONE zero, BEGAN, MOVE, and ENDED three.
/// </summary>
public enum SWIPE_STATE
	{
		NONE,
		BEGAN,
		MOVE,
		ENDED
}
