/// <summary>
/// MAX equals the item count and can bound random item picks or size arrays.
/// </summary>
public enum ITEM_STATE
{
	TOGETHER,	// 화ㄴㅇ하나Together
	FEVER_PLUS,   // 피버 플러스
	SHIELD,   // 순간 무적(고드맘)   
	SKILL_PLUS,	// 스킬 파워 플러스
	GOGO_BOMB,	// GOGO폭탄
	WILD_GOGO,	// go팡
	CHECK_TIMEUP, // 피버타임 지속시간 늘려주는 큰 종
	PAINT_BUBBLE, //랜덤버블로 색칠하기
	MORE_PLAY,	// 시간 + 3초
	PASS_GOGO,	//뛰어넘기 fever 1회
	MAX	//Max
}
