/// <summary>
/// Six colors numbered zero to five, with no count or none entry.
/// </summary>
public enum C_COLOR
{
	C_WHITE,
	C_PINK,
	C_GREEN,
	C_PUPPLE,
	C_BLUE,
	C_YELLOW
}
