/// <summary>
/// Values of _GameData.run_modeSpeed: 1 beginner maps, 2 normal maps.
/// </summary>
public enum MODE_SPEED
{
	EASY = 1,
	NORMAL,
}
