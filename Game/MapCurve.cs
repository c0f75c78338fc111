/*
 * Serializable pair of a vertical and a side curve direction for the map.
 */
using UnityEngine;

[System.Serializable]
public class MapCurve : System.Object
{
    public MAPCURVE_UPDOWN updown;
    public MAPCURVE_SIDE side;
}
