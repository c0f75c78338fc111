// 서버와 클라이언트 변경 작업중에는 반드시 서버와 함께 동시 작업을 할 것!!!
// NONE 쓰지 말것, 이미지에서 시작번호 가로형
public enum PluginListCommon
{
	/// <summary>
	/// Numbering is shared with the server; inserting or reordering shifts every later call id, and
	/// HSPCore_CreateInstance is 1.
	/// </summary>
	NONE = 0,	//처음에 NONE이 있으니 한칸 밀림...

	HSPCore_CreateInstance,
	HSPRanking_LoadGameRanking,
	HSPRanking_LoadMyRank,
	HSPRanking_LoadWorldRank,
	HSPRanking_LoadFriendsRank,
	HSPRanking_ReportScore_Default,
	Facebook_Get_LocalUser,
	Facebook_Get_Friends,
	GPGService_Init,
	GPGService_Authenticate,
	GPGService_AttemptSilentAuthentication,
	GPGService_SignOut
}
