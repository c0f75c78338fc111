using System;
using System.Collections.Generic; //List<int> 매개변수나 반환값을 사용하기 위해

using NE.Hsp;

/// <summary>
/// 상세한 프로필 정보를 제공합니다.
/// </summary>
public class HSPDetailedProfile : IDisposable
{
	/// <summary>
	/// Hsp에서 정의하는 성별의 종류
	/// </summary>
	public enum HSPGender
	{
		/// <summary>
		/// Numbered from 0 in declaration order and compared with the plain int the native side
		/// returns, so the order must not change. The same holds for the other enums in this class.
		/// </summary>
		HSP_GENDER_UNKNOWN = 0,
		HSP_GENDER_MALE,
		HSP_GENDER_FEMALE
	}

	/// <summary>
	/// Hsp에서 정의하는 Relation의 종류
	/// </summary>
	public enum HSPRelationType
	{
		HSP_RELATIONTYPE_NONE = 0,
		HSP_RELATIONTYPE_FOLLOW,
		HSP_RELATIONTYPE_BLOCK
	}

	/// <summary>
	/// Hsp에서 정의하는 Punishment의 종류
	/// </summary>
	public enum HSPPunishmentType
	{
		HSP_PUNISHTYPE_TODAYWORDS = 0,
		HSP_PUNISHTYPE_PROFILEIMAGE
	}

	/// <summary>
	/// Hsp에서 정의하는 IDP code의 종류
	/// </summary>
	public enum HSPIDPCode
	{
		HSP_IDP_ME2DAY = 0,
		HSP_IDP_TWITTER,
		HSP_IDP_FACEBOOK
	}


	/// <summary>
	/// Handle to an object owned by the native plugin. This class keeps no profile data itself, and
	/// every getter reads through this number.
	/// </summary>
	int detailedProfileNum;

	public HSPDetailedProfile(int detailedProfileNum)
	{
	    this.detailedProfileNum = detailedProfileNum;
	}

	/// <summary>
	/// 객체 소멸자
	/// </summary>
	public void Dispose ()
	{
		// Releases the native object behind the handle. Every other member reads through the same
		// handle, so they belong before this call.
		HSPUnityPluginController.hsp_global_releaseObject(detailedProfileNum);
	}

	/// <summary>
	/// 모든 internal 데이터를 Json 형태로 반환
	/// </summary>
	/// <returns>internal 데이터(Json)</returns>
	public override string ToString ()
	{
		return Util.GetSystemString (HSPUnityPluginController.hsp_detailedProfile_toString (detailedProfileNum));
	}

	/// <summary>
	/// Game admin 여부 반환
	/// </summary>
	/// <returns>System admin 여부</returns>
	public bool IsAdmin()
	{
		return HSPUnityPluginController.hsp_detailedProfile_isAdmin (detailedProfileNum);
	}

	/// <summary>
	/// 나의 관계 타입을 반환
	/// </summary>
	/// <returns>나의 관계 타입</returns>
	public HSPRelationType GetRelationTypeFromMe()
	{
		return (HSPRelationType) HSPUnityPluginController.hsp_detailedProfile_getRelationTypeFromMe (detailedProfileNum);
	}

	/// <summary>
	/// 상대의 관계 타입을 반환
	/// </summary>
	/// <returns>상대의 관계 타입</returns>
	public HSPRelationType GetRelationTypeToMe()
	{
		return (HSPRelationType) HSPUnityPluginController.hsp_detailedProfile_getRelationTypeToMe (detailedProfileNum);
	}

	/// <summary>
	/// Nickname 사용 여부 반환
	/// 추후의 확장성을 위해
	///		현 단계에서는 bool값을 반환(변경됨, 변경되지 않음)
	///		차후 변경된 이름을 가질 수 있도록 함.
	///		차후에는 string을 반환할 수 있기 때문에
	///		string을 반환하게될 경우 특정단어/문장으로 change에 대한 결과를 설정해야함.
	/// </summary>
	/// <returns>nickname 변경 여부</returns>
	public bool IsNicknameChanged ()
	{
		return HSPUnityPluginController.hsp_detailedProfile_isNicknameChanged (detailedProfileNum);
	}

	/// <summary>
	/// 나이를 반환
	/// </summary>
	/// <returns>회원의 나이</returns>
	public int GetAge ()
	{
		return HSPUnityPluginController.hsp_detailedProfile_getAge(detailedProfileNum);
	}

