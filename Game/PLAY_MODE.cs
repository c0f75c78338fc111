/// <summary>
/// Play modes; COMPETITION is the only value.
/// </summary>
public enum PLAY_MODE
{
	COMPETITION,
}
