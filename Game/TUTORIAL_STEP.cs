/// <summary>
/// Tutorial steps; NONE is the only value defined.
/// </summary>
public enum TUTORIAL_STEP
{
	NONE,
}
