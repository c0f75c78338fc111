// Replacement for NGUI's UIRoot (the game's Android variant with androidManualHeight): scales the UI so
// that androidManualHeight virtual pixels fill the screen height (scale 2 / height, as the UI camera
// spans 2 units).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int androidManualHeight = 720;

	void Update()
	{
		float s = 2f / androidManualHeight;
		transform.localScale = new Vector3(s, s, s);
	}
}
