/// <summary>
/// MAX is 13 and can size an array with one audio source per channel.
/// </summary>
public enum TotalAudioSource
	{
		BGM,				// 배경 음악
		TIMEOFF,			// 배경 음악(시간 다 되서 꺼짐)
		SEASON_BGM,
		INGAME,				//인게임 소리
		BUBBLE,				//공 하나 하나에서 나오는 소리
		CHAR,				//캐릭터에서 나오는 소리
		COMBO,				//콤보에서 나오는 소리
		SKILL,				//스킬에서 나오는 소리
		UI_BTN,				//버튼에서 나오는 소리
		UI_EFFECT,			//UI에서 나오는 소리
		UI_PAPER,			//등수창에서 나오는 소리
		UI_SCENEMOVE,		//씬on off시 나오는 소리
		UI_BESTSCORE,		//점수에서 나오는 소리
		
		MAX,
	}
