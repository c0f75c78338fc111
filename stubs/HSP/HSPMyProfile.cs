// Stand-in for the HSP SDK's HSPMyProfile (not in the tree): the logged-in member's own profile,
// held by the platform under a handle number; loads it and reports changes to it.
using NE.Hsp;

public class HSPMyProfile
{
	private int myProfileNum;

	public HSPMyProfile(int myProfileNum)
	{
		this.myProfileNum = myProfileNum;
	}

	public long GetMemberNo()
	{
		return HSPUnityPluginController.hsp_myProfile_getMemberNo(myProfileNum);
	}

	public string GetNickname()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_myProfile_getNickname(myProfileNum));
	}

	public string GetProfileImageURL(bool thumbnail)
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_myProfile_getProfileImageURL(myProfileNum, thumbnail));
	}

	public interface HSPLoadMyProfileCB
	{
		void OnMyProfileLoad(HSPMyProfile myProfile, HSPResult result);
	}

	public interface HSPReportNicknameCB
	{
		void OnReport(HSPResult result);
	}

	public interface HSPReportGenderCB
	{
		void OnReport(HSPResult result);
	}

	public interface HSPReportTodayWordsCB
	{
		void OnReport(HSPResult result);
	}

	public interface HSPUploadProfileImageCB
	{
		void OnUpload(HSPResult result);
	}

	public static void LoadMyProfile(HSPLoadMyProfileCB callback)
	{
		HSPLog.Debug("Load my profile");

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_myProfile_loadMyProfile(key);
	}

	public void ReportNickname(string nickname, HSPReportNicknameCB callback)
	{
		HSPLog.Debug("Report nickname : " + nickname);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_myProfile_reportNickname(myProfileNum, nickname, key);
	}

	public void ReportGender(HSPDetailedProfile.HSPGender gender, HSPReportGenderCB callback)
	{
		HSPLog.Debug("Report gender : " + gender);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_myProfile_reportGender(myProfileNum, (int)gender, key);
	}

	public void ReportTodayWords(string todayWords, HSPReportTodayWordsCB callback)
	{
		HSPLog.Debug("Report today words : " + todayWords);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_myProfile_reportTodayWords(myProfileNum, todayWords, key);
	}

	public void UploadProfileImage(HSPUploadProfileImageCB callback)
	{
		HSPLog.Debug("Upload profile image");

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_myProfile_uploadProfileImage(myProfileNum, key);
	}
}
