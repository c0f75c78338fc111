/// <summary>
/// Two values: NONE is zero, the default, and PLAYER is one.
/// </summary>
public enum WHO_PARENT
{
    NONE,
	PLAYER
}
