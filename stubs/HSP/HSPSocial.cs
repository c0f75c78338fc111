// Stand-in for the HSP SDK's HSPSocial (not in the tree): member numbers and identity-provider ids
// of members, and friends at global identity providers. Replies come to the social handlers of
// HSPUnityPluginController.cs and .2.cs, which also answer the callback types below that no
// request of this class uses.
using System.Collections.Generic;

using NE.Hsp;

public class HSPSocial
{
	public enum GlobalIdp
	{
		GLOBAL_IDP_FACEBOOK,
		GLOBAL_IDP_GINGAGINGA,
		GLOBAL_IDP_GOOGLE
	}

	public interface HSPQueryHSPMemberNosCB
	{
		void onHSPMemberNosReceive(Dictionary<string, long> memberNoDic, HSPResult result);
	}

	public interface HSPQueryIdpIdsCB
	{
		void onOauthIDsReceive(Dictionary<long, string> idpIdDic, HSPResult result);
	}

	public interface HSPLoadFriendsCB
	{
		void onCompletion(List<SocialFriendProfile> friendProfileList, HSPResult result);
	}

	public interface HSPFollowMembersCB
	{
		void OnMembersFollow(List<long> memberNos, HSPResult result);
	}

	public interface HSPBlockMembersCB
	{
		void OnMembersBlock(List<long> memberNos, HSPResult result);
	}

	public interface HSPUnfollowMembersCB
	{
		void OnMembersUnfollow(HSPResult result);
	}

	public interface HSPUnblockMembersCB
	{
		void OnMembersUnblock(HSPResult result);
	}

	public interface HSPQueryFollowingMemberCountCB
	{
		void OnMemberCountReceive(int memberCount, HSPResult result);
	}

	public interface HSPQueryBlockingMemberCountCB
	{
		void OnMemberCountReceive(int memberCount, HSPResult result);
	}

	public interface HSPQueryFollowingMembersCB
	{
		void OnMembersReceive(List<long> memberNos, HSPResult result);
	}

	public interface HSPQueryBlockingMembersCB
	{
		void OnMembersReceive(List<long> memberNos, HSPResult result);
	}

	public interface HSPQueryFollowersCB
	{
		void OnMembersReceive(List<long> memberNos, HSPResult result);
	}

	public interface HSPQueryMembersRecommendedCB
	{
		void OnMembersReceive(List<long> memberNos, HSPResult result);
	}

	public interface HSPQueryMembersWithNicknameCB
	{
		void OnMembersReceive(List<long> memberNos, HSPResult result);
	}

	public interface HSPQueryMembersPlayedGameCB
	{
		void OnMembersReceive(List<long> memberNos, HSPResult result);
	}

	public interface HSPQueryFollowingMembersPlayedGameCB
	{
		void OnMembersReceive(List<long> memberNos, HSPResult result);
	}

	public interface HSPQueryFollowingMemberIDsCB
	{
		void OnMemberIDsReceive(List<long> memberNos, List<string> memberIDs, HSPResult result);
	}

	public interface HSPSendRecommendingSMSCB
	{
		void OnSMSSend(HSPResult result);
	}

	public interface HSPSendRecommendingEmailCB
	{
		void OnEmailSend(HSPResult result);
	}

	public static void QueryHSPMemberNos(List<string> idpIds, HSPQueryHSPMemberNosCB callback)
	{
		HSPLog.Debug("Query HSP member nos. Id count : " + idpIds.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_social_queryHSPMemberNos(idpIds.ToArray(), key);
	}

	public static void QueryIdpIds(List<long> memberNos, HSPQueryIdpIdsCB callback)
	{
		HSPLog.Debug("Query idp ids. Member count : " + memberNos.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_social_queryIdpIds(memberNos.ToArray(), key);
	}

	public static void LoadFriends(GlobalIdp idp, int index, int count, HSPLoadFriendsCB callback)
	{
		HSPLog.Debug(string.Format("Load friends. Idp : {0}, index : {1}, count : {2}", idp, index, count));

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_social_loadFriends((int)idp, index, count, key);
	}
}
