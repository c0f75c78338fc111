/// <summary>
/// Declaration order is not the play order; compare by name, not by numeric range.
/// </summary>
public enum GAME_STAGE
{
	TUTORIAL_PAUSE,	//튜토리얼 켜져있는상태
	TUTORIAL_GO,	//튜토리얼 퍼즈상태
	BEFORE_INGAME,		//인게임 진입전
	MAINMENU,		// MAIN Menu
	INGAME,		//인게임 상태
	WAIT_TAP,		// 첫 지형생성이 끝나고 멈추는 상태
	INGAME_READY, 			// 카운트다운 상태
	INGAME_GO,				// 레벨이 오르는 도중(지형 조각이 늘어나는 상태)
	FREEZE,			//인게임  FREEZE 상태
	GAMEOVER,		//게임오버 상태
	END,		//게임 끝. 정산으로 넘어가는 딜레이 상태
}
