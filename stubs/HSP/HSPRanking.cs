// Stand-in for the HSP SDK's HSPRanking (not in the tree): a ranking of a game, held by the
// platform under a handle number; loads rankings, reports scores and queries them. Replies come
// to the ranking handlers of HSPUnityPluginController.cs.
using System;
using System.Collections.Generic;

using NE.Hsp;

public class HSPRanking : IDisposable
{
	private int rankingNum;

	public HSPRanking(int rankingNum)
	{
		this.rankingNum = rankingNum;
	}

	public void Dispose()
	{
		HSPUnityPluginController.hsp_global_releaseObject(rankingNum);
	}

	public override string ToString()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_ranking_toString(rankingNum));
	}

	public int GetFactor()
	{
		return HSPUnityPluginController.hsp_ranking_getFactor(rankingNum);
	}

	public string GetName()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_ranking_getName(rankingNum));
	}

	public string GetUnit()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_ranking_getUnit(rankingNum));
	}

	public enum HSPRankingScope
	{
		HSP_RANKING_SCOPE_GLOBAL,
		HSP_RANKING_SCOPE_SOCIAL
	}

	public enum HSPRankingPeriod
	{
		Default,
		HSP_RANKING_PERIOD_ALLTIME
	}

	public interface HSPLoadRankingsCB
	{
		void OnRankingsLoad(List<HSPRanking> rankings, int repFactor, HSPRankingPeriod repPeriod, HSPResult result);
	}

	public interface HSPLoadRankingCB
	{
		void OnRankingLoad(HSPRanking ranking, HSPResult result);
	}

	public interface HSPReportRankingCB
	{
		void OnRankingReport(HSPResult result);
	}

	public interface HSPQueryScoresCB
	{
		void OnScoresReceive(List<HSPScore> scores, HSPResult result);
	}

	public interface HSPQueryScoresByScopeCB
	{
		void OnScoresReceive(HSPScore myScore, List<HSPScore> scores, HSPResult result);
	}

	public interface HSPQueryScoresAroundMemberNoCB
	{
		void OnScoresReceive(List<HSPScore> scores, HSPResult result);
	}

	public static void LoadRankings(int gameNo, HSPLoadRankingsCB callback)
	{
		HSPLog.Debug("Load rankings. Game no : " + gameNo);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_ranking_loadRankings(gameNo, key);
	}

	public static void LoadRanking(int gameNo, int factor, HSPLoadRankingCB callback)
	{
		HSPLog.Debug(string.Format("Load ranking. Game no : {0}, factor : {1}", gameNo, factor));

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_ranking_loadRanking(gameNo, factor, key);
	}

	public static void ReportRankingScore(double score, int factor, string extraData, HSPReportRankingCB callback)
	{
		HSPLog.Debug(string.Format("Report ranking score. Score : {0}, factor : {1}", score, factor));

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_ranking_reportRankingScore(score, factor, extraData, key);
	}

	public void QueryScoresByScope(HSPRankingScope scope, HSPRankingPeriod period, int index, int count, HSPQueryScoresByScopeCB callback)
	{
		HSPLog.Debug(string.Format("Query scores by scope. Scope : {0}, period : {1}, index : {2}, count : {3}", scope, period, index, count));

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_ranking_queryScoresByScope(rankingNum, (int)scope, (int)period, index, count, key);
	}

	public void QueryPreviousScoresByScope(HSPRankingScope scope, HSPRankingPeriod period, int index, int count, HSPQueryScoresByScopeCB callback)
	{
		HSPLog.Debug(string.Format("Query previous scores by scope. Scope : {0}, period : {1}, index : {2}, count : {3}", scope, period, index, count));

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_ranking_queryPreviousScoresByScope(rankingNum, (int)scope, (int)period, index, count, key);
	}

	public void QueryScoresByScopeInMembers(List<long> memberNos, HSPRankingPeriod period, int index, int count, HSPQueryScoresByScopeCB callback)
	{
		HSPLog.Debug(string.Format("Query scores in members. Member count : {0}, period : {1}, index : {2}, count : {3}", memberNos.Count, period, index, count));

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_ranking_queryScoresByScopeInMembers(rankingNum, memberNos.ToArray(), (int)period, index, count, key);
	}

	public void QueryScoresAroundMemberNo(long memberNo, HSPRankingPeriod period, int index, int count, HSPQueryScoresAroundMemberNoCB callback)
	{
		HSPLog.Debug(string.Format("Query scores around member. Member no : {0}, period : {1}, index : {2}, count : {3}", memberNo, period, index, count));

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_ranking_queryScoresAroundMemberNo(rankingNum, memberNo, (int)period, index, count, key);
	}

	public void QueryPreviousScoresAroundMemberNo(long memberNo, HSPRankingPeriod period, int index, int count, HSPQueryScoresAroundMemberNoCB callback)
	{
		HSPLog.Debug(string.Format("Query previous scores around member. Member no : {0}, period : {1}, index : {2}, count : {3}", memberNo, period, index, count));

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_ranking_queryPreviousScoresAroundMemberNo(rankingNum, memberNo, (int)period, index, count, key);
	}
}
