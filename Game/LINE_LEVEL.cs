//라인 줄어들고 늘어나는 분류를 위한 인덱스
public enum LINE_LEVEL
{
	/// <summary>
	/// Indexes for line shrink and grow classes, running from 0 to 7.
	/// </summary>
	ZERO,
	ONE,
	TWO,
	THREE_PLAYER,
	FOUR_PLAYER,
	FIVE_PLAYER,
	SIX_PLAYER,
	SEVEN_PLAYER,
}
