/*
 * Drives an on-screen test panel for profile calls. Each frame OnGUI draws a scrollable column of
 * text fields and buttons on the left, and a text area on the right that shows textString. Buttons
 * start HSPProfile or HSPMyProfile requests, each handed a new nested callback object. Those
 * callbacks have no link to the component, so they write their formatted results into the static
 * textString, which the next OnGUI pass draws. The load callback caches the own profile in the
 * static _myProfile, and every report and upload button needs that cache, so Load MyProfile must
 * succeed first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProfileExample : MonoBehaviour
{
	/// <summary>
	/// Static so that the nested CallbackMyProfile can set it and the cached profile outlives
	/// disabling this component. It stays null until a load succeeds.
	/// </summary>
	private static HSPMyProfile _myProfile;

    private Vector2 scrollPosition = Vector2.zero;
    private string profileMemberNo1 = string.Empty;
    private string profileMemberNo2 = string.Empty;
    private string detailProfileMemberNo = string.Empty;
    private string nickname = string.Empty;
    private string gender = string.Empty;
    private string todayWord = string.Empty;
    
    /// <summary>
    /// Static because the nested callback classes write into it with no reference to this instance.
    /// Most callbacks replace the whole text, and OnGUI shows whatever value is current.
    /// </summary>
    private static string textString = string.Empty;


    void Awake()
    {
        // The panel starts hidden because OnGUI only runs while the component is enabled. The Back
        // button turns it off again.
        this.enabled = false;
    }


	void OnGUI()
	{	
		HSPGUI.PresetGUI();
		GUILayout.Space(10);
		
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		
		// Scrolls the menu by hand on touch screens: while the first touch is moving, its vertical
		// delta is added to the offset, so a deltaPosition.y of 15 raises y by 15.
		if(Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Moved) {
				scrollPosition.y += Input.GetTouch(0).deltaPosition.y;
			}
		}
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.MinWidth(HSPGUI.MenuWidth));


		if (HSPGUI.Button("Back to main")) {
			// Finds the main menu object by name and enables its component, then hides this panel.
			GameObject.Find("HSPExample").GetComponent<HSPExample>().enabled = true;
			this.enabled = false;
		}
		GUILayout.Space(10);

		HSPGUI.LabelAndTextField("Member No[1]", ref profileMemberNo1);
		HSPGUI.LabelAndTextField("Member No[2]", ref profileMemberNo2);
		// Empty or non-numeric fields are skipped, so one or two numbers can be sent; with neither
		// a number no request is made.
		if (HSPGUI.Button("Load profile")) {
			List<long> profileNoList = new List<long>();
			long profileNo;
			if (long.TryParse(profileMemberNo1, out profileNo)) {
				profileNoList.Add(profileNo);
			}
			if (long.TryParse(profileMemberNo2, out profileNo)) {
				profileNoList.Add(profileNo);
			}
			
			if (profileNoList.Count > 0) { 
				HSPProfile.LoadProfiles(profileNoList, new CallbackProfile());
			}
		}

		HSPGUI.LabelAndTextField("Member No", ref detailProfileMemberNo);
		if (HSPGUI.Button("Load detail profile")) {
			long detailNo;
			if (long.TryParse(detailProfileMemberNo, out detailNo)) {
				// Sends a single number, and CallbackProfileForDetail then asks the first returned
				// profile for its detailed profile, so the result arrives after two requests.
				HSPProfile.LoadProfiles(new List<long>{detailNo}, new CallbackProfileForDetail());
			}
		}
		GUILayout.Space(10);
		
		if (HSPGUI.Button("Load MyProfile")) {
			// With a cached profile, the values are shown straight from it and no request is made.
			// Otherwise the load callback both displays and caches the profile.
			if(_myProfile==null) {
				HSPMyProfile.LoadMyProfile(new CallbackMyProfile());
			}else {
				textString = HSPExampleUtil.GetDisplayCallbackResult("Member No", _myProfile.GetMemberNo());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Nickname", _myProfile.GetNickname());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Photo URL", _myProfile.GetProfileImageURL(true));
			}
		}

		HSPGUI.LabelAndTextField("Nickname", ref nickname);
		if (HSPGUI.Button("Report nickname"))
		{
			// Reporting is done through methods on the cached own profile, so this button does
			// nothing but show a message until Load MyProfile has succeeded; the next two buttons
			// and the upload button check the same thing.
			if (_myProfile != null)
			{
				_myProfile.ReportNickname(nickname, new CallbackReportNickname());
			}else{
				textString = "LoadMyProfile must be called.";
			}	
		}
		
		HSPGUI.LabelAndTextField("Gender(M/F)", ref gender);
		if (HSPGUI.Button("Report gender"))
		{
			if (_myProfile != null)
			{
				// The match is case-sensitive: only "M" and "F" give male or female, and anything
				// else, including "m" or an empty field, is sent as unknown.
				HSPDetailedProfile.HSPGender genderType = HSPDetailedProfile.HSPGender.HSP_GENDER_UNKNOWN;
				if(gender=="M"){
					genderType = HSPDetailedProfile.HSPGender.HSP_GENDER_MALE;
				}else if(gender=="F"){
					genderType = HSPDetailedProfile.HSPGender.HSP_GENDER_FEMALE;
				}

				_myProfile.ReportGender(genderType, new CallbackReportGender());
			}else{
				textString = "LoadMyProfile must be called.";
			}
		}
		
		HSPGUI.LabelAndTextField("Today word", ref todayWord);
		if (HSPGUI.Button("Report today word")) 
		{
			if (_myProfile != null)
			{
				_myProfile.ReportTodayWords(todayWord, new CallbackReportTodayWord());
			}else {
				textString = "LoadMyProfile must be called.";
			}
		}

		if (HSPGUI.Button("Upload profile image"))
		{
			if (_myProfile != null)
			{
				_myProfile.UploadProfileImage(new CallbackUploadProfileImg());
			}else {
				textString = "LoadMyProfile must be called.";
			}
		}

		GUILayout.EndScrollView();
		GUILayout.EndVertical();
		GUILayout.BeginVertical();
		// The right column is half the screen wide and full height, and shows the latest result
		// text.
		Rect textArea = GUILayoutUtility.GetRect(Screen.width/2, Screen.height);
		GUI.TextArea(textArea, textString);
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		
		HSPGUI.RestoreGUI();
	}


	#region Callback
	public class CallbackProfile : HSPProfile.HSPLoadProfilesCB
	{
		public void OnProfilesLoad(List<HSPProfile> profiles, HSPResult result)
		{
			// The using block disposes the result once the text is built, whether the load
			// succeeded or failed.
			using(result)
            {
				textString = HSPExampleUtil.GetDisplayHSPResult(result);
				
				if(result.IsSuccess())
				{
					textString += HSPExampleUtil.GetDisplayCallbackResult("Total count", profiles.Count);

					foreach(HSPProfile profile in profiles) {
						textString += HSPExampleUtil.GetDisplayCallbackResult("Member No", profile.GetMemberNo());
                        textString += HSPExampleUtil.GetDisplayCallbackResult("Nickname", profile.GetNickname());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Last logged in time", profile.GetLastLoginDate());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Photo URL", profile.GetProfileImageURL(false));
						textString += HSPExampleUtil.GetDisplayCallbackResult("Thumbnail URL", profile.GetProfileImageURL(true));
						textString += "\n";
						
						// Each profile is disposed right after its fields are read, so none of
						// them can be used after this loop.
						profile.Dispose();
					}
				}
            }
		}
	}
	
	public class CallbackProfileForDetail : HSPProfile.HSPLoadProfilesCB
	{
		public void OnProfilesLoad(List<HSPProfile> profiles, HSPResult result)
		{
			using(result)
            {
				textString = HSPExampleUtil.GetDisplayHSPResult(result);
                
                if(result.IsSuccess()) {
					// Starts the second request on the first returned profile. Its callback later
					// replaces this status text with the detailed result.
					profiles[0].LoadDetailedProfile(new CallbackDetailProfile());
                }
            }
		}
	}

    public class CallbackDetailProfile : HSPProfile.HSPLoadDetailedProfileCB
    {
        public void OnDetailedProfileLoad(HSPDetailedProfile detailedProfile, HSPResult result)
        {
            using(result)
            {
                textString = HSPExampleUtil.GetDisplayHSPResult(result);

                if(result.IsSuccess())
                {
                    textString += HSPExampleUtil.GetDisplayCallbackResult("Age", detailedProfile.GetAge());
                    textString += HSPExampleUtil.GetDisplayCallbackResult("Gender", detailedProfile.GetGender());
                    textString += HSPExampleUtil.GetDisplayCallbackResult("Today word", detailedProfile.GetTodayWords());
                    
                    // The detailed profile is disposed only on the success path, after age, gender
                    // and today word have been read.
                    detailedProfile.Dispose();
                }
            }
        }
    }
    
    public class CallbackMyProfile : HSPMyProfile.HSPLoadMyProfileCB
	{
		public void OnMyProfileLoad(HSPMyProfile myProfile, HSPResult result)
		{
			using(result)
            {
				textString = HSPExampleUtil.GetDisplayHSPResult(result);
				
				if(result.IsSuccess()) {
					textString += HSPExampleUtil.GetDisplayCallbackResult("Member No", myProfile.GetMemberNo());
                    textString += HSPExampleUtil.GetDisplayCallbackResult("Nickname", myProfile.GetNickname());
					textString += HSPExampleUtil.GetDisplayCallbackResult("Photo URL", myProfile.GetProfileImageURL(true));
				}
				
				// Kept only if nothing is cached yet and the load succeeded; after a failure the
				// next press loads again.
				if (_myProfile == null && result.IsSuccess()) {
					_myProfile = myProfile;
				}
            }
		}
	}
	
	/// <summary>
	/// The upload and report callbacks only show the result status, replacing whatever text was
	/// there, and dispose the result afterwards.
	/// </summary>
	public class CallbackUploadProfileImg : HSPMyProfile.HSPUploadProfileImageCB
	{
		public void OnUpload(HSPResult result)
		{
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult(result);
			}
		}
	}
	
	public class CallbackReportNickname : HSPMyProfile.HSPReportNicknameCB
	{
		public void OnReport(HSPResult result)
		{
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult(result);
			}
		}
	}

	public class CallbackReportGender : HSPMyProfile.HSPReportGenderCB
	{
		public void OnReport(HSPResult result)
		{
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult(result);
			}
		}	
	}

	public class CallbackReportTodayWord : HSPMyProfile.HSPReportTodayWordsCB
	{
		public void OnReport(HSPResult result)
		{
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult(result);
			}
		}
	}
	#endregion
}
