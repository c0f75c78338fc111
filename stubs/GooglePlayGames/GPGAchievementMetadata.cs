// Stand-in for the Google Play Games plugin's GPGAchievementMetadata: an achievement's metadata (the stand-in has no achievements configured).
// The game names the type only.
public class GPGAchievementMetadata
{
}
