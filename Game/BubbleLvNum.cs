/*
 * Serializable pairing of a level threshold with an array of bubble counts.
 */
using UnityEngine;

[System.Serializable]
public class BubbleLvNum : System.Object
{
    public int limitedLv;
    public int[] bubbleNum;
}
