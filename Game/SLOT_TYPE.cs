/// <summary>
/// Slot layouts by kind of rank shown.
/// </summary>
public enum SLOT_TYPE
{
    MYRANK,      //1,만 있는 슬롯
    RANK,        //5,6,7,8,,... 등수가 있는 슬롯
    WORLDRANK    //4,1,2,3 세계 랭킹이 있는 슬롯
}
