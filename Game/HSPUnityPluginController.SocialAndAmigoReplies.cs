/*
 * Turns reply strings for social and Amigo requests into typed results and hands each result to
 * the callback registered for that request. Every handler follows one pattern. It reads an int
 * callback id from res, looks the id up in HSPCallbackHandler and casts it to the expected
 * callback type, then reads the payload fields in a fixed order. It reads an int result code last,
 * wraps it in HSPResult, logs success or failure, calls the callback and then unregisters the id.
 * The handlers keep no state of their own, and the only shared state is the HSPCallbackHandler
 * registry. Every read goes through the same ref string, so each handler's read order is that
 * reply's layout and must match the sender.
 */
using UnityEngine;
using System.Collections.Generic;
using NE.Hsp;
using static HSPAmigo;
using static HSPSocial;

public partial class HSPUnityPluginController : MonoBehaviour {
	/// <summary>
	/// Reply layout: callback id (int), entry count (int), then count pairs of idpNo (long) and
	/// oauthId (string), then the result code (int). With a count of 2 that is 1+1+4+1 = 7 reads.
	/// </summary>
	public void hsp_social_queryIdpIds_onOauthIDsReceive(string res) {
		int callbackId = -1;
		// The id is consumed before anything else, so the payload reads that follow start at the
		// count.
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		// The as-cast yields null both when nothing is registered under the id and when the
		// registered callback is of another type. In either case the reply is dropped unparsed and
		// the entry stays registered.
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPQueryIdpIdsCB;
		if (cb != null) {
			int idpIdsCount = 0;
			// Read only after a matching callback is found, since a reply that is dropped needs no
			// payload parsing.
			HSPUnityPlugin.GetIntValue(ref res, ref idpIdsCount);
			
			// Keyed by idpNo, so Dictionary.Add throws ArgumentException if the reply lists the
			// same idpNo twice. The throw happens before the callback runs and before the id is
			// unregistered.
			var oauthIds = new System.Collections.Generic.Dictionary<long, string>();
			
			// A count of zero or less skips the loop, and the callback gets an empty dictionary.
			for (int i=0; i<idpIdsCount; ++i) {
				long idpNo = 0;
				string oauthId = string.Empty;
				
				// Within each pair the long is read before the string; swapping these reads would
				// misalign every later field, including the result code.
				HSPUnityPlugin.GetLongValue(ref res, ref idpNo);
				HSPUnityPlugin.GetStringValue(ref res, ref oauthId);
				
				oauthIds.Add(idpNo, oauthId);
			}
			
			// The result code trails the payload, so entries are parsed before success is known
			// and are passed along even on failure.
			int resultCode = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref resultCode);
			var result = new HSPResult(resultCode);
			
			cb.onOauthIDsReceive(oauthIds, result);
			// Unregistering only after the callback returns means an exception thrown inside
			// onOauthIDsReceive leaves the id registered.
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}


