/// <summary>
/// Three values numbered zero to two, with NONE last at two.
/// </summary>
public enum BEAR_ROT
{
    ROT_START,
    ROTTING,
    NONE
}
