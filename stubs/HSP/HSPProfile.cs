// Stand-in for the HSP SDK's HSPProfile (not in the tree): a member's public profile, held by the
// platform under a handle number. Replies come to the profile handlers of
// HSPUnityPluginController.Sdk.cs.
using System;
using System.Collections.Generic;

using NE.Hsp;

public class HSPProfile : IDisposable
{
	private int profileNum;

	public HSPProfile(int profileNum)
	{
		this.profileNum = profileNum;
	}

	public void Dispose()
	{
		HSPUnityPluginController.hsp_global_releaseObject(profileNum);
	}

	public long GetMemberNo()
	{
		return HSPUnityPluginController.hsp_profile_getMemberNo(profileNum);
	}

	public string GetNickname()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_profile_getNickname(profileNum));
	}

	public string GetLastLoginDate()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_profile_getLastLoginDate(profileNum));
	}

	public string GetProfileImageURL(bool thumbnail)
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_profile_getProfileImageURL(profileNum, thumbnail));
	}

	public interface HSPLoadProfilesCB
	{
		void OnProfilesLoad(List<HSPProfile> profiles, HSPResult result);
	}

	public interface HSPLoadDetailedProfileCB
	{
		void OnDetailedProfileLoad(HSPDetailedProfile detailedProfile, HSPResult result);
	}

	public static void LoadProfiles(List<long> memberNos, HSPLoadProfilesCB callback)
	{
		HSPLog.Debug("Load profiles. Member count : " + memberNos.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_profile_loadProfiles(memberNos.ToArray(), key);
	}

	public void LoadDetailedProfile(HSPLoadDetailedProfileCB callback)
	{
		HSPLog.Debug("Load detailed profile");

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_profile_loadDetailedProfile(profileNum, key);
	}
}
