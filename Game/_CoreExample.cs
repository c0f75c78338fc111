/*
 * Provides the login and account screen of the sample, which stays hidden from Awake until the
 * main menu enables it. OnGUI reads the text fields and selection grids and calls the SDK's login,
 * logout, mapping, withdraw and guest-number requests, each with a new nested callback object.
 * Those callbacks replace the static text with the formatted result, and the next OnGUI draws it
 * in the right-hand area. The Back button hands control to HSPExample in the same way the main
 * menu hands it here.
 */
using UnityEngine;

public class CoreExample : MonoBehaviour
{
	/// <summary>
	/// Static so the nested callback classes, which hold no reference to this component, can write
	/// it and OnGUI can read it.
	/// </summary>
	static string textString = "";
	private int selectedOAuthProviderType = 0;
	private int selectedMappingType = 0;

	/// <summary>
	/// Order must match the cases of the OAuth switch in OnGUI; index 0 and any unmatched index
	/// give APPLE.
	/// </summary>
	private string[] oauthProviderTypes =
	{
		HSPCore.HSPOAuthProviderType.APPLE.ToString(),
		HSPCore.HSPOAuthProviderType.GOOGLE.ToString(),
		HSPCore.HSPOAuthProviderType.FACEBOOK.ToString(),
		HSPCore.HSPOAuthProviderType.TESTIDP.ToString()
	};

	/// <summary>
	/// Order must match the cases in the mapping switch below; index 0 falls through to
	/// HANGAME.
	/// </summary>
	private string[] mappingTypes =
	{
		HSPCore.HSPMappingType.HANGAME.ToString(),
		HSPCore.HSPMappingType.GUEST_MEMBER_BY_DEVICE.ToString(),
		HSPCore.HSPMappingType.GUEST_MEMBER_BY_GUEST.ToString()
	};

	private Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// These inputs are typed as text and compared with exactly "Y"; any other entry, including a
	/// lowercase "y", means false.
	/// </summary>
	private string useManualLoginInput = "N";
	private string overwrite = "N";

	void Awake ()
	{
		// Starts disabled so its OnGUI does not draw over the main menu until a button there
		// enables it.
		enabled = false;
	}

