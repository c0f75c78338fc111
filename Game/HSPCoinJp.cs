/*
 * Builds request payloads for charging coins, using coins and querying coin history, and hands
 * them with caller callbacks to the native plugin through HSPUnityPluginController. Each of the
 * four data classes packs its public fields into one string in a fixed order through the
 * HSPUnityPlugin helpers. Each also renders a separate labelled text used for logging. The static
 * methods on HSPCoinJp log that text, register the callback to get an integer key, then pass the
 * packed string and the key to the matching plugin function. Results arrive later through the
 * nested callback interfaces, not as return values.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Fields of a charge request; nothing in this class validates them, so nulls or zeros left by the
/// caller go into GetFormatedString as they are.
/// </summary>
public class HSPChargeCoinData
{
	// atob
	public string chnl;
	// membership no
	public long memberNo;
	// procceed no
	public string pgId;
	// coin type
	public string coinType;
	// amount
	public int payAmt;
	// location
	public string location;
	// title
	public string title;
	// memo
	public string memo;
	// mngid
	public string mgrId;
	// service info
	public string svcInf;
	// Y/N
	public string chkDup;
	// json string
	public string reserved;

	public HSPChargeCoinData()
	{
	}

	/// <summary>
	/// Appends the twelve fields in declaration order, choosing the string, long or int helper by
	/// field type; the plugin receives only this string, so changing the order or a helper changes
	/// what it reads.
	/// </summary>
	public string GetFormatedString()
	{
		string formatedData = string.Empty;
		
		HSPUnityPlugin.AddStringValue(ref formatedData, this.chnl);
		HSPUnityPlugin.AddLongValue(ref formatedData, this.memberNo);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.pgId);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.coinType);
		HSPUnityPlugin.AddIntValue(ref formatedData, this.payAmt);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.location);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.title);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.memo);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.mgrId);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.svcInf);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.chkDup);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.reserved);
		
		return formatedData;
	}

	/// <summary>
	/// Labelled, comma separated text of every field, used by the debug log in RequestChargeCoin;
	/// it is not the payload, so its labels have no effect on the request.
	/// </summary>
	public override string ToString()
	{
		string toString = string.Empty;
		toString += "Channel : " + this.chnl + " , ";
		toString += "MemberNo : " + this.memberNo + " , ";
		toString += "PgId : " + this.pgId + " , ";
		toString += "CoinType : " + this.coinType + " , ";
		toString += "PayAmount : " + this.payAmt + " , ";
		toString += "Location : " + this.location + " , ";
		toString += "Title : " + this.title + " , ";
		toString += "Memo : " + this.memo + " , ";
		toString += "ManagerId : " + this.mgrId + " , ";
		toString += "ServiceInfo : " + this.svcInf + " , ";
		toString += "CheckDup : " + this.chkDup + " , ";
		toString += "Reserved : " + this.reserved;
		return toString;
	}
}

/// <summary>
/// Fields of a use request; it has cpId, itemId and useAmt where the charge request has pgId and
/// payAmt, and is equally unvalidated here.
/// </summary>
public class HSPUseCoinData
{
	// atob
	public string chnl;
	// member no
	public long memberNo;
	// coin type
	public string coinType;
	// cp id
	public string cpId;
	// item id
	public string itemId;
	// used amount
	public int useAmt;
	// location
	public string location;
	// title
	public string title;
	// memo
	public string memo;
	// mng id
	public string mgrId;
	// service info
	public string svcInf;
	// Y,N
	public string chkDup;
	// json string
	public string reserved;

	public HSPUseCoinData()
	{
	}

	/// <summary>
	/// Packs thirteen fields in declaration order, with memberNo through the long helper and useAmt
	/// through the int helper; the plugin gets only this string, so this sequence fixes where each
	/// value sits.
	/// </summary>
	public string GetFormatedString()
	{
		string formatedData = string.Empty;
		
		HSPUnityPlugin.AddStringValue(ref formatedData, this.chnl);
		HSPUnityPlugin.AddLongValue(ref formatedData, this.memberNo);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.coinType);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.cpId);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.itemId);
		HSPUnityPlugin.AddIntValue(ref formatedData, this.useAmt);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.location);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.title);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.memo);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.mgrId);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.svcInf);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.chkDup);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.reserved);
		
		return formatedData;
	}
	
	public override string ToString()
	{
		string toString = string.Empty;
		toString += "Channel : " + this.chnl + " , ";
		toString += "MemberNo : " + this.memberNo + " , ";
		toString += "CoinType : " + this.coinType + " , ";
		toString += "CpId : " + this.cpId + " , ";
		toString += "ItemId : " + this.itemId + " , ";
		toString += "UseAmount : " + this.useAmt + " , ";
		toString += "Location : " + this.location + " , ";
		toString += "Title : " + this.title + ", ";
		toString += "Memo : " + this.memo + " , ";
		toString += "ManagerId : " + this.mgrId + " , ";
		toString += "ServiceInfo : " + this.svcInf + " , ";
		toString += "CheckDup : " + this.chkDup + " , ";
		toString += "Reserved : " + this.reserved;
		return toString;
	}
}

/// <summary>
/// Paging parameters for charge history; excludePgIds and reserved are plain strings, so any list
/// or JSON inside them must already be serialized by the caller.
/// </summary>
public class HSPChargeCoinHistoryData
{
	// atob
	public string chnl;
	// member no
	public long memberNo;
	// coin type
	public string coinType;
	/// <summary>
	/// This class neither parses nor checks stDt and edDt, and pageNo and pageSize have no range
	/// check here, so zero or negative values go into the payload as given.
	/// </summary>
	public string stDt;
	public string edDt;
	public int pageNo;
	public int pageSize;
	// pgids
	public string excludePgIds;
	// json string
	public string reserved;
	
	public HSPChargeCoinHistoryData()
	{
	}
	
	public string GetFormatedString()
	{	
		string formatedData = string.Empty;
		
		HSPUnityPlugin.AddStringValue(ref formatedData, this.chnl);
		HSPUnityPlugin.AddLongValue(ref formatedData, this.memberNo);	
		HSPUnityPlugin.AddStringValue(ref formatedData, this.coinType);	
		HSPUnityPlugin.AddStringValue(ref formatedData, this.stDt);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.edDt);
		HSPUnityPlugin.AddIntValue(ref formatedData, this.pageNo);
		HSPUnityPlugin.AddIntValue(ref formatedData, this.pageSize);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.excludePgIds);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.reserved);

		return formatedData;
	}

	public override string ToString()
	{
		string toString = string.Empty;
		toString += "Channel : " + this.chnl + " , ";
		toString += "MemberNo : " + this.memberNo + " , ";
		toString += "CoinType : " + this.coinType + " , ";
		toString += "StartDate : " + this.stDt + " , ";
		toString += "EndDate : " + this.edDt + " , ";
		toString += "PageNo : " + this.pageNo + " , ";
		toString += "PageSize : " + this.pageSize + " , ";
		toString += "ExcludePgIds : " + this.excludePgIds + " , ";
		toString += "Reserved : " + this.reserved;
		return toString;
	}
}

/// <summary>
/// Same shape as HSPChargeCoinHistoryData except that itemId takes the place of excludePgIds.
/// </summary>
public class HSPUseCoinHistoryData
{
	// atob
	public string chnl;
	// member no;
	public long memberNo;
	// coin type
	public string coinType;
	public string stDt;
	public string edDt;
	public int pageNo;
	public int pageSize;
	// item id
	public string itemId;
	// json string
	public string reserved;
	
	public HSPUseCoinHistoryData()
	{
	}
	
	/// <summary>
	/// Nine fields in declaration order; itemId sits in the eighth slot, where the charge history
	/// payload has excludePgIds.
	/// </summary>
	public string GetFormatedString()
	{	
		string formatedData = string.Empty;
		
		HSPUnityPlugin.AddStringValue(ref formatedData, this.chnl);
		HSPUnityPlugin.AddLongValue(ref formatedData, this.memberNo);	
		HSPUnityPlugin.AddStringValue(ref formatedData, this.coinType);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.stDt);
		HSPUnityPlugin.AddStringValue(ref formatedData, this.edDt);
		HSPUnityPlugin.AddIntValue(ref formatedData, this.pageNo);
		HSPUnityPlugin.AddIntValue(ref formatedData, this.pageSize);	
		HSPUnityPlugin.AddStringValue(ref formatedData, this.itemId);	
		HSPUnityPlugin.AddStringValue(ref formatedData, this.reserved);
		
		return formatedData;
	}
	
	public override string ToString()
	{
		string toString = string.Empty;
		toString += "Channel : " + this.chnl + " , ";
		toString += "MemberNo : " + this.memberNo + " , ";
		toString += "CoinType : " + this.coinType + " , ";
		toString += "StartDate : " + this.stDt + " , ";
		toString += "EndDate : " + this.edDt + " , ";
		toString += "PageNo : " + this.pageNo + " , ";
		toString += "PageSize : " + this.pageSize + " , ";
		toString += "ItemId : " + this.itemId + " , ";
		toString += "Reserved : " + this.reserved;
		return toString;
	}
}

/// <summary>
/// Wraps a plugin object identified by coinNum and also hosts the static request methods; those
/// methods use no instance, so an HSPCoinJp is needed only to describe or release such an object.
/// </summary>
public class HSPCoinJp: IDisposable
{
	private Int32 coinNum;
	
	public HSPCoinJp(Int32 coinNum) 
	{
		this.coinNum = coinNum;
	}
	
	/// <summary>
	/// Hands coinNum to hsp_global_releaseObject; the wrapper holds no other resource.
	/// </summary>
	public void Dispose()
	{
		HSPUnityPluginController.hsp_global_releaseObject(coinNum);
	}
	
	/// <summary>
	/// Asks the plugin to describe the object with this coinNum and converts the returned value
	/// through NE.Hsp.Util.GetSystemString.
	/// </summary>
	public override string ToString()
	{
		return NE.Hsp.Util.GetSystemString(
			HSPUnityPluginController.hsp_coin_jp_toString(coinNum));
	}
	
	/// <summary>
	/// Result callback shared by RequestChargeCoin and RequestUseCoin, so one callback object can
	/// serve both.
	/// </summary>
	public interface HSPCoinCB
	{
		void onCoin(HSPCoinData returnData, HSPResult result);
	}
	
	public interface HSPQueryCoinBalanceCB
	{
		void onQueryCoinBalance(long chrg1Bal, long chrg2Bal, long chrg3Bal, long chrg4Bal, 
			long totalBal, string reserved, HSPResult result);
	}
	
	public interface HSPQueryChargeCoinHistoryCB
	{
		void onQueryChargeCoinHistory(List<HSPChargeCoinHistory> chargeCoinHistoryList, 
			string reserved, HSPResult result);
	}
	
	public interface HSPQueryUseCoinHistoryCB
	{
		void onQueryUseCoinHistory(List<HSPUseCoinHistory> useCoinHistoryList, 
			string reserved, HSPResult result);
	}
	
	/// <summary>
	/// Returns at once; the balances arrive later through onQueryCoinBalance. Its arguments go to
	/// the plugin separately rather than as a packed string.
	/// </summary>
	public static void QueryCoinBalance(string channel, long memberNo, string coinType, 
		string reserved, HSPCoinJp.HSPQueryCoinBalanceCB callback)
	{
		NE.Hsp.HSPLog.Debug(String.Format("Query coin balance. Channel : {0}, Member no : {1}, Coin type : {2}", 
		                                     channel, memberNo, coinType));
		
		// Registering first yields the key the plugin call needs; the plugin gets only this
		// integer, not the callback object.
		int callbackKey = NE.Hsp.HSPCallbackHandler.RegisterCallback(callback);
		
		HSPUnityPluginController.hsp_coin_jp_queryCoinBalance(
			channel, memberNo, coinType, reserved, callbackKey);
	}

	/// <summary>
	/// A null hspChargeCoinData throws at the ToString call in the log line, before any callback is
	/// registered.
	/// </summary>
	public static void RequestChargeCoin(HSPChargeCoinData hspChargeCoinData, 
		HSPCoinJp.HSPCoinCB callback)
	{
		NE.Hsp.HSPLog.Debug(String.Format("Request charge coin. HSPChargeCoinData : {0}", 
		                           hspChargeCoinData.ToString()));

		int callbackKey = NE.Hsp.HSPCallbackHandler.RegisterCallback(callback);

		// The payload is packed here, after registration, so it reflects the field values at the
		// moment of this call.
		HSPUnityPluginController.hsp_coin_jp_requestChargeCoin(
			hspChargeCoinData.GetFormatedString(), callbackKey);
	}

	public static void RequestUseCoin(HSPUseCoinData hspUseCoinData, 
		HSPCoinJp.HSPCoinCB callback)
	{
		NE.Hsp.HSPLog.Debug(String.Format("Request use coin. HSPUseCoinData : {0}", 
		                           hspUseCoinData.ToString()));

		int callbackKey = NE.Hsp.HSPCallbackHandler.RegisterCallback(callback);

		HSPUnityPluginController.hsp_coin_jp_requestUseCoin(
			hspUseCoinData.GetFormatedString(), callbackKey);
	}

	/// <summary>
	/// shortTerm travels as its own argument beside the packed string, so it is not part of
	/// GetFormatedString's field order.
	/// </summary>
	public static void QueryChargeCoinHistory(bool shortTerm, HSPChargeCoinHistoryData hspChargeCoinHistoryData, 
		HSPCoinJp.HSPQueryChargeCoinHistoryCB callback)
	{
		NE.Hsp.HSPLog.Debug(String.Format("Query charge coin history. ShortTerm : {0}, HSPChargeCoinHistoryData : {1}", 
		                           shortTerm, hspChargeCoinHistoryData.ToString()));

		int callbackKey = NE.Hsp.HSPCallbackHandler.RegisterCallback(callback);

		HSPUnityPluginController.hsp_coin_jp_queryChargeCoinHistory(
			shortTerm, hspChargeCoinHistoryData.GetFormatedString(), callbackKey);
	}

	/// <summary>
	/// Unlike QueryChargeCoinHistory this takes no shortTerm flag; only the packed string and the
	/// callback key reach the plugin.
	/// </summary>
	public static void QueryUseCoinHistory(HSPUseCoinHistoryData hspUseCoinHistoryData,
		HSPCoinJp.HSPQueryUseCoinHistoryCB callback)
	{
		NE.Hsp.HSPLog.Debug(String.Format("Query use coin history. HSPUseCoinHistoryData : {0}", 
		                           hspUseCoinHistoryData.ToString()));

		int callbackKey = NE.Hsp.HSPCallbackHandler.RegisterCallback(callback);

		HSPUnityPluginController.hsp_coin_jp_queryUseCoinHistory(
			hspUseCoinHistoryData.GetFormatedString(), callbackKey);
	}
}
