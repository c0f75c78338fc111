// Stand-in for the Google Play Games plugin's GPGScore: a leaderboard score (loadScoresSucceededEvent; the stand-in loads no scores).
// The game names the type only.
public class GPGScore
{
}
