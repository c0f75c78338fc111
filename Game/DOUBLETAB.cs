/// <summary>
/// Four values in declared order: NONE zero, CLICK, DOUBLE_READY, DOUBLE_CLICK three.
/// </summary>
public enum DOUBLETAB
{
	NONE,
	CLICK,
	DOUBLE_READY,
	DOUBLE_CLICK
}
