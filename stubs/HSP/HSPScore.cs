// Stand-in for the HSP SDK's HSPScore (not in the tree): one member's score in a ranking, held by
// the platform under a handle number.
using System;

using NE.Hsp;

public class HSPScore : IDisposable
{
	private int scoreNum;

	public HSPScore(int scoreNum)
	{
		this.scoreNum = scoreNum;
	}

	public void Dispose()
	{
		HSPUnityPluginController.hsp_global_releaseObject(scoreNum);
	}

	public long GetScore()
	{
		return HSPUnityPluginController.hsp_score_getScore(scoreNum);
	}

	public int GetGrade()
	{
		return HSPUnityPluginController.hsp_score_getGrade(scoreNum);
	}

	public long GetMemberNo()
	{
		return HSPUnityPluginController.hsp_score_getMemberNo(scoreNum);
	}

	public string GetExtraData()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_score_getExtraData(scoreNum));
	}
}
