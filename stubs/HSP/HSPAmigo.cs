// Stand-in for the HSP SDK's HSPAmigo (not in the tree): mates (friends), follows, blocks, social
// points and extra data between members. Requests go to the platform; replies come to the amigo
// handlers of HSPUnityPluginController.2.cs (and of the platform stand-in for the requests that
// file has none for).
using System.Collections.Generic;

using NE.Hsp;

/// <summary>
/// Every method here does the same three steps, as a thin pass-through with no state of its own: it
/// logs its arguments through HSPLog.Debug, trades the callback object for an int key from
/// HSPCallbackHandler.RegisterCallback, and calls the matching hsp_amigo_ function of
/// HSPUnityPluginController with that key. List arguments go over as a long array; because their
/// Count is read for the log first, a null list throws before anything is registered. Enum
/// arguments go over as their default int values, so FROM_ME is 0, TO_ME is 1, USER is 2, ADD is 0
/// and UPDATE is 1. The paged queries also pass their index and count unchanged.
/// </summary>
public class HSPAmigo
{
	public enum ProposedType
	{
		FROM_ME,
		TO_ME
	}

	public enum FollowingType
	{
		FROM_ME,
		TO_ME,
		USER
	}

	public enum SocialPointType
	{
		ADD,
		UPDATE
	}

	/// <summary>
	/// Relation codes are the platform's numbers; none is named in the C# layer.
	/// </summary>
	public enum RelationCode
	{
	}

	/// <summary>
	/// Per-member results are the platform's numbers; none is named in the C# layer.
	/// </summary>
	public enum RelationResultType
	{
	}

	public class HSPAmigoRelationResult
	{
		public long MemberNo { get; set; }
		public long OpponentMemberNo { get; set; }
		public RelationResultType Result { get; set; }
	}

	public class HSPAmigoRelationInfo
	{
		public string GroudId { get; set; }
		public long MemberNo { get; set; }
		public long OpponentMemberNo { get; set; }
		public RelationCode Code { get; set; }
		public long SocialPoint { get; set; }
		public string ExtraData { get; set; }
		public string RegDate { get; set; }
	}

	public interface HSPAmigoCB
	{
		void OnResult(HSPResult result);
	}

	public interface HSPAmigoRelationResultCB
	{
		void OnReceive(List<HSPAmigoRelationResult> relationResultList, HSPResult result);
	}

	public interface HSPAmigoMatesCB
	{
		void OnReceive(List<long> memberNos, HSPResult result);
	}

	public interface HSPAmigoMatesCountCB
	{
		void OnReceive(long count, HSPResult result);
	}

	public interface HSPAmigoRelationsCB
	{
		void OnReceive(List<HSPAmigoRelationInfo> relationInfos, HSPResult result);
	}

	public interface HSPAmigoQuerySocialPointCB
	{
		void OnReceive(long socialPoint, HSPResult result);
	}

	public interface HSPAmigoQueryExtraDataCB
	{
		void OnReceive(string extraData, HSPResult result);
	}

