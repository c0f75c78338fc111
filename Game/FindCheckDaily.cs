using UnityEngine;

/// <summary>
/// Holds the daily check count that UIDailyBonusCheck stamps; the stamp index is the count minus
/// two.
/// </summary>
public class FindCheckDaily : MonoBehaviour
{
	public int forCheckdataDaily;
}
