/*
 * Decodes completion messages for ranking, result-page, service-property and social requests and
 * passes them to the callbacks that started those requests. Each handler takes one string res and
 * reads values from it in a fixed order with HSPUnityPlugin.GetIntValue, GetLongValue and
 * GetStringValue, beginning with a callback code. HSPCallbackHandler maps that code to a
 * registered callback. When the callback has the expected type, the handler decodes the rest of
 * res into id-wrapping objects or number lists, builds an HSPResult from the result code that
 * always comes last, invokes the callback and then unregisters the code.
 */
using System.Collections.Generic;
using NE.Hsp;

public partial class HSPUnityPluginController : UnityEngine.MonoBehaviour {
	/// <summary>
	/// The payload layout is callback code, ranking count, that many ranking ids, rep factor,
	/// period, then result code. For example, a payload carrying 7, 2, 10, 11, 3, 1, 0 gives
	/// callback 7, rankings 10 and 11, rep factor 3, period 1 and result code 0.
	/// </summary>
	public void hsp_ranking_loadRankings_onRankingsLoad(string res) {
		int cbcode = -1;
		// The callback code must be read first, because every later read continues from where this
		// one leaves res. -1 stays in cbcode only if nothing is written to it.
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		// The "as" cast gives null both when no callback is registered under cbcode and when the
		// registered object is a different callback type. In either case the whole message is
		// skipped.
		HSPRanking.HSPLoadRankingsCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPRanking.HSPLoadRankingsCB;
		// If this check fails, nothing is decoded or logged and UnregisterCallback is not called,
		// so any entry under cbcode stays registered.
		if(callback != null) {
			List<HSPRanking> rankings = new List<HSPRanking>();
			int rankings_count = 0;
			int rep_factor = 0;
			int period = 0;
			int result_Code = 0;
			// The count sets how many id reads follow. A count of zero or less skips the loop and
			// passes an empty list, and the reads that follow then start at the value after the
			// count.
			HSPUnityPlugin.GetIntValue(ref res, ref rankings_count);
			for (int i = 0; i < rankings_count; ++i) {
				int id = 0;
				HSPUnityPlugin.GetIntValue(ref res, ref id);
				// Each HSPRanking holds only the integer id from the payload. The list keeps the
				// same order as the ids in res.
				HSPRanking ranking = new HSPRanking(id);
				rankings.Add(ranking);
			}
			// These three values come after the id list, so they are read from the right place
			// only if the count matched the number of ids sent.
			HSPUnityPlugin.GetIntValue(ref res, ref rep_factor);
			HSPUnityPlugin.GetIntValue(ref res, ref period);
			// The result code is read last because it is the final value in this layout.
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			// Success and failure change only the log text. The callback gets the lists and values
			// in both cases, so it has to check the result itself.
			if(result.IsSuccess()) {
				HSPLog.Debug("Load rankings success");
				HSPLog.Debug(string.Format("Ranking count : {0}, Rep factor : {1}, Rep period : {2}", rankings_count, rep_factor, period));
			} else {
				// {0:x} prints the code in lowercase hex without a prefix, so a code of 255 is
				// logged as "ff".
				HSPLog.Debug(string.Format("Failed to load ranking. Err code : {0:x}", result.GetCode()));
			}
			// The raw period int is cast straight to HSPRankingPeriod. Any int converts this way,
			// including values that match no named member.
			callback.OnRankingsLoad(rankings, rep_factor, (HSPRanking.HSPRankingPeriod)period, result);
			// Unregistering only after the callback runs means the lookup entry exists for the
			// whole callback call. Later messages carrying the same code will then find nothing
			// under it.
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// The layout is callback code, ranking id, result code. An id of -1 marks that there is no
	/// ranking.
	/// </summary>
	public void hsp_ranking_loadRanking_onRankingLoad(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPRanking.HSPLoadRankingCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPRanking.HSPLoadRankingCB;
		if(callback != null) {
			int id = 0;
			int result_Code = 0;
			// The id comes before the result code in res, so it has to be read first even though
			// it is only used after the result code is read.
			HSPUnityPlugin.GetIntValue(ref res, ref id);
			HSPRanking ranking = null;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			// The -1 sentinel leaves ranking null, so OnRankingLoad can receive null together with
			// any result. Every other id, 0 included, produces an HSPRanking.
			if(id != -1) {
				ranking = new HSPRanking(id);
			}
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Load ranking success");
			} else {
				HSPLog.Debug(string.Format("Failed to load ranking. Err code : {0:x}", result.GetCode()));
			}
			// ranking can be null here, which happens when the id was -1.
			callback.OnRankingLoad(ranking, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// The layout is callback code, score count, score ids, result code. For example, 4, 2, 100,
	/// 101, 0 delivers scores 100 and 101 with result code 0 to callback 4.
	/// </summary>
	public void hsp_ranking_queryScores_onScoresReceive(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPRanking.HSPQueryScoresCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPRanking.HSPQueryScoresCB;
		if(callback != null) {
			List<HSPScore> scores = new List<HSPScore> ();
			int scores_count = 0;
			int result_Code = 0;
			// When the count is zero, the next value read is the result code.
			HSPUnityPlugin.GetIntValue(ref res, ref scores_count);
			for(int i=0; i<scores_count; ++i) {
				int id = 0;
				HSPUnityPlugin.GetIntValue(ref res, ref id);
				// HSPScore wraps only the id taken from the payload.
				HSPScore score = new HSPScore(id);
				scores.Add(score);
			}
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Query scores success");
				HSPLog.Debug(string.Format("Score count : {0}", scores_count));
			} else {
				HSPLog.Debug(string.Format("Failed to query scores. Err code : {0:x}", result.GetCode()));
			}
			// The score list keeps the payload order and is passed on whether or not the result is
			// a success.
			callback.OnScoresReceive(scores, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// This payload has no data fields, only the callback code followed by the result code.
	/// </summary>
	public void hsp_ranking_reportRankingScore_onRankingReport(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPRanking.HSPReportRankingCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPRanking.HSPReportRankingCB;
		if(callback != null) {
			int result_Code = 0;
			// The result code comes straight after the callback code here.
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Report ranking score success");
			} else {
				// Only the log depends on success. OnRankingReport is always called after this
				// branch.
				HSPLog.Debug(string.Format("Failed to report ranking score. Err code : {0:x}", result.GetCode()));
			}
			callback.OnRankingReport(result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// The layout is callback code, the user's own score id, score count, score ids, result code.
	/// The user score id comes before the list, so the read order here differs from the scope-less
	/// score queries.
	/// </summary>
	public void hsp_ranking_queryScoresByScope_onScoresReceive(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPRanking.HSPQueryScoresByScopeCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPRanking.HSPQueryScoresByScopeCB;
		if(callback != null) {
			int userScoreId = -1;
			HSPScore userScore = null;
			List<HSPScore> scores = new List<HSPScore> ();
			int scores_count = 0;
			int result_Code = 0;
			// userScoreId starts at -1, but the value read here replaces it. The -1 check below
			// therefore tests the value the payload sent.
			HSPUnityPlugin.GetIntValue(ref res, ref userScoreId);
			HSPUnityPlugin.GetIntValue(ref res, ref scores_count);
			for(int i=0; i<scores_count; ++i) {
				int id = 0;
				HSPUnityPlugin.GetIntValue(ref res, ref id);
				HSPScore score = new HSPScore(id);
				scores.Add(score);
			}
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			// This check runs after all reads are done. A sent -1 means the user has no score, and
			// userScore stays null.
			if(-1 != userScoreId) {
				userScore = new HSPScore(userScoreId);
			}
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Query scores success");
				HSPLog.Debug(string.Format("Scores count : {0}", scores_count));
			} else {
				HSPLog.Debug(string.Format("Failed to query scores. Err code : {0:x}", result.GetCode()));
			}
			// OnScoresReceive gets the nullable user score as well as the list. For example, 5,
			// -1, 1, 42, 0 gives callback 5, a null user score and one score with id 42.
			callback.OnScoresReceive(userScore, scores, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Uses the same layout and callback type as the scope query above. The two differ only in
	/// their log text.
	/// </summary>
	public void hsp_ranking_queryPreviousScoresByScope_onScoresReceive(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		// This lookup uses HSPQueryScoresByScopeCB, so one callback type serves both the current
		// and previous scope queries.
		HSPRanking.HSPQueryScoresByScopeCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPRanking.HSPQueryScoresByScopeCB;
		if(callback != null) {
			int userScoreId = -1;
			HSPScore userScore = null;
			List<HSPScore> scores = new List<HSPScore> ();
			int scores_count = 0;
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref userScoreId);
			HSPUnityPlugin.GetIntValue(ref res, ref scores_count);
			for(int i=0; i<scores_count; ++i) {
				int id = 0;
				HSPUnityPlugin.GetIntValue(ref res, ref id);
				HSPScore score = new HSPScore(id);
				scores.Add(score);
			}
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			// A -1 sent from the payload keeps userScore null, the same as in the current-period
			// handler.
			if(-1 != userScoreId) {
				userScore = new HSPScore(userScoreId);
			}
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Query prev scores success");
				HSPLog.Debug(string.Format("Prev scores count : {0}", scores_count));
			} else {
				HSPLog.Debug(string.Format("Failed to query prev scores. Err code : {0:x}", result.GetCode()));
			}
			callback.OnScoresReceive(userScore, scores, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// The layout is callback code, score count, score ids, result code. There is no user-score
	/// slot, unlike the by-scope handlers.
	/// </summary>
	public void hsp_ranking_queryScoresAroundMemberNo_onScoresReceive(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPRanking.HSPQueryScoresAroundMemberNoCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPRanking.HSPQueryScoresAroundMemberNoCB;
		if(callback != null) {
			List<HSPScore> scores = new List<HSPScore> ();
			int scores_count = 0;
			int result_Code = 0;
			// The count is the first value after the callback code because this layout has no
			// user-score id.
			HSPUnityPlugin.GetIntValue(ref res, ref scores_count);
			for(int i=0; i<scores_count; ++i) {
				int id = 0;
				HSPUnityPlugin.GetIntValue(ref res, ref id);
				HSPScore score = new HSPScore(id);
				scores.Add(score);
			}
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Query scores around member success");
				HSPLog.Debug(string.Format("Scores count : {0}", scores_count));
			} else {
				HSPLog.Debug(string.Format("Failed to query scores around member. Err code : {0:x}", result.GetCode()));
			}
			// Only the list and result are passed, which matches the
			// HSPQueryScoresAroundMemberNoCB signature used in the lookup.
			callback.OnScoresReceive(scores, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Decodes exactly the same layout as the around-member handler above. Only the log messages
	/// differ.
	/// </summary>
	public void hsp_ranking_queryPreviousScoresAroundMemberNo_onScoresReceive(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		// It shares HSPQueryScoresAroundMemberNoCB with the current-period handler.
		HSPRanking.HSPQueryScoresAroundMemberNoCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPRanking.HSPQueryScoresAroundMemberNoCB;
		if(callback != null) {
			List<HSPScore> scores = new List<HSPScore> ();
			int scores_count = 0;
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref scores_count);
			for(int i=0; i<scores_count; ++i) {
				int id = 0;
				HSPUnityPlugin.GetIntValue(ref res, ref id);
				HSPScore score = new HSPScore(id);
				scores.Add(score);
			}
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Query prev scores around member success");
				HSPLog.Debug(string.Format("Prev scores count : {0}", scores_count));
			} else {
				HSPLog.Debug(string.Format("Failed to query prev scores around member. Err code : {0:x}", result.GetCode()));
			}
			callback.OnScoresReceive(scores, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Uses the same user-score-first layout and -1 sentinel as the by-scope handlers, and the same
	/// HSPQueryScoresByScopeCB callback type.
	/// </summary>
	public void hsp_ranking_queryScoresByScopeInMembers_onScoresReceive(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPRanking.HSPQueryScoresByScopeCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPRanking.HSPQueryScoresByScopeCB;
		if(callback != null) {
			int userScoreId = -1;
			HSPScore userScore = null;
			List<HSPScore> scores = new List<HSPScore> ();
			int scores_count = 0;
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref userScoreId);
			HSPUnityPlugin.GetIntValue(ref res, ref scores_count);
			for(int i=0; i<scores_count; ++i) {
				int id = 0;
				HSPUnityPlugin.GetIntValue(ref res, ref id);
				HSPScore score = new HSPScore(id);
				scores.Add(score);
			}
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			// userScoreId is checked only after the result code has been read, so every value in
			// res is consumed no matter which way this goes.
			if(-1 != userScoreId) {
				userScore = new HSPScore(userScoreId);
			}
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Query scores success");
				HSPLog.Debug(string.Format("Scores count : {0}", scores_count));
			} else {
				HSPLog.Debug(string.Format("Failed to query scores. Err code : {0:x}", result.GetCode()));
			}
			callback.OnScoresReceive(userScore, scores, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Decodes the same layout as the handler above. Only the logged text differs.
	/// </summary>
	public void hsp_ranking_queryPreviousScoresByScopeInMembers_onScoresReceive(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPRanking.HSPQueryScoresByScopeCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPRanking.HSPQueryScoresByScopeCB;
		if(callback != null) {
			int userScoreId = -1;
			HSPScore userScore = null;
			List<HSPScore> scores = new List<HSPScore> ();
			int scores_count = 0;
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref userScoreId);
			HSPUnityPlugin.GetIntValue(ref res, ref scores_count);
			for(int i=0; i<scores_count; ++i) {
				int id = 0;
				HSPUnityPlugin.GetIntValue(ref res, ref id);
				HSPScore score = new HSPScore(id);
				scores.Add(score);
			}
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			// -1 from the payload means there is no user score, so null is passed.
			if(-1 != userScoreId) {
				userScore = new HSPScore(userScoreId);
			}
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Query prev scores success");
				HSPLog.Debug(string.Format("Prev scores count : {0}", scores_count));
			} else {
				HSPLog.Debug(string.Format("Failed to query prev scores. Err code : {0:x}", result.GetCode()));
			}
			callback.OnScoresReceive(userScore, scores, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// The layout is callback code, URL string, result code. The string is read with
	/// GetStringValue, while every other value here is read as an int.
	/// </summary>
	public void hsp_result_requestResultPageURL_onResultPageURLReceive(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPResult.HSPRequestResultPageURLCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPResult.HSPRequestResultPageURLCB;
		if(callback != null) {
			string url = null;
			int result_Code = 0;
			// url starts as null and is replaced by whatever string the payload gives. The URL is
			// read before the result code because that is the order of the payload.
			HSPUnityPlugin.GetStringValue(ref res, ref url);
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Request result page URL success");
			} else {
				HSPLog.Debug(string.Format("Failed to Request result page URL. Err code : {0:x}", result.GetCode()));
			}
			// The URL is passed even when the result is a failure, so the callback should check
			// the result before using it.
			callback.OnResultPageURLReceive(url, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// The payload has only the callback code and the result code. Any loaded properties are not
	/// carried in res.
	/// </summary>
	public void hsp_serviceProperties_loadServiceProperties_onServicePropertiesLoad(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPServiceProperties.HSPLoadServicePropertiesCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPServiceProperties.HSPLoadServicePropertiesCB;
		if(callback != null) {
			int result_Code = 0;
			// This is the only value after the callback code.
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Load service properties success");
			} else {
				HSPLog.Debug(string.Format("Failed to load service properties. Err code : {0:x}", result.GetCode()));
			}
			callback.OnServicePropertiesLoad(result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// The layout is callback code, member count, that many 64-bit member numbers, result code.
	/// Unlike the ranking handlers, the social handlers do not log.
	/// </summary>
	public void hsp_social_followMembers_onMembersFollow(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPSocial.HSPFollowMembersCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPSocial.HSPFollowMembersCB;
		if (callback != null) {
			List<long> followeeMemberNos = new List<long>();
			int memberCount = 0;
			// The count is an int, but each member number after it is read with GetLongValue into
			// a long.
			HSPUnityPlugin.GetIntValue(ref res, ref memberCount);
			for (int i = 0; i < memberCount; ++i)
			{
				long memberNo = 0;
				// Each read takes one member number. The loop runs memberCount times, so the
				// result code is read from the right place only if the count is accurate.
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				followeeMemberNos.Add(memberNo);
			}

			int result_code = 0;
			// The result code is read after the member numbers because it comes last in the
			// payload.
			HSPUnityPlugin.GetIntValue(ref res, ref result_code);
			HSPResult result = new HSPResult(result_code);

			// The list of member numbers is passed along with the result whether or not the result
			// is a success.
			callback.OnMembersFollow(followeeMemberNos, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Uses the same count-then-longs-then-result layout as the follow handler.
	/// </summary>
	public void hsp_social_blockMembers_onMembersBlock(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPSocial.HSPBlockMembersCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPSocial.HSPBlockMembersCB;
		if (callback != null) {
			List<long> BlockeeMemberNos = new List<long>();
			int memberCount = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref memberCount);
			for (int i = 0; i < memberCount; ++i)
			{
				long memberNo = 0;
				// Member numbers are read as long values, one for each count.
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				BlockeeMemberNos.Add(memberNo);
			}

			int result_code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_code);
			HSPResult result = new HSPResult(result_code);

			callback.OnMembersBlock(BlockeeMemberNos, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// The payload carries no member list, only the callback code followed by the result code.
	/// </summary>
	public void hsp_social_unfollowMembers_onMembersUnfollow(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPSocial.HSPUnfollowMembersCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPSocial.HSPUnfollowMembersCB;
		if (callback != null) {
			int result_code = 0;
			// The result code comes straight after the callback code.
			HSPUnityPlugin.GetIntValue(ref res, ref result_code);
			HSPResult result = new HSPResult(result_code);

			callback.OnMembersUnfollow(result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Uses the same two-value layout as the unfollow handler.
	/// </summary>
	public void hsp_social_unblockMembers_onMembersUnblock(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPSocial.HSPUnblockMembersCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPSocial.HSPUnblockMembersCB;
		if (callback != null) {
			int result_code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_code);
			HSPResult result = new HSPResult(result_code);

			callback.OnMembersUnblock(result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// The layout is callback code, one int count, result code. The count is passed through as is
	/// and is not used to read any list.
	/// </summary>
	public void hsp_social_queryFollowingMemberCount_onMemberCountReceive(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPSocial.HSPQueryFollowingMemberCountCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPSocial.HSPQueryFollowingMemberCountCB;
		if (callback != null) {
			int memberCount = 0;
			// memberCount is handed to the callback and drives no loop, so a count of zero or less
			// is passed through unchanged.
			HSPUnityPlugin.GetIntValue(ref res, ref memberCount);

			int result_code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_code);
			HSPResult result = new HSPResult(result_code);

			callback.OnMemberCountReceive(memberCount, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Uses the same layout as the following-count handler and passes the count straight to the
	/// callback.
	/// </summary>
	public void hsp_social_queryBlockingMemberCount_onMemberCountReceive(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPSocial.HSPQueryBlockingMemberCountCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPSocial.HSPQueryBlockingMemberCountCB;
		if (callback != null) {
			int memberCount = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref memberCount);

			int result_code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_code);
			HSPResult result = new HSPResult(result_code);

			callback.OnMemberCountReceive(memberCount, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// The layout is the same count-prefixed long list as in the follow handler, and the list goes
	/// to OnMembersReceive.
	/// </summary>
	public void hsp_social_queryFollowingMembers_onMembersReceive(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPSocial.HSPQueryFollowingMembersCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPSocial.HSPQueryFollowingMembersCB;
		if (callback != null) {
			List<long> followeeMemberNos = new List<long>();
			int memberCount = 0;
			// Setting the count to zero gives an empty list, and the next value read is the result
			// code.
			HSPUnityPlugin.GetIntValue(ref res, ref memberCount);
			for (int i = 0; i < memberCount; ++i)
			{
				long memberNo = 0;
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				followeeMemberNos.Add(memberNo);
			}

			int result_code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_code);
			HSPResult result = new HSPResult(result_code);

			callback.OnMembersReceive(followeeMemberNos, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Uses the same count-prefixed long list layout as the other member-list handlers.
	/// </summary>
	public void hsp_social_queryBlockingMembers_onMembersReceive(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPSocial.HSPQueryBlockingMembersCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPSocial.HSPQueryBlockingMembersCB;
		if (callback != null) {
			List<long> BlockeeMemberNos = new List<long>();
			int memberCount = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref memberCount);
			for (int i = 0; i < memberCount; ++i)
			{
				long memberNo = 0;
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				BlockeeMemberNos.Add(memberNo);
			}

			int result_code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_code);
			HSPResult result = new HSPResult(result_code);

			callback.OnMembersReceive(BlockeeMemberNos, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Uses the same count-prefixed long list layout. The numbers are passed on in payload order.
	/// </summary>
	public void hsp_social_queryFollowers_onMembersReceive(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPSocial.HSPQueryFollowersCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPSocial.HSPQueryFollowersCB;
		if (callback != null) {
			List<long> followerMemberNos = new List<long>();
			int memberCount = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref memberCount);
			for (int i = 0; i < memberCount; ++i)
			{
				long memberNo = 0;
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				followerMemberNos.Add(memberNo);
			}

			int result_code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_code);
			HSPResult result = new HSPResult(result_code);

			callback.OnMembersReceive(followerMemberNos, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	// 추천 회원 불러오기
	public void hsp_social_queryMembersRecommended_onMembersReceive(string res) {
		// Decodes the shared layout of callback code, count, long member numbers, result code.
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPSocial.HSPQueryMembersRecommendedCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPSocial.HSPQueryMembersRecommendedCB;
		if (callback != null) {
			List<long> memberNos = new List<long>();
			int memberCount = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref memberCount);
			for (int i = 0; i < memberCount; ++i)
			{
				long memberNo = 0;
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				memberNos.Add(memberNo);
			}

			int result_code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_code);
			HSPResult result = new HSPResult(result_code);

			callback.OnMembersReceive(memberNos, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Uses the same member-list layout as the recommendation handler, with its own callback type.
	/// </summary>
	public void hsp_social_queryMembersWithNickname_onMembersReceive(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPSocial.HSPQueryMembersWithNicknameCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPSocial.HSPQueryMembersWithNicknameCB;
		if (callback != null) {
			List<long> memberNos = new List<long>();
			int memberCount = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref memberCount);
			for (int i = 0; i < memberCount; ++i)
			{
				long memberNo = 0;
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				memberNos.Add(memberNo);
			}

			int result_code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_code);
			HSPResult result = new HSPResult(result_code);

			callback.OnMembersReceive(memberNos, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}


	// 이 게임을 플레이한 친구 불러오기
	public void hsp_social_queryMembersPlayedGame_onMembersReceive(string res) {
		// Uses the same count-prefixed long list layout as the other member queries.
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPSocial.HSPQueryMembersPlayedGameCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPSocial.HSPQueryMembersPlayedGameCB;
		if (callback != null) {
			List<long> memberNos = new List<long>();
			int memberCount = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref memberCount);
			for (int i = 0; i < memberCount; ++i)
			{
				long memberNo = 0;
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				memberNos.Add(memberNo);
			}

			int result_code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_code);
			HSPResult result = new HSPResult(result_code);

			callback.OnMembersReceive(memberNos, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	// 이 게임을 플레이한 팔로잉 중인 친구 불러오기
	public void hsp_social_queryFollowingMembersPlayedGame_onMembersReceive(string res) {
		// Uses the same count-prefixed long list layout, with its own callback type.
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPSocial.HSPQueryFollowingMembersPlayedGameCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPSocial.HSPQueryFollowingMembersPlayedGameCB;
		if (callback != null) {
			List<long> memberNos = new List<long>();
			int memberCount = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref memberCount);
			for (int i = 0; i < memberCount; ++i)
			{
				long memberNo = 0;
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				memberNos.Add(memberNo);
			}

			int result_code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_code);
			HSPResult result = new HSPResult(result_code);

			callback.OnMembersReceive(memberNos, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	// 팔로잉 중인 친구의 고유번호
	public void hsp_social_queryFollowingMemberIDs_onMemberIDsReceive(string res) {
		// The payload holds two lists, each with its own count: first the member numbers as longs,
		// then the member IDs as strings, and then the result code. The two counts are read
		// separately, so the lists can end up with different lengths.
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPSocial.HSPQueryFollowingMemberIDsCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPSocial.HSPQueryFollowingMemberIDsCB;
		if (callback != null) {
			List<long> memberNos = new List<long>();
			int memberNoCount = 0;
			// The first count covers only the long member numbers that follow it.
			HSPUnityPlugin.GetIntValue(ref res, ref memberNoCount);
			for (int i = 0; i < memberNoCount; ++i)
			{
				long memberNo = 0;
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				memberNos.Add(memberNo);
			}

			List<string> memberIDs = new List<string>();
			int memberIDCount = 0;
			// The second count is read only after all member numbers have been read, and it covers
			// the string IDs that come after it.
			HSPUnityPlugin.GetIntValue(ref res, ref memberIDCount);
			for (int i = 0; i < memberIDCount; ++i)
			{
				string memberID = null;
				// memberID starts as null for each item, and the value read from the payload
				// replaces it.
				HSPUnityPlugin.GetStringValue(ref res, ref memberID);
				memberIDs.Add(memberID);
			}

			int result_code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_code);
			HSPResult result = new HSPResult(result_code);

			// Both lists keep payload order. Nothing pairs index i of one list with index i of the
			// other, and nothing checks that the lengths match.
			callback.OnMemberIDsReceive(memberNos, memberIDs, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// The payload is just the callback code followed by the result code.
	/// </summary>
	public void hsp_social_sendRecommendingSMS_onSMSSend(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPSocial.HSPSendRecommendingSMSCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPSocial.HSPSendRecommendingSMSCB;
		if(callback != null) {
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);

			callback.OnSMSSend(result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Uses the same two-value layout as the SMS handler.
	/// </summary>
	public void hsp_social_sendRecommendingEmail_onEmailSend(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPSocial.HSPSendRecommendingEmailCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPSocial.HSPSendRecommendingEmailCB;
		if(callback != null) {
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);

			callback.OnEmailSend(result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// The layout is callback code, pair count, then for each pair a string key followed by a long
	/// member number, then the result code. For example, 9, 1, "k", 77, 0 gives callback 9 a
	/// one-entry map from "k" to 77.
	/// </summary>
	public void hsp_social_queryHSPMemberNos_onHSPMemberNosReceive(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPSocial.HSPQueryHSPMemberNosCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPSocial.HSPQueryHSPMemberNosCB;
		if(callback != null) {
			int dictionaryCount = 0;
			// This count sets how many string-and-long pairs follow, and each pair takes two
			// reads.
			HSPUnityPlugin.GetIntValue(ref res, ref dictionaryCount);
			Dictionary<string, long> memberNos = new Dictionary<string, long>();
			for (int i = 0; i < dictionaryCount; ++i) {
				string colPID = string.Empty;
				long memberNo = 0;
				// The key has to be read before the number, because in each pair the string comes
				// first in res.
				HSPUnityPlugin.GetStringValue(ref res, ref colPID);
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				// Dictionary.Add throws ArgumentException on a duplicate key. If that happens, the
				// exception leaves this method, and neither the callback nor UnregisterCallback is
				// reached.
				memberNos.Add(colPID, memberNo);
			}
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);

			// The callback method starts with a lowercase "on" here, unlike the other callbacks.
			// The map is passed along with the result.
			callback.onHSPMemberNosReceive(memberNos, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}
}
