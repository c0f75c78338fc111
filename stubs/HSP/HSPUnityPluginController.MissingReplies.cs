// Stand-in for the missing part of the HSP SDK's reply side (not rebuilt): the reply handlers of
// HSPUnityPluginController that the first commit lacks, written in the style of its handlers
// (Game/HSPUnityPluginController*.cs). Each reads the reply string front to back: callback
// code first, then the fields in the order the platform wrote them, the result code last.
using System;
using System.Collections.Generic;
using NE.Hsp;

public partial class HSPUnityPluginController
{
	#region Core events
	/// <summary>
	/// Reply layout: callback code, is-playable flag (int, 1 = playable), result code.
	/// </summary>
	public void hsp_core_login_onLogin(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPCore.HSPLoginCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPCore.HSPLoginCB;
		if(callback != null) {
			int isPlayable = 0;
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref isPlayable);
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Login success");
			} else {
				HSPLog.Debug(string.Format("Failed to login. Err code : {0:x}", result.GetCode()));
			}
			callback.OnLogin(result, isPlayable != 0);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, result code.
	/// </summary>
	public void hsp_core_logout_onLogout(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPCore.HSPLogoutCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPCore.HSPLogoutCB;
		if(callback != null) {
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Logout success");
			} else {
				HSPLog.Debug(string.Format("Failed to logout. Err code : {0:x}", result.GetCode()));
			}
			callback.OnLogout(result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, result code.
	/// </summary>
	public void hsp_core_suspend_onSuspend(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPCore.HSPSuspendCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPCore.HSPSuspendCB;
		if(callback != null) {
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Suspend success");
			} else {
				HSPLog.Debug(string.Format("Failed to suspend. Err code : {0:x}", result.GetCode()));
			}
			callback.OnSuspend(result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, result code.
	/// </summary>
	public void hsp_core_resetAccount_onAccountReset(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPCore.HSPResetAccountCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPCore.HSPResetAccountCB;
		if(callback != null) {
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Reset account success");
			} else {
				HSPLog.Debug(string.Format("Failed to reset account. Err code : {0:x}", result.GetCode()));
			}
			callback.OnAccountReset(result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, result code.
	/// </summary>
	public void hsp_core_withdrawAccount_onAccountWithdraw(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPCore.HSPWithdrawAccountCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPCore.HSPWithdrawAccountCB;
		if(callback != null) {
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Withdraw account success");
			} else {
				HSPLog.Debug(string.Format("Failed to withdraw account. Err code : {0:x}", result.GetCode()));
			}
			callback.OnAccountWithdraw(result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, result code. Serves both mappings that report no member number.
	/// </summary>
	public void hsp_core_requestMappingToAccount_onIdpIDMap(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPCore.HSPRequestMappingToAccountCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPCore.HSPRequestMappingToAccountCB;
		if(callback != null) {
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Mapping to account success");
			} else {
				HSPLog.Debug(string.Format("Failed to map to account. Err code : {0:x}", result.GetCode()));
			}
			callback.OnIdpIDMap(result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Same layout as the mapping without a type.
	/// </summary>
	public void hsp_core_requestMappingToAccountByType_onIdpIDMap(string res) {
		hsp_core_requestMappingToAccount_onIdpIDMap(res);
	}

	/// <summary>
	/// Reply layout: callback code, the member number held before the mapping (long), result code.
	/// </summary>
	public void hsp_core_requestMappingToAccountByTypeOverwrite_onIdpIDMap(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPCore.HSPReMappingAndMemberNoCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPCore.HSPReMappingAndMemberNoCB;
		if(callback != null) {
			long prevMemberNo = 0;
			int result_Code = 0;
			HSPUnityPlugin.GetLongValue(ref res, ref prevMemberNo);
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Mapping to account success");
			} else {
				HSPLog.Debug(string.Format("Failed to map to account. Err code : {0:x}", result.GetCode()));
			}
			callback.OnIdpIDMap(result, prevMemberNo);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, server time in seconds since 1970-01-01 UTC (long), result code.
	/// </summary>
	public void hsp_core_requestServerUTC_onServerUTCReceive(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPCore.HSPRequestServerUTCCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPCore.HSPRequestServerUTCCB;
		if(callback != null) {
			long seconds = 0;
			int result_Code = 0;
			HSPUnityPlugin.GetLongValue(ref res, ref seconds);
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Request server UTC success");
			} else {
				HSPLog.Debug(string.Format("Failed to request server UTC. Err code : {0:x}", result.GetCode()));
			}
			callback.OnServerUTCReceive(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds), result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, result code.
	/// </summary>
	public void hsp_core_requestChangeGuestMemberNo_onChangeGuestMemberNo(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPCore.HSPRequestChangeGuestMemberNoCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPCore.HSPRequestChangeGuestMemberNoCB;
		if(callback != null) {
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Change guest member number success");
			} else {
				HSPLog.Debug(string.Format("Failed to change guest member number. Err code : {0:x}", result.GetCode()));
			}
			callback.OnChangeGuestMemberNo(result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}
	#endregion

	#region Facebook events
	/// <summary>
	/// Reply layout: callback code, result code.
	/// </summary>
	public void hsp_facebook_sendAppRequest_onAppRequestSend(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPFacebook.HSPFacebookSendAppRequestCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPFacebook.HSPFacebookSendAppRequestCB;
		if(callback != null) {
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Send app request success");
			} else {
				HSPLog.Debug(string.Format("Failed to send app request. Err code : {0:x}", result.GetCode()));
			}
			callback.OnAppRequestSend(result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}
	#endregion

	#region Coin(Hangame JP) events
	/// <summary>
	/// Reply layout: callback code, coin data number (-1 when there is none), result code. The charge
	/// and the use replies read the same layout.
	/// </summary>
	public void hsp_coin_jp_requestChargeCoin_onCoin(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPCoinJp.HSPCoinCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPCoinJp.HSPCoinCB;
		if(callback != null) {
			int dataNum = -1;
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref dataNum);
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPCoinData coinData = null;
			if(dataNum != -1) {
				coinData = new HSPCoinData(dataNum);
			}
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Coin request success");
			} else {
				HSPLog.Debug(string.Format("Failed to request coin. Err code : {0:x}", result.GetCode()));
			}
			callback.onCoin(coinData, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Same layout as the charge reply.
	/// </summary>
	public void hsp_coin_jp_requestUseCoin_onCoin(string res) {
		hsp_coin_jp_requestChargeCoin_onCoin(res);
	}

	/// <summary>
	/// Reply layout: callback code, the four charge balances and the total (long each), reserved
	/// string, result code.
	/// </summary>
	public void hsp_coin_jp_queryCoinBalance_onQueryCoinBalance(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPCoinJp.HSPQueryCoinBalanceCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPCoinJp.HSPQueryCoinBalanceCB;
		if(callback != null) {
			long chrg1Bal = 0, chrg2Bal = 0, chrg3Bal = 0, chrg4Bal = 0, totalBal = 0;
			string reserved = null;
			int result_Code = 0;
			HSPUnityPlugin.GetLongValue(ref res, ref chrg1Bal);
			HSPUnityPlugin.GetLongValue(ref res, ref chrg2Bal);
			HSPUnityPlugin.GetLongValue(ref res, ref chrg3Bal);
			HSPUnityPlugin.GetLongValue(ref res, ref chrg4Bal);
			HSPUnityPlugin.GetLongValue(ref res, ref totalBal);
			HSPUnityPlugin.GetStringValue(ref res, ref reserved);
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Query coin balance success");
			} else {
				HSPLog.Debug(string.Format("Failed to query coin balance. Err code : {0:x}", result.GetCode()));
			}
			callback.onQueryCoinBalance(chrg1Bal, chrg2Bal, chrg3Bal, chrg4Bal, totalBal, reserved, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, history count, that many history numbers, reserved string,
	/// result code.
	/// </summary>
	public void hsp_coin_jp_queryChargeCoinHistory_onQueryChargeCoinHistory(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPCoinJp.HSPQueryChargeCoinHistoryCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPCoinJp.HSPQueryChargeCoinHistoryCB;
		if(callback != null) {
			List<HSPChargeCoinHistory> histories = new List<HSPChargeCoinHistory>();
			int history_count = 0;
			string reserved = null;
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref history_count);
			for(int i=0; i<history_count; ++i) {
				int id = 0;
				HSPUnityPlugin.GetIntValue(ref res, ref id);
				histories.Add(new HSPChargeCoinHistory(id));
			}
			HSPUnityPlugin.GetStringValue(ref res, ref reserved);
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Query charge coin history success");
				HSPLog.Debug(string.Format("History count : {0}", history_count));
			} else {
				HSPLog.Debug(string.Format("Failed to query charge coin history. Err code : {0:x}", result.GetCode()));
			}
			callback.onQueryChargeCoinHistory(histories, reserved, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Same layout as the charge history reply.
	/// </summary>
	public void hsp_coin_jp_queryUseCoinHistory_onQueryUseCoinHistory(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPCoinJp.HSPQueryUseCoinHistoryCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPCoinJp.HSPQueryUseCoinHistoryCB;
		if(callback != null) {
			List<HSPUseCoinHistory> histories = new List<HSPUseCoinHistory>();
			int history_count = 0;
			string reserved = null;
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref history_count);
			for(int i=0; i<history_count; ++i) {
				int id = 0;
				HSPUnityPlugin.GetIntValue(ref res, ref id);
				histories.Add(new HSPUseCoinHistory(id));
			}
			HSPUnityPlugin.GetStringValue(ref res, ref reserved);
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Query use coin history success");
				HSPLog.Debug(string.Format("History count : {0}", history_count));
			} else {
				HSPLog.Debug(string.Format("Failed to query use coin history. Err code : {0:x}", result.GetCode()));
			}
			callback.onQueryUseCoinHistory(histories, reserved, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}
	#endregion

	#region Amigo events
	/// <summary>
	/// Reply layout: callback code, a long count, result code (as queryAmigoMatesCount).
	/// </summary>
	public void hsp_amigo_queryFollowingCount_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);

		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigo.HSPAmigoMatesCountCB;
		if (cb != null) {
			long count = 0;
			int resultStatus = 0;

			HSPUnityPlugin.GetLongValue(ref res, ref count);
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);

			var status = new HSPResult(resultStatus);

			if (status.IsSuccess()) {
				HSPLog.Debug("Query following count success");
				HSPLog.Debug( string.Format ("Following count : {0}", count) );
			} else {
				HSPLog.Debug ( string.Format ("Failed to query following count. Err code : {0:x}", status.GetCode()) );
			}

			cb.OnReceive(count, status);

			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}

	/// <summary>
	/// Reply layout: callback code, int count, one long member number per entry, result code (as
	/// queryAmigoMates).
	/// </summary>
	public void hsp_amigo_queryFollowingList_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);

		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigo.HSPAmigoMatesCB;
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
				HSPLog.Debug("Query following list success");
				HSPLog.Debug( string.Format ("Member no count : {0}", resultCount) );
			} else {
				HSPLog.Debug ( string.Format ("Failed to query following list. Err code : {0:x}", status.GetCode()) );
			}

			cb.OnReceive(memberNoList, status);

			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}

	/// <summary>
	/// Reply layout: callback code, the limit as a long count, result code.
	/// </summary>
	public void hsp_amigo_queryMatesLimitCount_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);

		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigo.HSPAmigoMatesCountCB;
		if (cb != null) {
			long count = 0;
			int resultStatus = 0;

			HSPUnityPlugin.GetLongValue(ref res, ref count);
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);

			var status = new HSPResult(resultStatus);

			if (status.IsSuccess()) {
				HSPLog.Debug("Query mates limit count success");
				HSPLog.Debug( string.Format ("Mates limit count : {0}", count) );
			} else {
				HSPLog.Debug ( string.Format ("Failed to query mates limit count. Err code : {0:x}", status.GetCode()) );
			}

			cb.OnReceive(count, status);

			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}

	/// <summary>
	/// Same layout as proposeMates: count, then (long, long, int) per entry, then status.
	/// </summary>
	public void hsp_amigo_blockProposalMates_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);

		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigo.HSPAmigoRelationResultCB;
		if (cb != null) {
			var ResultList = ReadRelationResults(ref res);
			int resultStatus = 0;

			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);

			var status = new HSPResult(resultStatus);

			if (status.IsSuccess()) {
				HSPLog.Debug("Block proposal mates success");
			} else {
				HSPLog.Debug ( string.Format ("Failed to block proposal mates. Err code : {0:x}", status.GetCode()) );
			}

			cb.OnReceive(ResultList, status);

			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}

	/// <summary>
	/// Same layout as proposeMates: count, then (long, long, int) per entry, then status.
	/// </summary>
	public void hsp_amigo_cancelBlockMates_onReceive(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);

		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigo.HSPAmigoRelationResultCB;
		if (cb != null) {
			var ResultList = ReadRelationResults(ref res);
			int resultStatus = 0;

			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);

			var status = new HSPResult(resultStatus);

			if (status.IsSuccess()) {
				HSPLog.Debug("Cancel block mates success");
			} else {
				HSPLog.Debug ( string.Format ("Failed to cancel block mates. Err code : {0:x}", status.GetCode()) );
			}

			cb.OnReceive(ResultList, status);

			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}

	/// <summary>
	/// Reply layout: callback code, then only the status code (as requestSetSocialPoint).
	/// </summary>
	public void hsp_amigo_requestAutoAddMates_onResult(string res) {
		int callbackId = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref callbackId);

		var cb = HSPCallbackHandler.GetCallback(callbackId) as HSPAmigo.HSPAmigoCB;
		if (cb != null) {
			int resultStatus = 0;

			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);

			var status = new HSPResult(resultStatus);

			if (status.IsSuccess()) {
				HSPLog.Debug("Request auto add mates success");
			} else {
				HSPLog.Debug ( string.Format ("Failed to request auto add mates. Err code : {0:x}", status.GetCode()) );
			}

			cb.OnResult(status);

			HSPCallbackHandler.UnregisterCallback(callbackId);
		}
	}

	/// <summary>
	/// Reads the count and the (long member, long opponent, int result) entries of a relation-result
	/// reply, leaving res at the status code.
	/// </summary>
	static List<HSPAmigo.HSPAmigoRelationResult> ReadRelationResults(ref string res) {
		var ResultList = new List<HSPAmigo.HSPAmigoRelationResult>();
		int resultCount = 0;

		HSPUnityPlugin.GetIntValue(ref res, ref resultCount);

		for (int i=0; i<resultCount; i++) {
			long memberNo = 0;
			long OpponentMemberNo = 0;
			int result = 0;

			HSPUnityPlugin.GetLongValue(ref res, ref memberNo);
			HSPUnityPlugin.GetLongValue(ref res, ref OpponentMemberNo);
			HSPUnityPlugin.GetIntValue(ref res, ref result);

			ResultList.Add(new HSPAmigo.HSPAmigoRelationResult {
				MemberNo = memberNo,
				OpponentMemberNo = OpponentMemberNo,
				Result = (HSPAmigo.RelationResultType) result
			});
		}
		return ResultList;
	}
	#endregion
}
