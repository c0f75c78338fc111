// Stand-in for the Google Play Games plugin's GPGLeaderboardMetadata: a leaderboard's metadata (the stand-in has no leaderboards configured).
// The game names the type only.
public class GPGLeaderboardMetadata
{
}
