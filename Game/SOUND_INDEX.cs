/// <summary>
/// Three values numbered in order: BGM zero, BUTTON one, EFFECT two.
/// </summary>
public enum SOUND_INDEX
{
	BGM,
    BUTTON,
	EFFECT
}