	/// <summary>
	/// 성별을 반환
	/// </summary>
	/// <returns>회원의 성별</returns>
	public HSPGender GetGender ()
	{
		return (HSPGender) HSPUnityPluginController.hsp_detailedProfile_getGender(detailedProfileNum);
	}

	/// <summary>
	/// 오늘의 한마디를 반환
	/// </summary>
	/// <returns>오늘의 한마디</returns>
	public String GetTodayWords ()
	{
		return Util.GetSystemString (HSPUnityPluginController.hsp_detailedProfile_getTodayWords (detailedProfileNum));
	}

	/// <summary>
	/// Age 보여지는 것을 허용하는지 여부 반환
	/// </summary>
	/// <returns>나이 보여지는 것을 허용하는지여부</returns>
	public bool IsAgeExposed ()
	{
		return HSPUnityPluginController.hsp_detailedProfile_isAgeExposed (detailedProfileNum);
	}

	/// <summary>
	/// Gender 보여지는 것을 허용하는지 여부 반환
	/// </summary>
	/// <returns>성별 보여지는 것을 허용하는지여부</returns>
	public bool IsGenderExposed ()
	{
		return HSPUnityPluginController.hsp_detailedProfile_isGenderExposed (detailedProfileNum);
	}

	/// <summary>
	/// 페널티 횟수 반환
	/// </summary>
	/// <returns>페널티 횟수</returns>
	public int GetPunishmentCount (HSPPunishmentType type)
	{
		// The enum is sent as its int value, so HSPPunishmentType's order fixes the number the
		// native side sees.
		return HSPUnityPluginController.hsp_detailedProfile_getPunishmentCount(detailedProfileNum, (int)type);
	}

	/// <summary>
	/// 페널티 언제 풀리는지 시점(endTime) 반환
	/// </summary>
	/// <returns>페널티 풀리는 시점</returns>
	public DateTime GetPunishmentEndDate (HSPPunishmentType type)
	{
		string strDateTime = Util.GetSystemString(HSPUnityPluginController.hsp_detailedProfile_getPunishmentEndDate(detailedProfileNum, (int)type));
		// Expects exactly fourteen digits: four for the year, then two each for month, day, hour
		// on a 24-hour clock, minute and second. ParseExact throws FormatException for any other
		// shape, including an empty string, and ArgumentNullException for null. The null provider
		// selects the current culture, and the result carries DateTimeKind.Unspecified.
		return DateTime.ParseExact(strDateTime, "yyyyMMddHHmmss", null);
	}

	/// <summary>
	/// 외부 idp id 노출 여부 반환
	/// </summary>
	/// <returns>외부 idp id 노출 여부  반환</returns>
	public bool IsIdpIDExposed (HSPIDPCode code)
	{
		return HSPUnityPluginController.hsp_detailedProfile_isIdpIDExposed (detailedProfileNum, (int)code);
	}

	/// <summary>
	/// 외부 idp id 반환
	/// </summary>
	/// <returns>외부 idp id 반환</returns>
	public String GetIdpID(HSPIDPCode code)
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_detailedProfile_getIdpID(detailedProfileNum, (int)code));
	}
	
	/// <summary>
	/// 게임의 번호(gn) 리스트 반환
	/// </summary>
	/// <returns>게임의 번호(gn) 리스트</returns>
	public List<int> GetPlayedGameNoList()
	{
		List<int> gameNoList = new List<int>();
		string data = Util.GetSystemString(HSPUnityPluginController.hsp_detailedProfile_getPlayedGameNoList(detailedProfileNum));

		int listSize = 0;
		// The string starts with the element count, followed by that many game numbers.
		// GetIntValue takes data by ref and is called once per value, so each call moves on to the
		// next number. For a count of 2 followed by 5 and 9, the list is [5, 9]; a count of 0
		// gives an empty list.
		HSPUnityPlugin.GetIntValue(ref data, ref listSize);

		for(int i = 0; i < listSize; i++)
		{
			int gameNo = 0;
			HSPUnityPlugin.GetIntValue(ref data, ref gameNo);
			gameNoList.Add(gameNo);
		}

		return gameNoList;
	}

	/// <summary>
	/// 게임서버에 저장된 게임별 UserData 정보 반환
	/// </summary>
	/// <returns>게임별 UserData 정보</returns>
	public String GetGameUserData ()
	{
		return Util.GetSystemString (HSPUnityPluginController.hsp_detailedProfile_getGameUserData (detailedProfileNum));
	}
}
