/// <summary>
/// Friend list scopes for selection.
/// </summary>
enum SelectFriendsType
	{
		FRIENDS,		 // 전체
		APP_FRIENDS,	// 앱친구
		WORLD_FRIENDS	// 전세계
	}