	/// <summary>
	/// Reply layout: callback id, friend count, count member numbers, result code. Member numbers
	/// here are read as int, unlike the long member numbers in the Amigo handlers, so each entry
	/// must use the width the sender writes for this reply.
	/// </summary>
	public void hsp_social_loadFriends_onCompletion(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPLoadFriendsCB;
		if (cb != null) {
			
			var friendsList = new List<SocialFriendProfile>();
			
			int friendsCount = 0;
			int resultCode = 0;
			
			// The count comes right after the callback id; a count of 3 means three int reads
			// before the result code.
			HSPUnityPlugin.GetIntValue(ref res, ref friendsCount);
			
			for (int i=0; i<friendsCount; ++i) {
				int targetMemberNo = 0;
				HSPUnityPlugin.GetIntValue(ref res, ref targetMemberNo);
				// Each profile is built from the member number alone, because the reply carries no
				// other per-friend field.
				SocialFriendProfile fProfile = new SocialFriendProfile(targetMemberNo);
				friendsList.Add(fProfile);
			} // for
			
			// Read after the loop, because the code sits behind the last friend entry.
			HSPUnityPlugin.GetIntValue(ref res, ref resultCode);
			
			var result = new HSPResult(resultCode);
			
			// Logging is the only thing that branches on the result; the list goes to onCompletion
			// either way.
			if (result.IsSuccess()) {
				HSPLog.Debug("Load friends success");
				HSPLog.Debug( string.Format ("Friends count : {0}", friendsCount) );
			} else {
				// {0:x} prints the code in lowercase hexadecimal, so a code of 255 logs as ff.
				HSPLog.Debug ( string.Format ("Failed to load friends. Err code : {0:x}", result.GetCode()) );
			}
			
			cb.onCompletion(friendsList, result);
			
			// Removal happens only on this path, after onCompletion returns.
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}


	#region Amigo events
	/// <summary>
	/// Relation-result layout: callback id, count, then count triples of memberNo (long),
	/// OpponentMemberNo (long) and result (int), then the status code. A count of 2 means 1+1+6+1 =
	/// 9 reads. The accept, reject, dismiss, delete-proposal, block, set-followers and
	/// dismiss-followers handlers below read this same layout.
	/// </summary>
	public void hsp_amigo_proposeMates_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		// A callback registered under this id with a type other than HSPAmigoRelationResultCB is
		// skipped without being unregistered.
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoRelationResultCB;
		if (cb != null) {
			var ResultList = new List<HSPAmigoRelationResult>();
			
			int resultCount = 0;
			int resultStatus = 0;
			
			// The count must be read before the loop, because it alone decides how many triples
			// follow.
			HSPUnityPlugin.GetIntValue(ref res, ref resultCount);
			
			// No bound is checked beyond the count itself. With zero the callback receives an
			// empty list.
			for (int i=0; i<resultCount; i++) {
				long memberNo = 0;
				long OpponentMemberNo = 0;
				int result = 0;
				
				// Order within a triple is member, opponent, result. The two longs cannot be told
				// apart by type, so swapping them would silently exchange the members rather than
				// misalign the reply.
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				HSPUnityPlugin.GetLongValue(ref res, ref OpponentMemberNo);
				HSPUnityPlugin.GetIntValue(ref res, ref result);
				
				// The int is cast straight to RelationResultType. C# enum casts do not validate,
				// so a value with no named member is passed through unchanged.
				HSPAmigoRelationResult relationResult = new HSPAmigoRelationResult {
					MemberNo = memberNo,
					OpponentMemberNo = OpponentMemberNo,
					Result = (RelationResultType) result
				};
				
				ResultList.Add(relationResult);
				
			}
			
			// Status is read only after all triples, so the count must match the number of triples
			// the sender wrote for this read to land on the status.
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			// The code is wrapped before logging so IsSuccess and GetCode are the single place
			// that interprets it.
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Propose mates success");
			} else {
				HSPLog.Debug ( string.Format ("Failed to propose mates. Err code : {0:x}", status.GetCode()) );
			}
			
			// The list and status arrive together. Callers must check status, because entries
			// parsed before a failure status are still delivered.
			cb.OnReceive(ResultList, status);
			
			// Removal happens only after OnReceive returns.
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}
	
	/// <summary>
	/// Same layout and flow as hsp_amigo_proposeMates_onReceive; only the log text differs.
	/// </summary>
	public void hsp_amigo_acceptMates_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoRelationResultCB;
		if (cb != null) {
			var ResultList = new List<HSPAmigoRelationResult>();
			
			int resultCount = 0;
			int resultStatus = 0;
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultCount);
			
