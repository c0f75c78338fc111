using UnityEngine;

/// <summary>
/// One row of coming bubbles: the object and colour in each lane, and the row's z position.
/// Lanes start empty (null, CHAR_LIST.NONE).
/// </summary>
public class BearLineInfo
{
	public GameObject[] bears;
	public CHAR_LIST[] myColors;
	public float bearNumPosZ;

	public BearLineInfo(int lineCount)
	{
		bears = new GameObject[lineCount];
		myColors = new CHAR_LIST[lineCount];
		for (int i = 0; i < lineCount; i++)
		{
			myColors[i] = CHAR_LIST.NONE;
		}
	}
}
