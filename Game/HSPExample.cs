/*
 * Draws the sample's main menu and starts the platform SDK. Start creates the plugin host object
 * and the SDK instance once per process, guarded by static fields, then builds the info text from
 * the configuration and SDK getters. OnGUI lays out a scrollable column of buttons beside that
 * text. Each button enables a sibling example component on the object named HSPExample and
 * disables this one, so only one screen draws at a time. Escape quits the application.
 */
using UnityEngine;

public sealed class HSPExample : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance shares one host object and a second Start does not build another;
	/// CreateHSPObject only makes one while this is null.
	/// </summary>
	private	static GameObject	pluginObject;
	/// <summary>
	/// Holds CreateInstance's result, so a failed creation is tried again on the next Start instead
	/// of being remembered as done.
	/// </summary>
	private static bool			isInit = false;
	private Vector2 			scrollPosition = Vector2.zero;
	/// <summary>
	/// Static text shown in the right-hand text area; Start assigns it afresh rather than
	/// appending.
	/// </summary>
	static string 				textString = "";

	void CreateHSPObject()
	{
		if(pluginObject == null)
		{
			pluginObject = new GameObject("HSPUnityPlugin");
			// Adds the controller by its type name as a string, so a type must exist under exactly
			// that name.
			pluginObject.AddComponent("HSPUnityPluginController");
		}
	}

	void Start()
	{
		// CreateHSPObject runs before CreateInstance on each attempt; its null check keeps a retry
		// from creating a second host object.
		if(isInit == false)
		{
			CreateHSPObject();
			isInit = HSPCore.CreateInstance(9104, "SK9104", "1.0.0");
		}

		// Assigning here resets the text, so running Start again does not repeat the info block.
		textString = HSPExampleUtil.GetDisplayConfiguration();

		textString += "\n";
		textString += ">>>> HSP SDK Info >>>>\n";
		textString += string.Format("HSP Unity Plugin version : {0}\n", HSPUnityPlugin.version);
		textString += string.Format("HSP SDK(Native) version : {0}\n", HSPUtil.GetHSPVersion());
		textString += string.Format("Game number : {0}\n", HSPCore.GetInstance().GetGameNo());
		textString += string.Format("Game ID : {0}\n", HSPCore.GetInstance().GetGameID());
		textString += string.Format("Game version : {0}\n", HSPCore.GetInstance().GetGameVersion());
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	void OnGUI()
	{
		HSPGUI.PresetGUI();

		GUILayout.Space(5);

		GUILayout.Box("UnityPlugin " + HSPUnityPlugin.version + " Ver.", GUILayout.MinWidth(Screen.width-30));

		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();

		// A drag of the first touch scrolls the menu by its vertical delta. This runs before
		// BeginScrollView so the view drawn this pass already uses the new offset.
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Moved)
				scrollPosition.y += touch.deltaPosition.y;
		}
		scrollPosition = GUILayout.BeginScrollView(scrollPosition,  GUILayout.MinWidth(HSPGUI.MenuWidth));

		// Core is offered in any state because it holds the login controls; the other screens
		// appear only once the state is online.
		if (HSPGUI.Button ("Core"))
		{
			// Switching screens enables the target component on the shared object, then disables
			// this one so its OnGUI stops drawing.
			GameObject.Find("HSPExample").GetComponent<CoreExample>().enabled = true;
			enabled = false;
		}

		HSPCore.HSPState hspState = HSPCore.GetInstance().GetState();

		if (hspState == HSPCore.HSPState.HSP_STATE_ONLINE)
		{
			if (HSPGUI.Button ("Profile"))
			{
				GameObject.Find("HSPExample").GetComponent<ProfileExample>().enabled = true;
				enabled = false;
			}

			if (HSPGUI.Button ("Friend(Amigo)"))
			{
				GameObject.Find("HSPExample").GetComponent<AmigoExample>().enabled = true;
				enabled = false;
			}

			if (HSPGUI.Button ("Ranking"))
			{
				GameObject.Find("HSPExample").GetComponent<RankingExample>().enabled = true;
				enabled = false;
			}

			if (HSPGUI.Button ("Purchase"))
			{
				GameObject.Find("HSPExample").GetComponent<PurchaseExample>().enabled = true;
				enabled = false;
			}

			if (HSPGUI.Button ("CGP(Promotion)"))
			{
				GameObject.Find("HSPExample").GetComponent<CGPExample>().enabled = true;
				enabled = false;
			}

			if (HSPGUI.Button ("Social Service"))
			{
				GameObject.Find("HSPExample").GetComponent<SocialServiceExample>().enabled = true;
				enabled = false;
			}

			if (HSPGUI.Button ("UI/Web view"))
			{
				GameObject.Find("HSPExample").GetComponent<UiViewExample>().enabled = true;
				enabled = false;
			}

			if (HSPGUI.Button ("Coin(For Hangame JP)"))
			{
				GameObject.Find("HSPExample").GetComponent<CoinForJPExample>().enabled = true;
				enabled = false;
			}

			if (HSPGUI.Button ("Member data"))
			{
				GameObject.Find("HSPExample").GetComponent<MemberDataExample>().enabled = true;
				enabled = false;
			}

			if (HSPGUI.Button ("Util"))
			{
				GameObject.Find("HSPExample").GetComponent<UtilExample>().enabled = true;
				enabled = false;
			}
		}

		GUILayout.EndScrollView();
		GUILayout.EndVertical();

		GUILayout.BeginVertical();

		// Reserves a rect half the screen wide and the full screen high for the text beside the
		// menu.
		var stringRect = GUILayoutUtility.GetRect(Screen.width / 2, Screen.height);

		GUI.TextArea(stringRect, textString);

		GUILayout.EndVertical();

		GUILayout.EndHorizontal();

		// Pairs with PresetGUI at the top and puts back the skin font sizes saved there.
		HSPGUI.RestoreGUI();
	}
}
