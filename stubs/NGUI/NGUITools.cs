// Replacement for NGUI's NGUITools helpers the game calls.
using UnityEngine;

public static class NGUITools
{
	/// <summary>A random whole number from min to max, both included.</summary>
	public static int RandomRange(int min, int max)
	{
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}

	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}
