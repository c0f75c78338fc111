using UnityEngine;

[RequireComponent(typeof(UIRoot))]
public class UIRootHelper : MonoBehaviour
{
	UIRoot uiRoot;
	public int manualWidth;
	public float maxAcceptAspectRatio = 1.67f;

	void Awake()
	{
		uiRoot = GetComponent<UIRoot>();
	}

#if UNITY_ANDROID
	void OnEnable()
	{
		UpdateHeight();
	}
#endif

#if UNITY_ANDROID
	void UpdateHeight()
	{
		float ratio = (float)Screen.height / (float)Screen.width;
		if (ratio > maxAcceptAspectRatio)
		{
			int newManualHeight = (int)(manualWidth * ratio);
			if (uiRoot.androidManualHeight != newManualHeight)
			{
				uiRoot.androidManualHeight = newManualHeight;
			}
		}
	}
#endif
}
