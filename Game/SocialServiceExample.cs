/*
 * Draws a test screen for social lookups in the same two-column layout as the other example
 * screens. Its buttons map one IDP ID to a member number, map one member number to an IDP ID, and
 * load friends for an identity provider picked in a grid. Each request is asynchronous and gets a
 * new nested callback, which writes its result into the static textString that the right column
 * draws on the next frame. The component starts disabled and is switched on and off together with
 * the HSPExample menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SocialServiceExample : MonoBehaviour
{
    int selectedGlobalIdp = 0;
    private Vector2 scrollPosition = Vector2.zero;

    private string idpId = string.Empty;
    private string memberNo = string.Empty;

    /// <summary>
    /// Grid labels built from the enum names; the chosen grid index is later cast back to
    /// HSPSocial.GlobalIdp by number, not by name.
    /// </summary>
    private string[] globalIdps = new string[]
    {
        HSPSocial.GlobalIdp.GLOBAL_IDP_FACEBOOK.ToString(),
        HSPSocial.GlobalIdp.GLOBAL_IDP_GINGAGINGA.ToString(),
        HSPSocial.GlobalIdp.GLOBAL_IDP_GOOGLE.ToString(),
    };

    private static string textString = string.Empty;

    void Awake()
    {
        enabled = false;
    }

    void OnGUI()
    {
        HSPGUI.PresetGUI();

        GUILayout.Space(10);

        GUILayout.BeginHorizontal();

        GUILayout.BeginVertical();

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                scrollPosition.y += Input.GetTouch(0).deltaPosition.y;
            }
        }

        scrollPosition = GUILayout.BeginScrollView(scrollPosition,
            GUILayout.MinWidth(HSPGUI.MenuWidth));

        if (HSPGUI.Button("Back to main"))
        {
            GameObject.Find("HSPExample").GetComponent<HSPExample>().enabled = true;

            enabled = false;
        }

        GUILayout.Space(10);

        HSPGUI.LabelAndTextField("IDP ID", ref idpId);

        if (HSPGUI.Button("Query member No using IDP ID"))
        {
            // A one-item list is built because the call takes a list; empty input leaves it empty,
            // and then no request is sent.
            List<string> idpIds = new List<string>();
            if (!string.IsNullOrEmpty(idpId))
            {
                idpIds.Add(idpId);
            }

            if (idpIds.Count > 0)
            {
                HSPSocial.QueryHSPMemberNos(
                    idpIds,
                    new CallbackQueryHSPMemberNo()
                );
            }
        }
        
        
        GUILayout.Space(10);

        HSPGUI.LabelAndTextField("Member No", ref memberNo);

        if (HSPGUI.Button("Query IDP ID using member No"))
        {
            List<long> memberNos = new List<long>();
            long no;
            // Text that is not a whole number within the long range is not sent.
            if (long.TryParse(memberNo, out no))
            {
                memberNos.Add(no);
            }

            if (memberNos.Count > 0)
            {
                HSPSocial.QueryIdpIds(
                    memberNos,
                    new CallbackQueryIdpId()
                );
            }
        }
        
        GUILayout.Space(10);

        // The button font is switched for the grid and reset afterwards, because
        // GUILayout.SelectionGrid draws with the button style by default.
        GUI.skin.button.fontSize = HSPGUI.SelectionGridBoxFontSize;
        // Two columns at half the screen width; with three labels, the last one sits alone on the
        // second row.
        selectedGlobalIdp = GUILayout.SelectionGrid(
            selectedGlobalIdp,
            globalIdps,
            2,
            GUILayout.Width(Screen.width / 2)
        );

        GUI.skin.button.fontSize = HSPGUI.ButtonFontSize;

        if (HSPGUI.Button("Load friends"))
        {
            // The index is cast straight to the enum, so index 2 becomes the GlobalIdp member
            // whose underlying value is 2.
            HSPSocial.LoadFriends((HSPSocial.GlobalIdp)(selectedGlobalIdp), 0, 100, new CallbackLoadFriends());
        }

        GUILayout.EndScrollView();

        GUILayout.EndVertical();

        GUILayout.BeginVertical();

        Rect textAreaRect = GUILayoutUtility.GetRect(Screen.width / 2, Screen.height);
        GUI.TextArea(textAreaRect, textString);

        GUILayout.EndVertical();

        GUILayout.EndHorizontal();

        HSPGUI.RestoreGUI();
    }

    public class CallbackQueryHSPMemberNo : HSPSocial.HSPQueryHSPMemberNosCB
    {
        /// <summary>
        /// Lists each returned IDP ID with its member number.
        /// </summary>
        public void onHSPMemberNosReceive(Dictionary<string, long> memberNoDic, HSPResult result)
        {
            using (result)
            {
                textString = HSPExampleUtil.GetDisplayHSPResult(result);

                if (result.IsSuccess())
                {
                    foreach (var pair in memberNoDic)
                    {
                        textString += HSPExampleUtil.GetDisplayCallbackResult("IDP ID", pair.Key);
                        textString += HSPExampleUtil.GetDisplayCallbackResult("Member No", pair.Value);

                        textString += "\n";
                    }
                }
            }
        }
    }
    
    public class CallbackQueryIdpId : HSPSocial.HSPQueryIdpIdsCB
    {
        /// <summary>
        /// Same layout as the member-number callback, with keys and values swapped.
        /// </summary>
        public void onOauthIDsReceive( Dictionary<long, string> IdpIdDic, HSPResult result)
        {
            using (result)
            {
                textString = HSPExampleUtil.GetDisplayHSPResult(result);

                if (result.IsSuccess())
                {
                    foreach (var pair in IdpIdDic)
                    {
                        textString += HSPExampleUtil.GetDisplayCallbackResult("Member No", pair.Key);
                        textString += HSPExampleUtil.GetDisplayCallbackResult("IDP ID", pair.Value);

                        textString += "\n";
                    }
                }
            }
        }
    }

	public class CallbackLoadFriends : HSPSocial.HSPLoadFriendsCB
	{
		public void onCompletion(List<SocialFriendProfile> friendProfileList, HSPResult result)
		{
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult(result);

				// Also skips a null list, so a success with no list shows only the status.
				if (result.IsSuccess() && friendProfileList != null)
				{
					foreach (var friendProfile in friendProfileList)
					{
						textString += HSPExampleUtil.GetDisplayCallbackResult("ID", friendProfile.GetSocialId());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Nickname",
							friendProfile.GetSocialNickname());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Photo URL",
							friendProfile.GetSocialPhotoUrl());

						textString += "\n";

						// Each profile is disposed once its three fields are read.
						friendProfile.Dispose();
					}
				}
			}
		}
	}
}