			for (int i=0; i<resultCount; i++) {
				long memberNo = 0;
				long OpponentMemberNo = 0;
				int result = 0;
				
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				HSPUnityPlugin.GetLongValue(ref res, ref OpponentMemberNo);
				HSPUnityPlugin.GetIntValue(ref res, ref result);
				
				HSPAmigoRelationResult relationResult = new HSPAmigoRelationResult {
					MemberNo = memberNo,
					OpponentMemberNo = OpponentMemberNo,
					Result = (RelationResultType) result
				};
				
				ResultList.Add(relationResult);
				
			}
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Accept mates success");
			} else {
				HSPLog.Debug ( string.Format ("Failed to accept mates. Err code : {0:x}", status.GetCode()) );
			}
			
			cb.OnReceive(ResultList, status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}
	
	/// <summary>
	/// Same relation-result layout and flow as hsp_amigo_proposeMates_onReceive, with
	/// reject-specific log text.
	/// </summary>
	public void hsp_amigo_rejectMates_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoRelationResultCB;
		if (cb != null) {
			var ResultList = new List<HSPAmigoRelationResult>();
			
			int resultCount = 0;
			int resultStatus = 0;
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultCount);
			
			for (int i=0; i<resultCount; i++) {
				long memberNo = 0;
				long OpponentMemberNo = 0;
				int result = 0;
				
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				HSPUnityPlugin.GetLongValue(ref res, ref OpponentMemberNo);
				HSPUnityPlugin.GetIntValue(ref res, ref result);
				
				HSPAmigoRelationResult relationResult = new HSPAmigoRelationResult {
					MemberNo = memberNo,
					OpponentMemberNo = OpponentMemberNo,
					Result = (RelationResultType) result
				};
				
				ResultList.Add(relationResult);
				
			}
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Reject mates success");
			} else {
				HSPLog.Debug ( string.Format ("Failed to reject mates. Err code : {0:x}", status.GetCode()) );
			}
			
			cb.OnReceive(ResultList, status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}
	
	/// <summary>
	/// Same relation-result layout and flow as hsp_amigo_proposeMates_onReceive, with
	/// dismiss-specific log text.
	/// </summary>
	public void hsp_amigo_dismissMates_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoRelationResultCB;
		if (cb != null) {
			var ResultList = new List<HSPAmigoRelationResult>();
			
			int resultCount = 0;
			int resultStatus = 0;
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultCount);
			
			for (int i=0; i<resultCount; i++) {
				long memberNo = 0;
				long OpponentMemberNo = 0;
				int result = 0;
				
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				HSPUnityPlugin.GetLongValue(ref res, ref OpponentMemberNo);
				HSPUnityPlugin.GetIntValue(ref res, ref result);
				
				HSPAmigoRelationResult relationResult = new HSPAmigoRelationResult {
					MemberNo = memberNo,
					OpponentMemberNo = OpponentMemberNo,
					Result = (RelationResultType) result
				};
				
				ResultList.Add(relationResult);
				
			}
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Dismiss mates success");
			} else {
				HSPLog.Debug ( string.Format ("Failed to dismiss mates. Err code : {0:x}", status.GetCode()) );
			}

			cb.OnReceive(ResultList, status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}

	/// <summary>
	/// Same relation-result layout and flow as hsp_amigo_proposeMates_onReceive, with log text for
	/// deleting a proposal.
	/// </summary>
	public void hsp_amigo_deleteMatesProposal_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoRelationResultCB;
		if (cb != null) {
			var ResultList = new List<HSPAmigoRelationResult>();
			
			int resultCount = 0;
			int resultStatus = 0;
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultCount);
			
			for (int i=0; i<resultCount; i++) {
				long memberNo = 0;
				long OpponentMemberNo = 0;
				int result = 0;
				
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				HSPUnityPlugin.GetLongValue(ref res, ref OpponentMemberNo);
				HSPUnityPlugin.GetIntValue(ref res, ref result);
				
				HSPAmigoRelationResult relationResult = new HSPAmigoRelationResult {
					MemberNo = memberNo,
					OpponentMemberNo = OpponentMemberNo,
					Result = (RelationResultType) result
				};
				
				ResultList.Add(relationResult);
				
			}
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Delete mates proposal success");
			} else {
				HSPLog.Debug ( string.Format ("Failed to delete mates proposal. Err code : {0:x}", status.GetCode()) );
			}
			
			cb.OnReceive(ResultList, status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}
	
	/// <summary>
	/// Same relation-result layout and flow as hsp_amigo_proposeMates_onReceive, with
	/// block-specific log text.
	/// </summary>
	public void hsp_amigo_blockMates_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoRelationResultCB;
		if (cb != null) {
			var ResultList = new List<HSPAmigoRelationResult>();
			
			int resultCount = 0;
			int resultStatus = 0;
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultCount);
			
			for (int i=0; i<resultCount; i++) {
				long memberNo = 0;
				long OpponentMemberNo = 0;
				int result = 0;
				
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				HSPUnityPlugin.GetLongValue(ref res, ref OpponentMemberNo);
				HSPUnityPlugin.GetIntValue(ref res, ref result);
				
				HSPAmigoRelationResult relationResult = new HSPAmigoRelationResult {
					MemberNo = memberNo,
					OpponentMemberNo = OpponentMemberNo,
					Result = (RelationResultType) result
				};
				
				ResultList.Add(relationResult);
				
			}
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Block mates success");
			} else {
				HSPLog.Debug ( string.Format ("Failed to block mates. Err code : {0:x}", status.GetCode()) );
			}
			
			cb.OnReceive(ResultList, status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}
	
	/// <summary>
	/// Count reply layout: callback id, count as a long, status code, with no list and no loop. The
	/// Amigo mates count and blocking members count handlers below read this same layout into an
	/// HSPAmigoMatesCountCB.
	/// </summary>
	public void hsp_amigo_queryProposedMatesCount_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoMatesCountCB;
		if (cb != null) {
			long count = 0;
			int resultStatus = 0;
			
			// The count is read as long, not as an int like the list counts, and it must precede
			// the status read.
			HSPUnityPlugin.GetLongValue(ref res, ref count);
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Query proposed mates count success");
				HSPLog.Debug( string.Format ("Proposed mates count : {0}", count) );
			} else {
				HSPLog.Debug ( string.Format ("Failed to query amigo mates count. Err code : {0:x}", status.GetCode()) );
			}
			
			// The count is passed even when the status reports failure, so it is then whatever
			// value the reply carried.
			cb.OnReceive(count, status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}
	
	/// <summary>
	/// Member list layout: callback id, count (int), count member numbers (long), status code. A
	/// count of 3 takes 1+1+3+1 = 6 reads. The Amigo mates and blocking members handlers below read
	/// the same layout into an HSPAmigoMatesCB.
	/// </summary>
	public void hsp_amigo_queryProposedMates_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoMatesCB;
		if (cb != null) {
			var memberNoList = new List<long>();
			int resultCount = 0;
			int resultStatus = 0;
			
			// The header count is an int even though each member number it counts is a long.
			HSPUnityPlugin.GetIntValue(ref res, ref resultCount);
			
			for (int i=0; i<resultCount; i++) {
				long memberNo = 0;
				
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				
				memberNoList.Add(memberNo);
			}
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Query proposed mates success");
				// Logs the count from the reply header, which equals the list length when it is
				// not negative.
				HSPLog.Debug( string.Format ("Member no count : {0}", resultCount) );
			} else {
				HSPLog.Debug ( string.Format ("Failed to query proposed mates. Err code : {0:x}", status.GetCode()) );
			}
			
			// The member numbers are delivered in reply order; the loop neither sorts nor removes
			// duplicates.
			cb.OnReceive(memberNoList, status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}
	
	/// <summary>
	/// Same flow and long count layout as hsp_amigo_queryProposedMatesCount_onReceive.
	/// </summary>
	public void hsp_amigo_queryAmigoMatesCount_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoMatesCountCB;
		if (cb != null) {
			long count = 0;
			int resultStatus = 0;
			
			HSPUnityPlugin.GetLongValue(ref res, ref count);
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Query amigo mates count success");
				HSPLog.Debug( string.Format ("Amigo mates count : {0}", count) );
			} else {
				HSPLog.Debug ( string.Format ("Failed to query amigo mates count. Err code : {0:x}", status.GetCode()) );
			}
			
			cb.OnReceive(count, status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}
	
	/// <summary>
	/// Same layout and flow as hsp_amigo_queryProposedMates_onReceive.
	/// </summary>
	public void hsp_amigo_queryAmigoMates_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoMatesCB;
		if (cb != null) {
			var memberNoList = new List<long>();
			int resultCount = 0;
			int resultStatus = 0;
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultCount);
			
			for (int i=0; i<resultCount; i++) {
				long memberNo = 0;
				
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				
				memberNoList.Add(memberNo);
			}
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Query amigo mates success");
				HSPLog.Debug( string.Format ("Member no count : {0}", resultCount) );
			} else {
				HSPLog.Debug ( string.Format ("Failed to query amigo mates. Err code : {0:x}", status.GetCode()) );
			}
			
			cb.OnReceive(memberNoList, status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}
	
	/// <summary>
	/// Same flow and long count layout as hsp_amigo_queryProposedMatesCount_onReceive.
	/// </summary>
	public void hsp_amigo_queryAmigoBlockingMembersCount_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoMatesCountCB;
		if (cb != null) {
			long count = 0;
			int resultStatus = 0;
			
			HSPUnityPlugin.GetLongValue(ref res, ref count);
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Query amigo blocking members count success");
				HSPLog.Debug( string.Format ("Amigo blocking members count : {0}", count) );
			} else {
				HSPLog.Debug ( string.Format ("Failed to query amigo blocking members count. Err code : {0:x}", status.GetCode()) );
			}
			
			cb.OnReceive(count, status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}
	
	/// <summary>
	/// Same layout and flow as hsp_amigo_queryProposedMates_onReceive.
	/// </summary>
	public void hsp_amigo_queryAmigoBlockingMembers_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoMatesCB;
		if (cb != null) {
			var memberNoList = new List<long>();
			int resultCount = 0;
			int resultStatus = 0;
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultCount);
			
			for (int i=0; i<resultCount; i++) {
				long memberNo = 0;
				
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				
				memberNoList.Add(memberNo);
			}
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Query amigo blocking members success");
				HSPLog.Debug( string.Format ("Member no count : {0}", resultCount) );
			} else {
				HSPLog.Debug ( string.Format ("Failed to query amigo blocking members. Err code : {0:x}", status.GetCode()) );
			}
			
			cb.OnReceive(memberNoList, status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}
	
	/// <summary>
	/// Relation info layout: callback id, count, then per entry groupId (string), memberNo (long),
	/// OpponentMemberNo (long), relation code (int), socialPoint (long), extraData (string) and
	/// regDate (string), then the status code. Three entries take 1+1+21+1 = 24 reads.
	/// hsp_amigo_queryRelationsAll_onReceive reads the identical layout.
	/// </summary>
	public void hsp_amigo_queryRelations_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		// Relation queries use HSPAmigoRelationsCB, not the relation-result callback type, so a
		// callback registered with the other type is skipped here.
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoRelationsCB;
		if (cb != null) {
			var RelationInfoList = new List<HSPAmigoRelationInfo>();
			
			int resultCount = 0;
			int resultStatus = 0;
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultCount);
			
			for (int i=0; i<resultCount; i++) {
				string groupId = null;
				long memberNo = 0;
				long OpponentMemberNo = 0;
				int relationCode = 0;
				long socialPoint = 0;
				string extraData = null;
				string regDate = null;
				
				// The seven reads must keep this exact order. With three strings and three longs
				// per entry, a swap within one type would not shift the layout but would put
				// values into the wrong fields.
				HSPUnityPlugin.GetStringValue(ref res, ref groupId);
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				HSPUnityPlugin.GetLongValue(ref res, ref OpponentMemberNo);
				HSPUnityPlugin.GetIntValue(ref res, ref relationCode);
				HSPUnityPlugin.GetLongValue(ref res, ref socialPoint);
				HSPUnityPlugin.GetStringValue(ref res, ref extraData);
				HSPUnityPlugin.GetStringValue(ref res, ref regDate);
				
				// relationCode is cast to RelationCode without validation, and regDate stays the
				// raw string from the reply rather than a parsed date.
				HSPAmigoRelationInfo relationInfo = new HSPAmigoRelationInfo {
					GroudId = groupId,
					MemberNo = memberNo,
					OpponentMemberNo = OpponentMemberNo,
					Code = (RelationCode) relationCode,
					SocialPoint = socialPoint,
					ExtraData = extraData,
					RegDate = regDate
				};
				
				RelationInfoList.Add(relationInfo);
				
			}
			
			// The status follows the last entry's regDate string.
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Query relations success");
				HSPLog.Debug( string.Format ("Relation info count : {0}", resultCount) );
			} else {
				HSPLog.Debug ( string.Format ("Failed to query relations. Err code : {0:x}", status.GetCode()) );
			}
			
			// Entries parsed before a failure status still reach OnReceive.
			cb.OnReceive(RelationInfoList, status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}
	
	/// <summary>
	/// Result-only layout: the callback id is followed directly by the status code, with no
	/// payload. hsp_amigo_requestSetExtraData_onResult reads the same two values into an
	/// HSPAmigoCB.
	/// </summary>
	public void hsp_amigo_requestSetSocialPoint_onResult(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoCB;
		if (cb != null) {
			int resultStatus = 0;
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Set social point success");
			} else {
				HSPLog.Debug ( string.Format ("Failed to set social point. Err code : {0:x}", status.GetCode()) );
			}
			
			// OnResult receives only the status because this reply has no data.
			cb.OnResult(status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}		
	}
	
	/// <summary>
	/// Layout: callback id, social point (long), status code.
	/// </summary>
	public void hsp_amigo_querySocialPoint_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoQuerySocialPointCB;
		if (cb != null) {
			long socialPoint = 0;
			int resultStatus = 0;
			
			// The point must be read before the status, since it sits between the id and the code.
			HSPUnityPlugin.GetLongValue(ref res, ref socialPoint);
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Query social point success");
			} else {
				HSPLog.Debug ( string.Format ("Failed to query social point. Err code : {0:x}", status.GetCode()) );
			}
			
			// The point is delivered alongside the status even when the status reports failure.
			cb.OnReceive(socialPoint, status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}		
	}
	
	/// <summary>
	/// Same two-value layout and flow as hsp_amigo_requestSetSocialPoint_onResult.
	/// </summary>
	public void hsp_amigo_requestSetExtraData_onResult(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoCB;
		if (cb != null) {
			int resultStatus = 0;
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Set extra data success");
			} else {
				HSPLog.Debug ( string.Format ("Failed to set extra data. Err code : {0:x}", status.GetCode()) );
			}
			
			cb.OnResult(status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}		
	}
	
	/// <summary>
	/// Layout: callback id, extra data (string), status code.
	/// </summary>
	public void hsp_amigo_queryExtraData_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoQueryExtraDataCB;
		if (cb != null) {
			string extraData = null;
			int resultStatus = 0;
			
			// The string is read before the status, mirroring the long read in
			// hsp_amigo_querySocialPoint_onReceive.
			HSPUnityPlugin.GetStringValue(ref res, ref extraData);
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Query extra data success");
			} else {
				HSPLog.Debug ( string.Format ("Failed to query extra data. Err code : {0:x}", status.GetCode()) );
			}
			
			// The extra data is passed together with the status, so callers must check the status
			// before using it.
			cb.OnReceive(extraData, status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}		
	}
	
	/// <summary>
	/// Same layout and flow as hsp_amigo_queryRelations_onReceive; only the log text differs.
	/// </summary>
	public void hsp_amigo_queryRelationsAll_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoRelationsCB;
		if (cb != null) {
			var RelationInfoList = new List<HSPAmigoRelationInfo>();
			
			int resultCount = 0;
			int resultStatus = 0;
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultCount);
			
			for (int i=0; i<resultCount; i++) {
				string groupId = null;
				long memberNo = 0;
				long OpponentMemberNo = 0;
				int relationCode = 0;
				long socialPoint = 0;
				string extraData = null;
				string regDate = null;
				
				HSPUnityPlugin.GetStringValue(ref res, ref groupId);
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				HSPUnityPlugin.GetLongValue(ref res, ref OpponentMemberNo);
				HSPUnityPlugin.GetIntValue(ref res, ref relationCode);
				HSPUnityPlugin.GetLongValue(ref res, ref socialPoint);
				HSPUnityPlugin.GetStringValue(ref res, ref extraData);
				HSPUnityPlugin.GetStringValue(ref res, ref regDate);
				
				HSPAmigoRelationInfo relationInfo = new HSPAmigoRelationInfo {
					GroudId = groupId,
					MemberNo = memberNo,
					OpponentMemberNo = OpponentMemberNo,
					Code = (RelationCode) relationCode,
					SocialPoint = socialPoint,
					ExtraData = extraData,
					RegDate = regDate
				};
				
				RelationInfoList.Add(relationInfo);
				
			}
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Query relation all success");
				HSPLog.Debug( string.Format ("Relation info count : {0}", resultCount) );
			} else {
				HSPLog.Debug ( string.Format ("Failed to query relation all. Err code : {0:x}", status.GetCode()) );
			}
			
			cb.OnReceive(RelationInfoList, status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}
	
	/// <summary>
	/// Same relation-result layout as hsp_amigo_proposeMates_onReceive, read into an
	/// HSPAmigoRelationResultCB.
	/// </summary>
	public void hsp_amigo_requestSetFollowers_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoRelationResultCB;
		if (cb != null) {
			var ResultList = new List<HSPAmigoRelationResult>();
			
			int resultCount = 0;
			int resultStatus = 0;
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultCount);
			
			for (int i=0; i<resultCount; i++) {
				long memberNo = 0;
				long OpponentMemberNo = 0;
				int result = 0;
				
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				HSPUnityPlugin.GetLongValue(ref res, ref OpponentMemberNo);
				HSPUnityPlugin.GetIntValue(ref res, ref result);
				
				HSPAmigoRelationResult relationResult = new HSPAmigoRelationResult {
					MemberNo = memberNo,
					OpponentMemberNo = OpponentMemberNo,
					Result = (RelationResultType) result
				};
				
				ResultList.Add(relationResult);
				
			}
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Set followers success");
			} else {
				HSPLog.Debug ( string.Format ("Failed to set followers. Err code : {0:x}", status.GetCode()) );
			}
			
			cb.OnReceive(ResultList, status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}
	
	/// <summary>
	/// Same relation-result layout and flow as hsp_amigo_proposeMates_onReceive, with log text for
	/// dismissing followers.
	/// </summary>
	public void hsp_amigo_dismissFollowers_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);
		
		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigoRelationResultCB;
		if (cb != null) {
			var ResultList = new List<HSPAmigoRelationResult>();
			
			int resultCount = 0;
			int resultStatus = 0;
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultCount);
			
			for (int i=0; i<resultCount; i++) {
				long memberNo = 0;
				long OpponentMemberNo = 0;
				int result = 0;
				
				HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
				HSPUnityPlugin.GetLongValue(ref res, ref OpponentMemberNo);
				HSPUnityPlugin.GetIntValue(ref res, ref result);
				
				HSPAmigoRelationResult relationResult = new HSPAmigoRelationResult {
					MemberNo = memberNo,
					OpponentMemberNo = OpponentMemberNo,
					Result = (RelationResultType) result
				};
				
				ResultList.Add(relationResult);
				
			}
			
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			
			var status = new HSPResult(resultStatus);
			
			if (status.IsSuccess()) {
				HSPLog.Debug("Dismiss followers success");
			} else {
				HSPLog.Debug ( string.Format ("Failed to dismiss followers. Err code : {0:x}", status.GetCode()) );
			}
			
			cb.OnReceive(ResultList, status);
			
			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}
	#endregion

} // HSPUnityPluginController
