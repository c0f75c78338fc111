// Stand-in for the Google Play Games plugin's GPGPlayerInfo: the signed-in player's details the
// game reads (its avatar URL).
public class GPGPlayerInfo
{
	public string avatarUrl { get; private set; }

	internal GPGPlayerInfo(string avatarUrl)
	{
		this.avatarUrl = avatarUrl;
	}
}
