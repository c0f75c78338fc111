/// <summary>
/// Characters whose costume adds to their skill stack.
/// </summary>
public enum CHAR_INDEX
{
	RABBIT,
	BEAR,
	DOG,
}
