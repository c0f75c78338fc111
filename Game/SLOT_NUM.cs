/// <summary>
/// Five zero-based values, so SLOT1 is zero and SLOT5 is four.
/// </summary>
public enum SLOT_NUM
{
    SLOT1,
    SLOT2,
    SLOT3,
    SLOT4,
    SLOT5
}