	void OnGUI ()
	{
		HSPGUI.PresetGUI();

		GUILayout.Space(10);

		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();

		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Moved)
				scrollPosition.y += touch.deltaPosition.y;
		}
		scrollPosition = GUILayout.BeginScrollView(scrollPosition,  GUILayout.MinWidth(HSPGUI.MenuWidth));

		if (HSPGUI.Button("Back to main"))
		{
			GameObject.Find("HSPExample").GetComponent<HSPExample>().enabled = true;
			enabled = false;
		}

		HSPGUI.LabelAndTextField("Use manual login?(Y/N)", ref useManualLoginInput);

		if(HSPGUI.Button("Auto Login"))
		{
			bool isManual = false;

			if(useManualLoginInput == "Y")
			{
				isManual = true;
			}

			HSPCore.GetInstance().Login(isManual, new CallbackLogin());
		}

		GUILayout.Space(10);

		// The grid is drawn with the smaller grid font, then the button font is set back so the
		// later buttons keep their preset size.
		GUI.skin.button.fontSize = HSPGUI.SelectionGridBoxFontSize;
		// Two columns at half the screen width; the returned index feeds the switch below, so
		// picking FACEBOOK yields 2.
		selectedOAuthProviderType = GUILayout.SelectionGrid(selectedOAuthProviderType, oauthProviderTypes, 2, GUILayout.Width((float)(Screen.width/2)));
		GUI.skin.button.fontSize = HSPGUI.ButtonFontSize;

		if (HSPGUI.Button("Login with OAuth provider"))
		{
			HSPCore.HSPOAuthProviderType oauthProviderType = HSPCore.HSPOAuthProviderType.APPLE;

			// Maps the grid index to a provider: 1 is GOOGLE, 2 is FACEBOOK, 3 is TESTIDP, and 0
			// keeps APPLE.
			switch (selectedOAuthProviderType) {
			case 1:
				oauthProviderType = HSPCore.HSPOAuthProviderType.GOOGLE;
				break;
			case 2:
				oauthProviderType = HSPCore.HSPOAuthProviderType.FACEBOOK;
				break;
			case 3:
				oauthProviderType = HSPCore.HSPOAuthProviderType.TESTIDP;
				break;
			default:
				break;
			}
			HSPCore.GetInstance().Login(oauthProviderType, new CallbackLogin());
		}

		if (HSPGUI.Button("Logout"))
		{
			HSPCore.GetInstance().Logout(new CallbackLogout());
		}

		GUI.skin.button.fontSize = HSPGUI.SelectionGridBoxFontSize;
		selectedMappingType = GUILayout.SelectionGrid(selectedMappingType, mappingTypes, 2, GUILayout.Width((float)(Screen.width/2)));
		GUI.skin.button.fontSize = HSPGUI.ButtonFontSize;

		HSPGUI.LabelAndTextField("Overwrite?(Y/N)", ref overwrite);

		if (HSPGUI.Button("Mapping account"))
		{
			bool isOverwrite = false;

			if(overwrite == "Y")
			{
				isOverwrite = true;
			}

			// Index 0 and any index out of range request HANGAME.
			HSPCore.HSPMappingType mappingType = HSPCore.HSPMappingType.HANGAME;

			switch (selectedMappingType) {
			case 1:
				mappingType = HSPCore.HSPMappingType.GUEST_MEMBER_BY_DEVICE;
				break;
			case 2:
				mappingType = HSPCore.HSPMappingType.GUEST_MEMBER_BY_GUEST;
				break;
			default:
				break;
			}
			HSPCore.GetInstance().RequestMappingToAccount(mappingType, isOverwrite, new CallbackReqRemapping());
		}

		if (HSPGUI.Button("Withdraw account"))
		{
			HSPCore.GetInstance().WithdrawAccount(new CallbackWithdrawAccount());
		}

		if (HSPGUI.Button("Change Guest member number"))
		{
			HSPCore.GetInstance().RequestChangeGuestMemberNo(new CallbackChangeGuestMemberNo());
		}

		GUILayout.EndScrollView();
		GUILayout.EndVertical();

		GUILayout.BeginVertical();

		var stringRect = GUILayoutUtility.GetRect(Screen.width / 2, Screen.height);

		GUI.TextArea(stringRect, textString);

		GUILayout.EndVertical();

		GUILayout.EndHorizontal();

		HSPGUI.RestoreGUI();
	}

	public class CallbackLogin : HSPCore.HSPLoginCB
	{
		public void OnLogin(HSPResult result, bool isPlayable)
		{
			// The result is disposed when this block ends, so all its text is copied out inside it
			// and the object must not be kept afterwards.
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult(result);
				textString += HSPExampleUtil.GetDisplayCallbackResult("Is playable", isPlayable);

				// Member details are read from the SDK only when login succeeded and the user may
				// play; otherwise only the result and the playable flag are shown.
				if(result.IsSuccess() && isPlayable)
				{
					// GetDisplayCallbackResult returns an empty string for a null value, so a
					// missing member field adds no line.
					textString += HSPExampleUtil.GetDisplayCallbackResult
						("Member No", HSPCore.GetInstance().GetMemberNo());
					textString += HSPExampleUtil.GetDisplayCallbackResult
						("Ticket", HSPCore.GetInstance().GetTicket());
					textString += HSPExampleUtil.GetDisplayCallbackResult
						("State", HSPCore.GetInstance().GetState());
					textString += HSPExampleUtil.GetDisplayCallbackResult
						("Login type", HSPCore.GetInstance().GetLoginType());
				}
			}
		}
	}

	public class CallbackLogout : HSPCore.HSPLogoutCB
	{
		public void OnLogout(HSPResult result)
		{
			using (result)
			{
				// Each callback replaces the text rather than appending, so only the latest
				// request's result is shown.
				textString = HSPExampleUtil.GetDisplayHSPResult(result);
			}
		}
	}

	public class CallbackReqRemapping : HSPCore.HSPReMappingAndMemberNoCB
	{
		public void OnIdpIDMap(HSPResult result, long prevMemberNo)
		{
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult(result);
				// Shows the member number that was in use before the mapping.
				textString += HSPExampleUtil.GetDisplayCallbackResult("Prev member No", prevMemberNo);
			}
		}
	}

	public class CallbackWithdrawAccount : HSPCore.HSPWithdrawAccountCB
	{
		public void OnAccountWithdraw(HSPResult result)
		{
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult(result);
			}
		}
	}

	public class CallbackChangeGuestMemberNo : HSPCore.HSPRequestChangeGuestMemberNoCB
	{
		public void OnChangeGuestMemberNo(HSPResult result)
		{
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult(result);
			}
		}
	}
}
