using UnityEngine;

/// <summary>
/// Keeps the lobby popup panel that is open and its fog. Opening another panel hides the one
/// before it and its fog.
/// </summary>
public class PanelControl : MonoBehaviour
{
	public Animation currentPanel;
	public GameObject currentFog;

	public void AnimAction(Animation target)
	{
		if (currentPanel != null && currentPanel != target)
		{
			NGUITools.SetActive(currentPanel.gameObject, false);
			if (currentFog != null)
			{
				NGUITools.SetActive(currentFog, false);
			}
		}
		currentPanel = target;
	}
}
