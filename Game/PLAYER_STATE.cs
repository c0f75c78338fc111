/// <summary>
/// Values 3 to 5 are gogo variants entered from or instead of fever.
/// </summary>
public enum PLAYER_STATE
{
	WALK,
	LULU_FLY,
	FEVER,
	WILD_GOGO,		//fever상태에서 고고팡
	PASS_GOGO,		//fever상태를 거르고 고고팡
	GOGO_BOBM,		//고고봄
	COMBO_RUN,
	COIN_RUN,

}
