using System;

using NE.Hsp;

/// <summary>
/// 페이스북 친구정보를 관리합니다.
/// </summary>
public class HSPFacebookProfile : IDisposable
{
	/// <summary>
	/// Handle to a native object. The getters read through it and Dispose releases it, so the
	/// getters belong before Dispose.
	/// </summary>
	int facebookProfileNum; //HSPFacebookProfile 객체 NUM

	public HSPFacebookProfile(int facebookProfileNum)
	{
	    this.facebookProfileNum = facebookProfileNum;
	}

	/// <summary>
	/// 객체 소멸자
	/// </summary>
	public void Dispose ()
	{
		HSPUnityPluginController.hsp_global_releaseObject(facebookProfileNum);
	}
	
	/// <summary>
	/// 객체의 String 표현을 반환한다.
	/// </summary>
	/// <returns>String으로 된 객체</returns>
	public override string ToString ()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_facebookProfile_toString(facebookProfileNum));
	}

	/// <summary>
	/// 페이스북 ID 반환
	/// </summary>
	/// <returns>페이스북 ID</returns>
	public string GetFacebookId()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_facebookProfile_getFacebookId(facebookProfileNum));
	}

	/// <summary>
	/// 멤버 NO 반환
	/// </summary>
	/// <returns>멤버 NO</returns>
	public long GetMemberNo()
	{
		// A long, like HSPCore.GetMemberNo, so the two can be compared directly.
		return HSPUnityPluginController.hsp_facebookProfile_getMemberNo(facebookProfileNum);
	}

	/// <summary>
	/// 내 친구 여부 반환
	/// </summary>
	/// <returns>내 친구 여부</returns>
	public bool IsMyFriend()
	{
		return HSPUnityPluginController.hsp_facebookProfile_isMyFriend(facebookProfileNum);
	}
}
