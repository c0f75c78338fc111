// Stand-in for the HSP native platform plugin (the device SDK and its servers, not rebuilt), second
// part: the members' side of the platform -- profiles and detailed profiles, Facebook, rankings and
// reported scores, amigo relations (mates, proposals, blocks, follows), social queries and member
// data storage. State and helpers are in HSPUnityPluginController.Platform.cs.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class HSPUnityPluginController
{
	#region Detailed profile
	/// <summary>A profile handed out by number: the member it shows.</summary>
	class ProfileRef { public Member member; }

	static Member ProfileMember(int num)
	{
		ProfileRef p = Obj<ProfileRef>(num);
		return p != null && p.member != null ? p.member : new Member { nickname = string.Empty };
	}

	public static IntPtr hsp_detailedProfile_toString(int detailedProfileNum)
	{
		Member m = ProfileMember(detailedProfileNum);
		return Str(string.Format("HSPDetailedProfile [memberNo={0}, age={1}, gender={2}, todayWords={3}]", m.memberNo, m.age, m.gender, m.todayWords));
	}

	public static bool hsp_detailedProfile_isAdmin(int detailedProfileNum) { return false; }
	public static int hsp_detailedProfile_getRelationTypeFromMe(int detailedProfileNum) { return RelationType(sMember, ProfileMember(detailedProfileNum)); }
	public static int hsp_detailedProfile_getRelationTypeToMe(int detailedProfileNum) { return RelationType(ProfileMember(detailedProfileNum), sMember); }
	public static bool hsp_detailedProfile_isNicknameChanged(int detailedProfileNum) { return ProfileMember(detailedProfileNum).nicknameChanged; }
	public static int hsp_detailedProfile_getAge(int detailedProfileNum) { return ProfileMember(detailedProfileNum).age; }
	public static int hsp_detailedProfile_getGender(int detailedProfileNum) { return ProfileMember(detailedProfileNum).gender; }
	public static IntPtr hsp_detailedProfile_getTodayWords(int detailedProfileNum) { return Str(ProfileMember(detailedProfileNum).todayWords); }
	public static bool hsp_detailedProfile_isAgeExposed(int detailedProfileNum) { return ProfileMember(detailedProfileNum).age > 0; }
	public static bool hsp_detailedProfile_isGenderExposed(int detailedProfileNum) { return ProfileMember(detailedProfileNum).gender != 0; }
	// Nobody is punished on this platform.
	public static int hsp_detailedProfile_getPunishmentCount(int detailedProfileNum, int type) { return 0; }
	public static IntPtr hsp_detailedProfile_getPunishmentEndDate(int detailedProfileNum, int type) { return Str("00010101000000"); }
	public static IntPtr hsp_detailedProfile_getGameUserData(int detailedProfileNum) { return Str(string.Empty); }

	public static bool hsp_detailedProfile_isIdpIDExposed(int detailedProfileNum, int code)
	{
		return ProfileMember(detailedProfileNum).idpIds.ContainsKey(IdpOfCode(code));
	}

	public static IntPtr hsp_detailedProfile_getIdpID(int detailedProfileNum, int code)
	{
		string id;
		ProfileMember(detailedProfileNum).idpIds.TryGetValue(IdpOfCode(code), out id);
		return Str(id);
	}

	/// <summary>HSPIDPCode names are HSP_IDP_&lt;provider&gt;; the member's ids are kept by provider name.</summary>
	static string IdpOfCode(int code)
	{
		return ((HSPDetailedProfile.HSPIDPCode)code).ToString().Replace("HSP_IDP_", string.Empty);
	}

	public static IntPtr hsp_detailedProfile_getPlayedGameNoList(int detailedProfileNum)
	{
		List<int> gameNos = new List<int>(ProfileMember(detailedProfileNum).playedGameNos);
		List<object> fields = new List<object> { gameNos.Count };
		foreach (int gameNo in gameNos) fields.Add(gameNo);
		return Str(Fields(fields.ToArray()));
	}
	#endregion

	#region Facebook
	// The Facebook account of this device and its session with the platform.
	static bool sFacebookLoggedIn;

	static int FacebookCode(bool doAuthentication)
	{
		if (!sInitialized) return RESULT_NOT_INITIALIZED;
		if (doAuthentication) sFacebookLoggedIn = true;
		return sFacebookLoggedIn ? RESULT_SUCCESS : RESULT_NOT_LOGGED_IN;
	}

	public static void hsp_facebook_login(bool force, int key)
	{
		// Login ignores force and opens no Facebook dialog, so once the platform is initialized it
		// always succeeds; a real Facebook login on a device can instead be canceled by the user
		// or fail.
		Reply("hsp_facebook_login_onLogin", Fields(key, FacebookCode(true)));
	}

	public static void hsp_facebook_logout(int key)
	{
		int code = FacebookCode(false);
		sFacebookLoggedIn = false;
		Reply("hsp_facebook_logout_onLogout", Fields(key, code));
	}

	public static void hsp_facebook_verifyAuthentication(int key)
	{
		Reply("hsp_facebook_verifyAuthentication_onAuthenticationVerify", Fields(key, FacebookCode(false)));
	}

	public static void hsp_facebook_feed(bool doAuthentication, string message, string imageURL, string name, string link, string captionLink, string descriptionLink, int key)
	{
		// The message, image, name and links are ignored and nothing is posted anywhere; the reply
		// carries only the session result, whereas a real Facebook feed call publishes the post.
		Reply("hsp_facebook_feed_onFeed", Fields(key, FacebookCode(doAuthentication)));
	}

	public static void hsp_facebook_feedByUI(bool doAuthentication, string message, string imageURL, string name, string link, string captionLink, string descriptionLink, int key)
	{
		Reply("hsp_facebook_feedByUI_onFeed", Fields(key, FacebookCode(doAuthentication)));
	}

	public static void hsp_facebook_uploadImagePath(bool doAuthentication, string message, string imagePath, int key)
	{
		Reply("hsp_facebook_uploadImagePath_onImageUpload", Fields(key, FacebookCode(doAuthentication)));
	}

	public static void hsp_facebook_uploadImagePathByUI(bool doAuthentication, string message, string imagePath, int key)
	{
		Reply("hsp_facebook_uploadImagePathByUI_onImageUpload", Fields(key, FacebookCode(doAuthentication)));
	}

	public static void hsp_facebook_uploadScreenShot(bool doAuthentication, string message, int key)
	{
		// No screenshot is captured or uploaded here; only the reply is sent, unlike a real
		// upload, which sends an image to Facebook.
		Reply("hsp_facebook_uploadScreenShot_onImageUpload", Fields(key, FacebookCode(doAuthentication)));
	}

	public static void hsp_facebook_uploadScreenShotByUI(bool doAuthentication, string message, int key)
	{
		Reply("hsp_facebook_uploadScreenShotByUI_onImageUpload", Fields(key, FacebookCode(doAuthentication)));
	}

	public static void hsp_facebook_requestUserName(string idCode, int key)
	{
		int code = FacebookCode(false);
		Member m = MemberByIdp("FACEBOOK", idCode);
		if (code == RESULT_SUCCESS && m == null) code = RESULT_NOT_FOUND;
		Reply("hsp_facebook_requestUserName_onUserNameReceive", Fields(key, m != null ? m.nickname : string.Empty, code));
	}

	class FacebookProfileInfo { public string facebookId; public long memberNo; }

	public static void hsp_facebook_queryHSPMemberNos(string[] fbIdsArray, int key)
	{
		int code = sInitialized ? RESULT_SUCCESS : RESULT_NOT_INITIALIZED;
		List<object> fields = new List<object> { key, code == RESULT_SUCCESS ? fbIdsArray.Length : 0 };
		if (code == RESULT_SUCCESS) {
			foreach (string fbId in fbIdsArray) {
				Member m = MemberByIdp("FACEBOOK", fbId);
				fields.Add(NewHandle(new FacebookProfileInfo { facebookId = fbId, memberNo = m != null ? m.memberNo : 0 }));
			}
		}
		fields.Add(code);
		Reply("hsp_facebook_queryHSPMemberNos_onHSPMemberNosReceive", Fields(fields.ToArray()));
	}

	public static void hsp_facebook_sendAppRequest(string[] fbIdsArray, string message, int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && fbIdsArray.Length == 0) code = RESULT_INVALID_PARAMETER;
		Reply("hsp_facebook_sendAppRequest_onAppRequestSend", Fields(key, code));
	}

	public static int hsp_facebook_getOAuthInfo()
	{
		return sFacebookLoggedIn ? NewHandle(new FacebookProfileInfo { facebookId = DeviceIdpId("FACEBOOK") }) : -1;
	}

	static FacebookProfileInfo FacebookProfile(int num) { return Obj<FacebookProfileInfo>(num) ?? new FacebookProfileInfo { facebookId = string.Empty }; }

	public static IntPtr hsp_facebookProfile_getFacebookId(int facebookProfileNum) { return Str(FacebookProfile(facebookProfileNum).facebookId); }
	public static long hsp_facebookProfile_getMemberNo(int facebookProfileNum) { return FacebookProfile(facebookProfileNum).memberNo; }
	// This device's Facebook account has no friends on this platform.
	public static bool hsp_facebookProfile_isMyFriend(int facebookProfileNum) { return false; }

	public static IntPtr hsp_facebookProfile_toString(int facebookProfileNum)
	{
		FacebookProfileInfo p = FacebookProfile(facebookProfileNum);
		return Str(string.Format("HSPFacebookProfile [facebookId={0}, memberNo={1}]", p.facebookId, p.memberNo));
	}
	#endregion

	#region Ranking
	/// <summary>A ranking of a game, handed out by a new number with every reply.</summary>
	class Ranking { public int gameNo; public int factor; public string name; public string unit; }

	class ScoreEntry { public double score; public string extraData = string.Empty; }

	/// <summary>A score handed out by number: member, score, grade (1 = best) and extra data.</summary>
	class ScoreRef { public long memberNo; public double score; public int grade; public string extraData; }

	static List<Ranking> sRankings = new List<Ranking>();
	// Reported scores: ranking -> member number -> best score and the last extra data.
	static Dictionary<Ranking, Dictionary<long, ScoreEntry>> sScores = new Dictionary<Ranking, Dictionary<long, ScoreEntry>>();

	/// <summary>Every game on this platform has two rankings: factor 0 (score) and factor 1 (best score).</summary>
	static readonly string[] RANKING_NAMES = { "Score", "Best score" };

	static List<Ranking> RankingsOf(int gameNo)
	{
		if (sGames.ContainsKey(gameNo)) {
			for (int factor = 0; factor < RANKING_NAMES.Length; factor++) RankingFor(gameNo, factor);
		}
		return sRankings.FindAll(r => r.gameNo == gameNo);
	}

	/// <summary>The ranking of a game with this factor, made if it has none yet.</summary>
	static Ranking RankingFor(int gameNo, int factor)
	{
		Ranking r = sRankings.Find(x => x.gameNo == gameNo && x.factor == factor);
		if (r == null) {
			r = new Ranking { gameNo = gameNo, factor = factor, name = factor < RANKING_NAMES.Length ? RANKING_NAMES[factor] : "Score", unit = "pt" };
			sRankings.Add(r);
		}
		return r;
	}

	static Ranking RankingOf(int gameNo, int factor)
	{
		return RankingsOf(gameNo).Find(r => r.factor == factor);
	}

	public static void hsp_ranking_loadRankings(int gameNo, int key)
	{
		int code = SessionCode();
		List<Ranking> rankings = code == RESULT_SUCCESS ? RankingsOf(gameNo) : new List<Ranking>();
		List<object> fields = new List<object> { key, rankings.Count };
		foreach (Ranking r in rankings) fields.Add(NewHandle(r));
		// The first ranking represents the game; its period is all time.
		fields.Add(rankings.Count > 0 ? rankings[0].factor : 0);
		fields.Add((int)HSPRanking.HSPRankingPeriod.HSP_RANKING_PERIOD_ALLTIME);
		fields.Add(code);
		Reply("hsp_ranking_loadRankings_onRankingsLoad", Fields(fields.ToArray()));
	}

	public static void hsp_ranking_loadRanking(int gameNo, int factor, int key)
	{
		int code = SessionCode();
		Ranking r = code == RESULT_SUCCESS ? RankingOf(gameNo, factor) : null;
		if (code == RESULT_SUCCESS && r == null) code = RESULT_NOT_FOUND;
		Reply("hsp_ranking_loadRanking_onRankingLoad", Fields(key, r != null ? NewHandle(r) : -1, code));
	}

	/// <summary>
	/// For tests: a member of another device with an account at an identity provider (a Facebook
	/// friend's id, say; null for this device's account) and a score with extra data in a ranking of
	/// the created game.
	/// </summary>
	public static long stubAddMember(string idp, string idpId, int factor, double score, string extraData)
	{
		if (idpId == null) idpId = DeviceIdpId(idp);
		Member m = NewMember();
		m.idpIds[idp] = idpId;
		Ranking r = RankingOf(sGame.gameNo, factor);
		Dictionary<long, ScoreEntry> scores;
		if (!sScores.TryGetValue(r, out scores)) sScores[r] = scores = new Dictionary<long, ScoreEntry>();
		scores[m.memberNo] = new ScoreEntry { score = score, extraData = extraData };
		return m.memberNo;
	}

	public static void hsp_ranking_reportRankingScore(double score, int factor, string extraData, int key)
	{
		int code = SessionCode();
		Ranking r = code == RESULT_SUCCESS ? RankingOf(sGame.gameNo, factor) : null;
		if (code == RESULT_SUCCESS && r == null) code = RESULT_NOT_FOUND;
		if (code == RESULT_SUCCESS) {
			// The ranking keeps a member's best score and the extra data of the last report.
			Dictionary<long, ScoreEntry> scores;
			if (!sScores.TryGetValue(r, out scores)) sScores[r] = scores = new Dictionary<long, ScoreEntry>();
			ScoreEntry entry;
			if (!scores.TryGetValue(sMember.memberNo, out entry)) {
				scores[sMember.memberNo] = entry = new ScoreEntry { score = score };
			}
			entry.score = Math.Max(entry.score, score);
			entry.extraData = extraData ?? string.Empty;
		}
		Reply("hsp_ranking_reportRankingScore_onRankingReport", Fields(key, code));
	}

	/// <summary>Scores of a ranking, best first, each with its grade; only the members given (all if null).</summary>
	static List<ScoreRef> Standings(Ranking r, ICollection<long> members)
	{
		List<ScoreRef> list = new List<ScoreRef>();
		Dictionary<long, ScoreEntry> scores;
		if (r == null || !sScores.TryGetValue(r, out scores)) return list;
		foreach (KeyValuePair<long, ScoreEntry> pair in scores) {
			if (members == null || members.Contains(pair.Key)) {
				list.Add(new ScoreRef { memberNo = pair.Key, score = pair.Value.score, extraData = pair.Value.extraData });
			}
		}
		list.Sort((a, b) => a.score != b.score ? b.score.CompareTo(a.score) : a.memberNo.CompareTo(b.memberNo));
		for (int i = 0; i < list.Count; i++) {
			// Equal scores share a grade.
			list[i].grade = i > 0 && list[i].score == list[i - 1].score ? list[i - 1].grade : i + 1;
		}
		return list;
	}

	/// <summary>Reply: key, own score number (-1 when nobody is logged in), count, score numbers, result. Index counts from 1.</summary>
	static void ReplyScopeScores(string handler, int rankingNum, List<long> members, bool previous, int index, int count, int key, bool requesterFirst = false)
	{
		int code = SessionCode();
		Ranking r = Obj<Ranking>(rankingNum);
		if (code == RESULT_SUCCESS && r == null) code = RESULT_NOT_FOUND;
		if (code == RESULT_SUCCESS && (index < 1 || count < 1)) code = RESULT_INVALID_PARAMETER;
		// No ranking period has closed on this platform yet, so previous periods hold no scores.
		List<ScoreRef> standings = code == RESULT_SUCCESS && !previous ? Standings(r, members) : new List<ScoreRef>();
		// The logged-in member always gets its own entry; without a score in the scope it has score 0
		// and no grade (0).
		int myScore = -1;
		if (LoggedIn) {
			ScoreRef mine = standings.Find(sc => sc.memberNo == sMember.memberNo);
			myScore = NewHandle(mine ?? new ScoreRef { memberNo = sMember.memberNo, extraData = string.Empty });
			// A query in given members answers the requesting member too, first (the game skips index 0).
			if (requesterFirst) standings.Insert(0, Obj<ScoreRef>(myScore));
		}
		List<object> page = new List<object>();
		for (int i = index - 1; i < standings.Count && page.Count < count; i++) page.Add(NewHandle(standings[i]));
		List<object> fields = new List<object> { key, myScore, page.Count };
		fields.AddRange(page);
		fields.Add(code);
		Reply(handler, Fields(fields.ToArray()));
	}

	/// <summary>Members in the social scope: the logged-in member and its mates and followees.</summary>
	static List<long> SocialMembers()
	{
		List<long> members = Opponents(RelationKind.Mate, false);
		members.AddRange(Opponents(RelationKind.Follow, false));
		if (LoggedIn) members.Add(sMember.memberNo);
		return members;
	}

	static List<long> ScopeMembers(int scope)
	{
		return scope == (int)HSPRanking.HSPRankingScope.HSP_RANKING_SCOPE_SOCIAL ? SocialMembers() : null;
	}

	public static void hsp_ranking_queryScoresByScope(int rankingNum, int scope, int period, int index, int count, int key)
	{
		ReplyScopeScores("hsp_ranking_queryScoresByScope_onScoresReceive", rankingNum, ScopeMembers(scope), false, index, count, key);
	}

	public static void hsp_ranking_queryPreviousScoresByScope(int rankingNum, int scope, int period, int index, int count, int key)
	{
		ReplyScopeScores("hsp_ranking_queryPreviousScoresByScope_onScoresReceive", rankingNum, ScopeMembers(scope), true, index, count, key);
	}

	public static void hsp_ranking_queryScoresByScopeInMembers(int rankingNum, long[] memberNos, int period, int index, int count, int key)
	{
		ReplyScopeScores("hsp_ranking_queryScoresByScopeInMembers_onScoresReceive", rankingNum, new List<long>(memberNos), false, index, count, key, true);
	}

	/// <summary>
	/// Reply: key, count, score numbers, result. The window starts index-1 places above the member
	/// (index counts from 1, so index 1 starts at the member) and holds count scores.
	/// </summary>
	static void ReplyScoresAround(string handler, int rankingNum, long memberNo, bool previous, int index, int count, int key)
	{
		int code = SessionCode();
		Ranking r = Obj<Ranking>(rankingNum);
		if (code == RESULT_SUCCESS && r == null) code = RESULT_NOT_FOUND;
		if (code == RESULT_SUCCESS && (index < 1 || count < 1)) code = RESULT_INVALID_PARAMETER;
		List<ScoreRef> standings = code == RESULT_SUCCESS && !previous ? Standings(r, null) : new List<ScoreRef>();
		int at = standings.FindIndex(sc => sc.memberNo == memberNo);
		List<object> page = new List<object>();
		if (at >= 0) {
			for (int i = Math.Max(0, at - (index - 1)); i < standings.Count && page.Count < count; i++) page.Add(NewHandle(standings[i]));
		}
		List<object> fields = new List<object> { key, page.Count };
		fields.AddRange(page);
		fields.Add(code);
		Reply(handler, Fields(fields.ToArray()));
	}

	public static void hsp_ranking_queryScoresAroundMemberNo(int rankingNum, long memberNo, int period, int index, int count, int key)
	{
		ReplyScoresAround("hsp_ranking_queryScoresAroundMemberNo_onScoresReceive", rankingNum, memberNo, false, index, count, key);
	}

	public static void hsp_ranking_queryPreviousScoresAroundMemberNo(int rankingNum, long memberNo, int period, int index, int count, int key)
	{
		ReplyScoresAround("hsp_ranking_queryPreviousScoresAroundMemberNo_onScoresReceive", rankingNum, memberNo, true, index, count, key);
	}

	static Ranking RankingObj(int num) { return Obj<Ranking>(num) ?? new Ranking { name = string.Empty, unit = string.Empty }; }

	public static int hsp_ranking_getFactor(int rankingNum) { return RankingObj(rankingNum).factor; }
	public static IntPtr hsp_ranking_getName(int rankingNum) { return Str(RankingObj(rankingNum).name); }
	public static IntPtr hsp_ranking_getUnit(int rankingNum) { return Str(RankingObj(rankingNum).unit); }

	public static IntPtr hsp_ranking_toString(int rankingNum)
	{
		Ranking r = RankingObj(rankingNum);
		return Str(string.Format("HSPRanking [gameNo={0}, factor={1}, name={2}, unit={3}]", r.gameNo, r.factor, r.name, r.unit));
	}

	static ScoreRef ScoreObj(int num) { return Obj<ScoreRef>(num) ?? new ScoreRef { extraData = string.Empty }; }

	public static long hsp_score_getScore(int scoreNum) { return (long)ScoreObj(scoreNum).score; }
	public static int hsp_score_getGrade(int scoreNum) { return ScoreObj(scoreNum).grade; }
	public static long hsp_score_getMemberNo(int scoreNum) { return ScoreObj(scoreNum).memberNo; }
	public static IntPtr hsp_score_getExtraData(int scoreNum) { return Str(ScoreObj(scoreNum).extraData); }
	#endregion

	#region Amigo (mates, blocks, follows)
	/// <summary>The relation code a query reports is the kind plus one (1 proposal ... 5 follow).</summary>
	enum RelationKind { Proposal, Mate, Block, ProposalBlock, Follow }

	/// <summary>A relation from memberNo to opponentMemberNo; mates hold one each way.</summary>
	class Relation
	{
		public long memberNo, opponentMemberNo;
		public RelationKind kind;
		public long socialPoint;
		public string extraData = string.Empty;
		public string regDate;
	}

	// Per-member results of a relation change and relation codes are this platform's numbers (the
	// SDK names none of them).
	const int RELATION_SUCCESS = 0, RELATION_ALREADY = 1, RELATION_BLOCKED = 2, RELATION_LIMIT = 3, RELATION_NONE = 4, RELATION_NO_MEMBER = 5;
	const int MATES_LIMIT = 100;
	static List<Relation> sRelations = new List<Relation>();

	static Relation FindRelation(long from, long to, RelationKind kind)
	{
		return sRelations.Find(r => r.memberNo == from && r.opponentMemberNo == to && r.kind == kind);
	}

	static void AddRelation(long from, long to, RelationKind kind)
	{
		if (FindRelation(from, to, kind) == null) {
			sRelations.Add(new Relation { memberNo = from, opponentMemberNo = to, kind = kind, regDate = Now() });
		}
	}

	static void RemoveRelation(long from, long to, RelationKind kind)
	{
		sRelations.RemoveAll(r => r.memberNo == from && r.opponentMemberNo == to && r.kind == kind);
	}

	/// <summary>How from relates to to, as a detailed profile tells it: blocking, following (or mates) or none.</summary>
	static int RelationType(Member from, Member to)
	{
		if (from == null || to == null) return (int)HSPDetailedProfile.HSPRelationType.HSP_RELATIONTYPE_NONE;
		if (FindRelation(from.memberNo, to.memberNo, RelationKind.Block) != null) return (int)HSPDetailedProfile.HSPRelationType.HSP_RELATIONTYPE_BLOCK;
		if (FindRelation(from.memberNo, to.memberNo, RelationKind.Follow) != null || FindRelation(from.memberNo, to.memberNo, RelationKind.Mate) != null) {
			return (int)HSPDetailedProfile.HSPRelationType.HSP_RELATIONTYPE_FOLLOW;
		}
		return (int)HSPDetailedProfile.HSPRelationType.HSP_RELATIONTYPE_NONE;
	}

	static int CountRelations(long from, RelationKind kind)
	{
		return sRelations.FindAll(r => r.memberNo == from && r.kind == kind).Count;
	}

	/// <summary>
	/// Runs change for every member number (after the checks every change shares) and replies with
	/// key, count, (member asked about, the logged-in member as its opponent, per-member result)
	/// each, result code.
	/// </summary>
	static void ChangeRelations(string handler, long[] memberNos, int key, Func<long, long, int> change)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && memberNos.Length == 0) code = RESULT_INVALID_PARAMETER;
		List<object> fields = new List<object> { key, code == RESULT_SUCCESS ? memberNos.Length : 0 };
		if (code == RESULT_SUCCESS) {
			long me = sMember.memberNo;
			foreach (long other in memberNos) {
				int result;
				if (other == me || FindMember(other) == null) result = RELATION_NO_MEMBER;
				else result = change(me, other);
				fields.Add(other);
				fields.Add(me);
				fields.Add(result);
			}
		}
		fields.Add(code);
		Reply(handler, Fields(fields.ToArray()));
	}

	static bool Blocked(long me, long other)
	{
		return FindRelation(other, me, RelationKind.Block) != null || FindRelation(me, other, RelationKind.Block) != null;
	}

	static void MakeMates(long me, long other)
	{
		RemoveRelation(me, other, RelationKind.Proposal);
		RemoveRelation(other, me, RelationKind.Proposal);
		AddRelation(me, other, RelationKind.Mate);
		AddRelation(other, me, RelationKind.Mate);
	}

	public static void hsp_amigo_proposeMates(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_proposeMates_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(me, other, RelationKind.Mate) != null) return RELATION_ALREADY;
			if (Blocked(me, other) || FindRelation(other, me, RelationKind.ProposalBlock) != null) return RELATION_BLOCKED;
			if (CountRelations(me, RelationKind.Mate) >= MATES_LIMIT) return RELATION_LIMIT;
			// A proposal to someone who proposed first makes both mates at once.
			if (FindRelation(other, me, RelationKind.Proposal) != null) MakeMates(me, other);
			else if (FindRelation(me, other, RelationKind.Proposal) != null) return RELATION_ALREADY;
			else AddRelation(me, other, RelationKind.Proposal);
			return RELATION_SUCCESS;
		});
	}

	public static void hsp_amigo_acceptMates(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_acceptMates_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(other, me, RelationKind.Proposal) == null) return RELATION_NONE;
			if (CountRelations(me, RelationKind.Mate) >= MATES_LIMIT) return RELATION_LIMIT;
			MakeMates(me, other);
			return RELATION_SUCCESS;
		});
	}

	public static void hsp_amigo_rejectMates(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_rejectMates_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(other, me, RelationKind.Proposal) == null) return RELATION_NONE;
			RemoveRelation(other, me, RelationKind.Proposal);
			return RELATION_SUCCESS;
		});
	}

	public static void hsp_amigo_dismissMates(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_dismissMates_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(me, other, RelationKind.Mate) == null) return RELATION_NONE;
			RemoveRelation(me, other, RelationKind.Mate);
			RemoveRelation(other, me, RelationKind.Mate);
			return RELATION_SUCCESS;
		});
	}

	public static void hsp_amigo_deleteMatesProposal(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_deleteMatesProposal_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(me, other, RelationKind.Proposal) == null) return RELATION_NONE;
			RemoveRelation(me, other, RelationKind.Proposal);
			return RELATION_SUCCESS;
		});
	}

	public static void hsp_amigo_blockMates(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_blockMates_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(me, other, RelationKind.Block) != null) return RELATION_ALREADY;
			// Blocking ends being mates and any proposal between the two.
			RemoveRelation(me, other, RelationKind.Mate);
			RemoveRelation(other, me, RelationKind.Mate);
			RemoveRelation(me, other, RelationKind.Proposal);
			RemoveRelation(other, me, RelationKind.Proposal);
			AddRelation(me, other, RelationKind.Block);
			return RELATION_SUCCESS;
		});
	}

	public static void hsp_amigo_blockProposalMates(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_blockProposalMates_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(me, other, RelationKind.ProposalBlock) != null) return RELATION_ALREADY;
			// The proposal from the other member goes, and no new one can come.
			RemoveRelation(other, me, RelationKind.Proposal);
			AddRelation(me, other, RelationKind.ProposalBlock);
			return RELATION_SUCCESS;
		});
	}

	public static void hsp_amigo_cancelBlockMates(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_cancelBlockMates_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(me, other, RelationKind.Block) == null && FindRelation(me, other, RelationKind.ProposalBlock) == null) return RELATION_NONE;
			RemoveRelation(me, other, RelationKind.Block);
			RemoveRelation(me, other, RelationKind.ProposalBlock);
			return RELATION_SUCCESS;
		});
	}

	public static void hsp_amigo_requestSetFollowers(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_requestSetFollowers_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(me, other, RelationKind.Follow) != null) return RELATION_ALREADY;
			if (Blocked(me, other)) return RELATION_BLOCKED;
			AddRelation(me, other, RelationKind.Follow);
			return RELATION_SUCCESS;
		});
	}

	public static void hsp_amigo_dismissFollowers(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_dismissFollowers_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(me, other, RelationKind.Follow) == null) return RELATION_NONE;
			RemoveRelation(me, other, RelationKind.Follow);
			return RELATION_SUCCESS;
		});
	}

	public static void hsp_amigo_requestAutoAddMates(long[] memberNos, int key)
	{
		// Mates without a proposal; members that do not exist, are blocked or are over the limit are
		// left out.
		int code = SessionCode();
		if (code == RESULT_SUCCESS && memberNos.Length == 0) code = RESULT_INVALID_PARAMETER;
		if (code == RESULT_SUCCESS) {
			long me = sMember.memberNo;
			foreach (long other in memberNos) {
				if (other != me && FindMember(other) != null && !Blocked(me, other) && CountRelations(me, RelationKind.Mate) < MATES_LIMIT) {
					MakeMates(me, other);
				}
			}
		}
		Reply("hsp_amigo_requestAutoAddMates_onResult", Fields(key, code));
	}

	/// <summary>Member numbers on the other side of the logged-in member's relations of a kind.</summary>
	static List<long> Opponents(RelationKind kind, bool toMe)
	{
		List<long> list = new List<long>();
		if (!LoggedIn) return list;
		foreach (Relation r in sRelations) {
			if (r.kind != kind) continue;
			if (!toMe && r.memberNo == sMember.memberNo) list.Add(r.opponentMemberNo);
			if (toMe && r.opponentMemberNo == sMember.memberNo) list.Add(r.memberNo);
		}
		return list;
	}

	static void ReplyCount(string handler, List<long> members, int key)
	{
		int code = SessionCode();
		Reply(handler, Fields(key, code == RESULT_SUCCESS ? (long)members.Count : 0L, code));
	}

	/// <summary>Reply: key, count, member numbers, result. The index counts from 0.</summary>
	static void ReplyMembers(string handler, List<long> members, long index, long count, int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && (index < 0 || count < 1)) code = RESULT_INVALID_PARAMETER;
		List<object> page = new List<object>();
		if (code == RESULT_SUCCESS) {
			for (long i = index; i < members.Count && page.Count < count; i++) page.Add(members[(int)i]);
		}
		List<object> fields = new List<object> { key, page.Count };
		fields.AddRange(page);
		fields.Add(code);
		Reply(handler, Fields(fields.ToArray()));
	}

	static bool ToMe(int proposedType) { return proposedType == (int)HSPAmigo.ProposedType.TO_ME; }

	public static void hsp_amigo_queryProposedMatesCount(int proposedType, int key)
	{
		ReplyCount("hsp_amigo_queryProposedMatesCount_onReceive", Opponents(RelationKind.Proposal, ToMe(proposedType)), key);
	}

	public static void hsp_amigo_queryProposedMates(int proposedType, long index, long count, int key)
	{
		ReplyMembers("hsp_amigo_queryProposedMates_onReceive", Opponents(RelationKind.Proposal, ToMe(proposedType)), index, count, key);
	}

	public static void hsp_amigo_queryAmigoMatesCount(int key)
	{
		ReplyCount("hsp_amigo_queryAmigoMatesCount_onReceive", Opponents(RelationKind.Mate, false), key);
	}

	public static void hsp_amigo_queryAmigoMates(long index, long count, int key)
	{
		ReplyMembers("hsp_amigo_queryAmigoMates_onReceive", Opponents(RelationKind.Mate, false), index, count, key);
	}

	public static void hsp_amigo_queryAmigoBlockingMembersCount(int key)
	{
		ReplyCount("hsp_amigo_queryAmigoBlockingMembersCount_onReceive", Opponents(RelationKind.Block, false), key);
	}

	public static void hsp_amigo_queryAmigoBlockingMembers(long index, long count, int key)
	{
		ReplyMembers("hsp_amigo_queryAmigoBlockingMembers_onReceive", Opponents(RelationKind.Block, false), index, count, key);
	}

	/// <summary>FROM_ME: members the logged-in member follows; TO_ME: its followers; USER: both ways.</summary>
	static List<long> Following(int followingType)
	{
		List<long> fromMe = Opponents(RelationKind.Follow, false);
		if (followingType == (int)HSPAmigo.FollowingType.FROM_ME) return fromMe;
		List<long> toMe = Opponents(RelationKind.Follow, true);
		if (followingType == (int)HSPAmigo.FollowingType.TO_ME) return toMe;
		return fromMe.FindAll(m => toMe.Contains(m));
	}

	public static void hsp_amigo_queryFollowingCount(int followingType, int key)
	{
		ReplyCount("hsp_amigo_queryFollowingCount_onReceive", Following(followingType), key);
	}

	public static void hsp_amigo_queryFollowingList(int followingType, long index, long count, int key)
	{
		ReplyMembers("hsp_amigo_queryFollowingList_onReceive", Following(followingType), index, count, key);
	}

	public static void hsp_amigo_queryMatesLimitCount(int key)
	{
		int code = SessionCode();
		Reply("hsp_amigo_queryMatesLimitCount_onReceive", Fields(key, (long)MATES_LIMIT, code));
	}

	/// <summary>
	/// Reply: key, count, then per relation group id, member, opponent, relation code, social point,
	/// extra data, registration date; result. Only relations of the logged-in member to the members
	/// given, or (all) every relation between the given members and anyone.
	/// </summary>
	static void ReplyRelations(string handler, long[] memberNos, bool all, int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && memberNos.Length == 0) code = RESULT_INVALID_PARAMETER;
		List<Relation> found = new List<Relation>();
		if (code == RESULT_SUCCESS) {
			List<long> given = new List<long>(memberNos);
			foreach (Relation r in sRelations) {
				bool mine = r.memberNo == sMember.memberNo && given.Contains(r.opponentMemberNo);
				bool theirs = given.Contains(r.memberNo) && (all || r.opponentMemberNo == sMember.memberNo);
				if (mine || theirs) found.Add(r);
			}
		}
		List<object> fields = new List<object> { key, found.Count };
		foreach (Relation r in found) {
			fields.Add("AMIGO");
			fields.Add(r.memberNo);
			fields.Add(r.opponentMemberNo);
			fields.Add((int)r.kind + 1);
			fields.Add(r.socialPoint);
			fields.Add(r.extraData);
			fields.Add(r.regDate);
		}
		fields.Add(code);
		Reply(handler, Fields(fields.ToArray()));
	}

	public static void hsp_amigo_queryRelations(long[] memberNos, int key)
	{
		ReplyRelations("hsp_amigo_queryRelations_onReceive", memberNos, false, key);
	}

	public static void hsp_amigo_queryRelationsAll(long[] memberNos, int key)
	{
		ReplyRelations("hsp_amigo_queryRelationsAll_onReceive", memberNos, true, key);
	}

	/// <summary>The logged-in member's mate relation to memberNo, which holds social point and extra data.</summary>
	static int MateCode(long memberNo, out Relation mate)
	{
		mate = null;
		int code = SessionCode();
		if (code != RESULT_SUCCESS) return code;
		mate = FindRelation(sMember.memberNo, memberNo, RelationKind.Mate);
		return mate != null ? RESULT_SUCCESS : RESULT_NOT_FOUND;
	}

	public static void hsp_amigo_requestSetSocialPoint(int socialPointType, long memberNo, long socialPoint, int key)
	{
		Relation mate;
		int code = MateCode(memberNo, out mate);
		if (code == RESULT_SUCCESS) {
			// ADD adds to the point, UPDATE replaces it.
			if (socialPointType == (int)HSPAmigo.SocialPointType.ADD) mate.socialPoint += socialPoint;
			else mate.socialPoint = socialPoint;
		}
		Reply("hsp_amigo_requestSetSocialPoint_onResult", Fields(key, code));
	}

	public static void hsp_amigo_querySocialPoint(long memberNo, int key)
	{
		Relation mate;
		int code = MateCode(memberNo, out mate);
		Reply("hsp_amigo_querySocialPoint_onReceive", Fields(key, mate != null ? mate.socialPoint : 0L, code));
	}

	public static void hsp_amigo_requestSetExtraData(long memberNo, string extraData, int key)
	{
		Relation mate;
		int code = MateCode(memberNo, out mate);
		if (code == RESULT_SUCCESS) mate.extraData = extraData ?? string.Empty;
		Reply("hsp_amigo_requestSetExtraData_onResult", Fields(key, code));
	}

	public static void hsp_amigo_queryExtraData(long memberNo, int key)
	{
		Relation mate;
		int code = MateCode(memberNo, out mate);
		Reply("hsp_amigo_queryExtraData_onReceive", Fields(key, mate != null ? mate.extraData : string.Empty, code));
	}
	#endregion

	#region Social
	public static void hsp_social_queryHSPMemberNos(string[] idpIds, int key)
	{
		int code = SessionCode();
		List<object> found = new List<object>();
		if (code == RESULT_SUCCESS) {
			foreach (string idpId in idpIds) {
				foreach (Member m in sMembers.Values) {
					if (m.idpIds.ContainsValue(idpId)) {
						found.Add(idpId);
						found.Add(m.memberNo);
						break;
					}
				}
			}
		}
		List<object> fields = new List<object> { key, found.Count / 2 };
		fields.AddRange(found);
		fields.Add(code);
		Reply("hsp_social_queryHSPMemberNos_onHSPMemberNosReceive", Fields(fields.ToArray()));
	}

	public static void hsp_social_queryIdpIds(long[] memberNos, int key)
	{
		int code = SessionCode();
		List<object> found = new List<object>();
		if (code == RESULT_SUCCESS) {
			foreach (long memberNo in memberNos) {
				Member m = FindMember(memberNo);
				if (m == null || m.idpIds.Count == 0 || found.Contains(memberNo)) continue;
				found.Add(memberNo);
				found.Add(new List<string>(m.idpIds.Values)[0]);
			}
		}
		List<object> fields = new List<object> { key, found.Count / 2 };
		fields.AddRange(found);
		fields.Add(code);
		Reply("hsp_social_queryIdpIds_onOauthIDsReceive", Fields(fields.ToArray()));
	}

	public static void hsp_social_loadFriends(int globalIdp, int index, int count, int key)
	{
		// This device's accounts at Facebook, Google and the like have no friends on this platform.
		int code = SessionCode();
		if (code == RESULT_SUCCESS && (index < 0 || count < 1)) code = RESULT_INVALID_PARAMETER;
		Reply("hsp_social_loadFriends_onCompletion", Fields(key, 0, code));
	}
	// No friends are ever handed out (see hsp_social_loadFriends), so a friend number names nobody.
	public static IntPtr hsp_socialFriendProfile_getSocialId(int friendProfileNum) { return Str(string.Empty); }
	public static IntPtr hsp_socialFriendProfile_getSocialNickname(int friendProfileNum) { return Str(string.Empty); }
	public static IntPtr hsp_socialFriendProfile_getSocialPhotoUrl(int friendProfileNum) { return Str(string.Empty); }
	#endregion

	#region Profiles
	public static void hsp_profile_loadProfiles(long[] memberNos, int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && memberNos.Length == 0) code = RESULT_INVALID_PARAMETER;
		List<object> found = new List<object>();
		if (code == RESULT_SUCCESS) {
			foreach (long memberNo in memberNos) {
				Member m = FindMember(memberNo);
				if (m != null) found.Add(NewHandle(new ProfileRef { member = m }));
			}
		}
		List<object> fields = new List<object> { key, found.Count };
		fields.AddRange(found);
		fields.Add(code);
		Reply("hsp_profile_loadProfiles_onProfilesLoad", Fields(fields.ToArray()));
	}

	public static void hsp_profile_loadDetailedProfile(int profileNum, int key)
	{
		int code = SessionCode();
		ProfileRef p = Obj<ProfileRef>(profileNum);
		if (code == RESULT_SUCCESS && (p == null || !sMembers.ContainsKey(p.member.memberNo))) code = RESULT_NOT_FOUND;
		Reply("hsp_profile_loadDetailedProfile_onDetailedProfileLoad", Fields(key, code == RESULT_SUCCESS ? NewHandle(p) : -1, code));
	}

	public static long hsp_profile_getMemberNo(int profileNum) { return ProfileMember(profileNum).memberNo; }
	public static IntPtr hsp_profile_getNickname(int profileNum) { return Str(ProfileMember(profileNum).nickname); }
	public static IntPtr hsp_profile_getLastLoginDate(int profileNum) { return Str(ProfileMember(profileNum).lastLoginDate); }
	// Nobody can upload a picture on this machine, so members have no profile image.
	public static IntPtr hsp_profile_getProfileImageURL(int profileNum, bool thumbnail) { return Str(string.Empty); }

	public static void hsp_myProfile_loadMyProfile(int key)
	{
		int code = SessionCode();
		int num = code == RESULT_SUCCESS ? NewHandle(new ProfileRef { member = sMember }) : -1;
		Reply("hsp_myProfile_loadMyProfile_onMyProfileLoad", Fields(key, num, code));
	}

	/// <summary>A report changes the logged-in member, whose profile it must be.</summary>
	static int MyProfileCode(int myProfileNum)
	{
		int code = SessionCode();
		ProfileRef p = Obj<ProfileRef>(myProfileNum);
		if (code == RESULT_SUCCESS && (p == null || p.member != sMember)) code = RESULT_INVALID_PARAMETER;
		return code;
	}

	public static void hsp_myProfile_reportNickname(int myProfileNum, string nickname, int key)
	{
		int code = MyProfileCode(myProfileNum);
		if (code == RESULT_SUCCESS && string.IsNullOrEmpty(nickname)) code = RESULT_INVALID_PARAMETER;
		if (code == RESULT_SUCCESS) {
			sMember.nickname = nickname;
			sMember.nicknameChanged = true;
		}
		Reply("hsp_myProfile_reportNickname_onReport", Fields(key, code));
	}

	public static void hsp_myProfile_reportGender(int myProfileNum, int gender, int key)
	{
		int code = MyProfileCode(myProfileNum);
		if (code == RESULT_SUCCESS) sMember.gender = gender;
		Reply("hsp_myProfile_reportGender_onReport", Fields(key, code));
	}

	public static void hsp_myProfile_reportTodayWords(int myProfileNum, string todayWords, int key)
	{
		int code = MyProfileCode(myProfileNum);
		if (code == RESULT_SUCCESS) sMember.todayWords = todayWords ?? string.Empty;
		Reply("hsp_myProfile_reportTodayWords_onReport", Fields(key, code));
	}

	public static void hsp_myProfile_uploadProfileImage(int myProfileNum, int key)
	{
		// The device would open its picture picker; there is none here, so the user cancels.
		int code = MyProfileCode(myProfileNum);
		Reply("hsp_myProfile_uploadProfileImage_onUpload", Fields(key, code == RESULT_SUCCESS ? RESULT_CANCELED : code));
	}

	public static long hsp_myProfile_getMemberNo(int myProfileNum) { return ProfileMember(myProfileNum).memberNo; }
	public static IntPtr hsp_myProfile_getNickname(int myProfileNum) { return Str(ProfileMember(myProfileNum).nickname); }
	public static IntPtr hsp_myProfile_getProfileImageURL(int myProfileNum, bool thumbnail) { return Str(string.Empty); }
	#endregion

	#region Member data storage
	public static void hsp_memberDataStorage_loadMemberData(string[] keys, int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && keys.Length == 0) code = RESULT_INVALID_PARAMETER;
		List<object> found = new List<object>();
		if (code == RESULT_SUCCESS) {
			foreach (string dataKey in keys) {
				string value;
				if (sMember.data.TryGetValue(dataKey, out value) && !found.Contains(dataKey)) {
					found.Add(dataKey);
					found.Add(value);
				}
			}
		}
		List<object> fields = new List<object> { key, found.Count / 2 };
		fields.AddRange(found);
		fields.Add(code);
		Reply("hsp_memberDataStorage_loadMemberData_onMemberDataLoad", Fields(fields.ToArray()));
	}

	public static void hsp_memberDataStorage_saveMemberData(string[] keys, string[] values, int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && (keys.Length == 0 || keys.Length != values.Length)) code = RESULT_INVALID_PARAMETER;
		if (code == RESULT_SUCCESS) {
			for (int i = 0; i < keys.Length; i++) sMember.data[keys[i]] = values[i] ?? string.Empty;
		}
		Reply("hsp_memberDataStorage_saveMemberData_onMemberDataSave", Fields(key, code));
	}

	public static void hsp_memberDataStorage_removeMemberData(string[] keys, int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && keys.Length == 0) code = RESULT_INVALID_PARAMETER;
		if (code == RESULT_SUCCESS) {
			foreach (string dataKey in keys) sMember.data.Remove(dataKey);
		}
		Reply("hsp_memberDataStorage_removeMemberData_onMemberDataRemove", Fields(key, code));
	}
	#endregion
}
