/*
 * Record of one invite reward tier: jewels, coins, hearts, points and an item string.
 */
using UnityEngine;

public class InviteEventInfo
{
    public int num;
    public int jewel;
    public int coin;
    public int heart;
    public int point;
    public string items;
}
