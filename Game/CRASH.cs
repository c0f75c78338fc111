/// <summary>
/// Six values BEFORE through AFTER take zero to five; NONE is six.
/// </summary>
public enum CRASH
{
    BEFORE,
    READY,
    COIN_CRASH,
    CRASHING,
    AFTER_WAIT,
    AFTER,
    NONE,
}