	public static void ProposeMates(List<long> memberNos, HSPAmigoRelationResultCB callback)
	{
		HSPLog.Debug("Propose mates. Member count : " + memberNos.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_proposeMates(memberNos.ToArray(), key);
	}

	public static void AcceptMates(List<long> memberNos, HSPAmigoRelationResultCB callback)
	{
		HSPLog.Debug("Accept mates. Member count : " + memberNos.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_acceptMates(memberNos.ToArray(), key);
	}

	public static void RejectMates(List<long> memberNos, HSPAmigoRelationResultCB callback)
	{
		HSPLog.Debug("Reject mates. Member count : " + memberNos.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_rejectMates(memberNos.ToArray(), key);
	}

	public static void DismissMates(List<long> memberNos, HSPAmigoRelationResultCB callback)
	{
		HSPLog.Debug("Dismiss mates. Member count : " + memberNos.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_dismissMates(memberNos.ToArray(), key);
	}

	public static void DeleteMatesProposal(List<long> memberNos, HSPAmigoRelationResultCB callback)
	{
		HSPLog.Debug("Delete mates proposal. Member count : " + memberNos.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_deleteMatesProposal(memberNos.ToArray(), key);
	}

	public static void BlockMates(List<long> memberNos, HSPAmigoRelationResultCB callback)
	{
		HSPLog.Debug("Block mates. Member count : " + memberNos.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_blockMates(memberNos.ToArray(), key);
	}

	public static void BlockProposalMates(List<long> memberNos, HSPAmigoRelationResultCB callback)
	{
		HSPLog.Debug("Block proposal mates. Member count : " + memberNos.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_blockProposalMates(memberNos.ToArray(), key);
	}

	public static void CancelBlockMates(List<long> memberNos, HSPAmigoRelationResultCB callback)
	{
		HSPLog.Debug("Cancel block mates. Member count : " + memberNos.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_cancelBlockMates(memberNos.ToArray(), key);
	}

	public static void RequestSetFollowers(List<long> memberNos, HSPAmigoRelationResultCB callback)
	{
		HSPLog.Debug("Set followers. Member count : " + memberNos.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_requestSetFollowers(memberNos.ToArray(), key);
	}

	public static void DismissFollowers(List<long> memberNos, HSPAmigoRelationResultCB callback)
	{
		HSPLog.Debug("Dismiss followers. Member count : " + memberNos.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_dismissFollowers(memberNos.ToArray(), key);
	}

	public static void RequestAutoAddMates(List<long> memberNos, HSPAmigoCB callback)
	{
		HSPLog.Debug("Auto add mates. Member count : " + memberNos.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_requestAutoAddMates(memberNos.ToArray(), key);
	}

	public static void QueryRelations(List<long> memberNos, HSPAmigoRelationsCB callback)
	{
		HSPLog.Debug("Query relations. Member count : " + memberNos.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_queryRelations(memberNos.ToArray(), key);
	}

	public static void QueryRelationsAll(List<long> memberNos, HSPAmigoRelationsCB callback)
	{
		HSPLog.Debug("Query relations all. Member count : " + memberNos.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_queryRelationsAll(memberNos.ToArray(), key);
	}

	public static void QueryProposedMatesCount(ProposedType type, HSPAmigoMatesCountCB callback)
	{
		HSPLog.Debug("Query proposed mates count. Type : " + type);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_queryProposedMatesCount((int)type, key);
	}

	public static void QueryProposedMates(ProposedType type, long index, long count, HSPAmigoMatesCB callback)
	{
		HSPLog.Debug(string.Format("Query proposed mates. Type : {0}, index : {1}, count : {2}", type, index, count));

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_queryProposedMates((int)type, index, count, key);
	}

	public static void QueryAmigoMatesCount(HSPAmigoMatesCountCB callback)
	{
		HSPLog.Debug("Query amigo mates count");

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_queryAmigoMatesCount(key);
	}

	public static void QueryAmigoMates(long index, long count, HSPAmigoMatesCB callback)
	{
		HSPLog.Debug(string.Format("Query amigo mates. Index : {0}, count : {1}", index, count));

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_queryAmigoMates(index, count, key);
	}

	public static void QueryAmigoBlockingMembersCount(HSPAmigoMatesCountCB callback)
	{
		HSPLog.Debug("Query amigo blocking members count");

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_queryAmigoBlockingMembersCount(key);
	}

	public static void QueryAmigoBlockingMembers(long index, long count, HSPAmigoMatesCB callback)
	{
		HSPLog.Debug(string.Format("Query amigo blocking members. Index : {0}, count : {1}", index, count));

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_queryAmigoBlockingMembers(index, count, key);
	}

	public static void QueryFollowingCount(FollowingType type, HSPAmigoMatesCountCB callback)
	{
		HSPLog.Debug("Query following count. Type : " + type);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_queryFollowingCount((int)type, key);
	}

	public static void QueryFollowingList(FollowingType type, long index, long count, HSPAmigoMatesCB callback)
	{
		HSPLog.Debug(string.Format("Query following list. Type : {0}, index : {1}, count : {2}", type, index, count));

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_queryFollowingList((int)type, index, count, key);
	}

	public static void QueryMatesLimitCount(HSPAmigoMatesCountCB callback)
	{
		HSPLog.Debug("Query mates limit count");

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_queryMatesLimitCount(key);
	}

	public static void RequestSetSocialPoint(SocialPointType type, long memberNo, long socialPoint, HSPAmigoCB callback)
	{
		HSPLog.Debug(string.Format("Set social point. Type : {0}, member no : {1}, point : {2}", type, memberNo, socialPoint));

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_requestSetSocialPoint((int)type, memberNo, socialPoint, key);
	}

	public static void QuerySocialPoint(long memberNo, HSPAmigoQuerySocialPointCB callback)
	{
		HSPLog.Debug("Query social point. Member no : " + memberNo);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_querySocialPoint(memberNo, key);
	}

	public static void RequestSetExtraData(long memberNo, string extraData, HSPAmigoCB callback)
	{
		HSPLog.Debug("Set extra data. Member no : " + memberNo);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_requestSetExtraData(memberNo, extraData, key);
	}

	public static void QueryExtraData(long memberNo, HSPAmigoQueryExtraDataCB callback)
	{
		HSPLog.Debug("Query extra data. Member no : " + memberNo);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_amigo_queryExtraData(memberNo, key);
	}
}
