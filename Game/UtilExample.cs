/*
 * Draws an immediate-mode screen with a scrolling button column on the left and a text area on the
 * right showing the last util result. It starts disabled and is switched on from the HSPExample
 * screen. "Back to main" re-enables that component and disables this one. textString is static, so
 * the last result stays shown across visits and instances.
 */
using UnityEngine;

/// <summary>
/// Sub-screen for the util values of the SDK: the country code and the native SDK version.
/// </summary>
public class UtilExample : BaseExample
{
	static string textString = "";
	private Vector2 scrollPosition = Vector2.zero;

	void Awake ()
	{
		enabled = false;
	}

	void OnGUI ()
	{
		HSPGUI.PresetGUI();

		GUILayout.Space(10);

		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();

		scrollPosition = GUILayout.BeginScrollView(scrollPosition,  GUILayout.MinWidth(HSPGUI.MenuWidth));

		if (HSPGUI.Button("Back to main"))
		{
			GameObject.Find("HSPExample").GetComponent<HSPExample>().enabled = true;
			enabled = false;
		}

		if (HSPGUI.Button("Get country code"))
		{
			textString = HSPExampleUtil.GetDisplayCallbackResult("Country code", HSPUtil.GetCountryCode());
		}

		if (HSPGUI.Button("Get HSP version"))
		{
			textString = HSPExampleUtil.GetDisplayCallbackResult("HSP version", HSPUtil.GetHSPVersion());
		}

		GUILayout.EndScrollView();
		GUILayout.EndVertical();

		GUILayout.BeginVertical();

		// The text area takes half the screen width and the full height, beside the button column.
		var stringRect = GUILayoutUtility.GetRect(Screen.width / 2, Screen.height);

		GUI.TextArea(stringRect, textString);

		GUILayout.EndVertical();

		GUILayout.EndHorizontal();

		HSPGUI.RestoreGUI();
	}
}
