// Stand-in for the HSP SDK's SocialFriendProfile (not in the tree): a friend at a global identity
// provider, held by the platform under a handle number.
using System;

using NE.Hsp;

public class SocialFriendProfile : IDisposable
{
	private int friendProfileNum;

	public SocialFriendProfile(int friendProfileNum)
	{
		this.friendProfileNum = friendProfileNum;
	}

	public void Dispose()
	{
		HSPUnityPluginController.hsp_global_releaseObject(friendProfileNum);
	}

	public string GetSocialId()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_socialFriendProfile_getSocialId(friendProfileNum));
	}

	public string GetSocialNickname()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_socialFriendProfile_getSocialNickname(friendProfileNum));
	}

	public string GetSocialPhotoUrl()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_socialFriendProfile_getSocialPhotoUrl(friendProfileNum));
	}
}
