/*
 * Serializable per-phase settings for map lines, speed and bubble spacing, and for fever combo and
 * time limits.
 */
using UnityEngine;

[System.Serializable]
public class AnyMapAtPos
{
    public int lineNum;
    public float defaultSpeed;
    public float bubbleInterval;
    public int val_1 { set { lineNum = value; } }
    /// <summary>
    /// These are setter-only aliases, and val_2 widens its int to float.
    /// </summary>
    public int val_2 { set { defaultSpeed = value; } }
}
[System.Serializable]
public class FeverOptByPhase
{
    public int needComboMax;
    public int feverMax;
    public float feverTime;
}
