/// <summary>
/// RIGHT is zero, LEFT one, and NONE two, declared last.
/// </summary>
public enum LINE_MOVE
{
    RIGHT,
    LEFT,
    NONE
}
