// Stand-in for the HSP native platform plugin (the device SDK and its servers, not rebuilt), third
// part: coins (Hangame JP), payment and item delivery, CGP promotion, messages, util screens and the
// service properties. Payment and coin charging answer "cancelled by the user" unless a test set
// stubPurchasePaid. State and helpers are in HSPUnityPluginController.Platform.cs.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class HSPUnityPluginController
{
	#region Coin (Hangame JP)
	static string ReadString(ref string data) { string v = string.Empty; HSPUnityPlugin.GetStringValue(ref data, ref v); return v ?? string.Empty; }
	static long ReadLong(ref string data) { long v = 0; HSPUnityPlugin.GetLongValue(ref data, ref v); return v; }
	static int ReadInt(ref string data) { int v = 0; HSPUnityPlugin.GetIntValue(ref data, ref v); return v; }

	/// <summary>Code for a coin request about memberNo: it must be the logged-in member.</summary>
	static int CoinCode(long memberNo)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && memberNo != sMember.memberNo) code = RESULT_INVALID_PARAMETER;
		return code;
	}

	static CoinHistory NewCoinHistory(Member m, string trType, long amount)
	{
		sSerial++;
		CoinHistory h = new CoinHistory();
		h.paySeq = "P" + sSerial;
		h.pkgSeq = "K" + sSerial;
		h.trType = trType;
		h.payAmt = amount;
		h.payDate = Now();
		h.currency = "JPY";
		Array.Copy(m.coinBalances, h.balances, 4);
		foreach (long b in m.coinBalances) h.coinBal += b;
		return h;
	}

	public static void hsp_coin_jp_requestChargeCoin(string data, int callbackKey)
	{
		string chnl = ReadString(ref data);
		long memberNo = ReadLong(ref data);
		string pgId = ReadString(ref data);
		string coinType = ReadString(ref data);
		int payAmt = ReadInt(ref data);
		string location = ReadString(ref data);
		string title = ReadString(ref data);
		string memo = ReadString(ref data);
		string mgrId = ReadString(ref data);
		int code = CoinCode(memberNo);
		if (code == RESULT_SUCCESS && payAmt <= 0) code = RESULT_INVALID_PARAMETER;
		// Charging is a payment: the user cancels it unless a test set this one paid.
		if (code == RESULT_SUCCESS && !stubPurchasePaid) code = RESULT_CANCELED;
		int dataNum = -1;
		if (code == RESULT_SUCCESS) {
			stubPurchasePaid = false;
			sMember.coinBalances[0] += payAmt;
			CoinHistory h = NewCoinHistory(sMember, "CHARGE", payAmt);
			h.amounts[0] = payAmt;
			h.pgId = pgId;
			h.location = location;
			h.title = title;
			h.memo = memo;
			h.mgrId = mgrId;
			sMember.chargeHistory.Add(h);
			dataNum = NewHandle(h);
		}
		Reply("hsp_coin_jp_requestChargeCoin_onCoin", Fields(callbackKey, dataNum, code));
	}

	public static void hsp_coin_jp_requestUseCoin(string data, int callbackKey)
	{
		string chnl = ReadString(ref data);
		long memberNo = ReadLong(ref data);
		string coinType = ReadString(ref data);
		string cpId = ReadString(ref data);
		string itemId = ReadString(ref data);
		int useAmt = ReadInt(ref data);
		string location = ReadString(ref data);
		string title = ReadString(ref data);
		string memo = ReadString(ref data);
		string mgrId = ReadString(ref data);
		int code = CoinCode(memberNo);
		if (code == RESULT_SUCCESS && useAmt <= 0) code = RESULT_INVALID_PARAMETER;
		long total = 0;
		if (code == RESULT_SUCCESS) foreach (long b in sMember.coinBalances) total += b;
		if (code == RESULT_SUCCESS && total < useAmt) code = RESULT_NOT_ENOUGH_COIN;
		int dataNum = -1;
		if (code == RESULT_SUCCESS) {
			// Spent from the first charge kind on, as far as each balance goes.
			long[] used = new long[4];
			long left = useAmt;
			for (int i = 0; i < 4 && left > 0; i++) {
				used[i] = Math.Min(left, sMember.coinBalances[i]);
				sMember.coinBalances[i] -= used[i];
				left -= used[i];
			}
			CoinHistory h = NewCoinHistory(sMember, "USE", useAmt);
			h.amounts = used;
			h.cpId = cpId;
			h.itemId = itemId;
			h.location = location;
			h.title = title;
			h.memo = memo;
			h.mgrId = mgrId;
			sMember.useHistory.Add(h);
			dataNum = NewHandle(h);
		}
		Reply("hsp_coin_jp_requestUseCoin_onCoin", Fields(callbackKey, dataNum, code));
	}

	public static void hsp_coin_jp_queryCoinBalance(string channel, long memberNo, string coinType, string reserved, int callbackKey)
	{
		int code = CoinCode(memberNo);
		long[] b = code == RESULT_SUCCESS ? sMember.coinBalances : new long[4];
		Reply("hsp_coin_jp_queryCoinBalance_onQueryCoinBalance",
			Fields(callbackKey, b[0], b[1], b[2], b[3], b[0] + b[1] + b[2] + b[3], reserved ?? string.Empty, code));
	}

	public static void hsp_coin_jp_queryChargeCoinHistory(bool shortTerm, string data, int callbackKey)
	{
		string chnl = ReadString(ref data);
		long memberNo = ReadLong(ref data);
		string coinType = ReadString(ref data);
		string stDt = ReadString(ref data);
		string edDt = ReadString(ref data);
		int pageNo = ReadInt(ref data);
		int pageSize = ReadInt(ref data);
		List<string> excludePgIds = new List<string>(ReadString(ref data).Split(','));
		string reserved = ReadString(ref data);
		int code = CoinCode(memberNo);
		List<CoinHistory> found = new List<CoinHistory>();
		if (code == RESULT_SUCCESS) {
			foreach (CoinHistory h in sMember.chargeHistory) {
				if (InDates(h, stDt, edDt) && !excludePgIds.Contains(h.pgId)) found.Add(h);
			}
		}
		ReplyHistory("hsp_coin_jp_queryChargeCoinHistory_onQueryChargeCoinHistory", found, pageNo, pageSize, reserved, code, callbackKey);
	}

	public static void hsp_coin_jp_queryUseCoinHistory(string data, int callbackKey)
	{
		string chnl = ReadString(ref data);
		long memberNo = ReadLong(ref data);
		string coinType = ReadString(ref data);
		string stDt = ReadString(ref data);
		string edDt = ReadString(ref data);
		int pageNo = ReadInt(ref data);
		int pageSize = ReadInt(ref data);
		string itemId = ReadString(ref data);
		string reserved = ReadString(ref data);
		int code = CoinCode(memberNo);
		List<CoinHistory> found = new List<CoinHistory>();
		if (code == RESULT_SUCCESS) {
			foreach (CoinHistory h in sMember.useHistory) {
				if (InDates(h, stDt, edDt) && (itemId == string.Empty || h.itemId == itemId)) found.Add(h);
			}
		}
		ReplyHistory("hsp_coin_jp_queryUseCoinHistory_onQueryUseCoinHistory", found, pageNo, pageSize, reserved, code, callbackKey);
	}

	/// <summary>Dates are yyyyMMdd; the range includes both ends.</summary>
	static bool InDates(CoinHistory h, string stDt, string edDt)
	{
		string day = h.payDate.Substring(0, 8);
		return string.CompareOrdinal(day, stDt) >= 0 && string.CompareOrdinal(day, edDt) <= 0;
	}

	/// <summary>Reply: key, count, that many history numbers, reserved, result. Pages count from 1.</summary>
	static void ReplyHistory(string handler, List<CoinHistory> found, int pageNo, int pageSize, string reserved, int code, int callbackKey)
	{
		if (code == RESULT_SUCCESS && (pageNo < 1 || pageSize < 1)) code = RESULT_INVALID_PARAMETER;
		List<object> fields = new List<object> { callbackKey };
		List<int> page = new List<int>();
		if (code == RESULT_SUCCESS) {
			for (int i = (pageNo - 1) * pageSize; i < found.Count && page.Count < pageSize; i++) {
				found[i].rowCnt = i + 1;
				found[i].totalCnt = found.Count;
				page.Add(NewHandle(found[i]));
			}
		}
		fields.Add(page.Count);
		foreach (int num in page) fields.Add(num);
		fields.Add(reserved);
		fields.Add(code);
		Reply(handler, Fields(fields.ToArray()));
	}

	static CoinHistory Coin(int num) { return Obj<CoinHistory>(num) ?? new CoinHistory(); }

	// Coin data (the answer to a charge or a use) and the entries of both histories are coin records.
	public static IntPtr hsp_coinData_getRtnCd(int coinDataNum) { return Str(Obj<CoinHistory>(coinDataNum) != null ? "0" : string.Empty); }
	public static IntPtr hsp_coinData_getRtnPaySeq(int coinDataNum) { return Str(Coin(coinDataNum).paySeq); }
	public static long hsp_coinData_getChrg1Amt(int coinDataNum) { return Coin(coinDataNum).amounts[0]; }
	public static long hsp_coinData_getChrg2Amt(int coinDataNum) { return Coin(coinDataNum).amounts[1]; }
	public static long hsp_coinData_getChrg3Amt(int coinDataNum) { return Coin(coinDataNum).amounts[2]; }
	public static long hsp_coinData_getChrg4Amt(int coinDataNum) { return Coin(coinDataNum).amounts[3]; }
	public static long hsp_coinData_getChrg1Bal(int coinDataNum) { return Coin(coinDataNum).balances[0]; }
	public static long hsp_coinData_getChrg2Bal(int coinDataNum) { return Coin(coinDataNum).balances[1]; }
	public static long hsp_coinData_getChrg3Bal(int coinDataNum) { return Coin(coinDataNum).balances[2]; }
	public static long hsp_coinData_getChrg4Bal(int coinDataNum) { return Coin(coinDataNum).balances[3]; }
	public static long hsp_coinData_getMinusAmt(int coinDataNum) { return Coin(coinDataNum).payAmt; }
	public static long hsp_coinData_getMinusBal(int coinDataNum) { return Coin(coinDataNum).coinBal; }

	public static IntPtr hsp_chargeCoinHistory_getPkgSeq(int historyNum) { return Str(Coin(historyNum).pkgSeq); }
	public static IntPtr hsp_chargeCoinHistory_getPaySeq(int historyNum) { return Str(Coin(historyNum).paySeq); }
	public static IntPtr hsp_chargeCoinHistory_getTrType(int historyNum) { return Str(Coin(historyNum).trType); }
	public static long hsp_chargeCoinHistory_getPayAmt(int historyNum) { return Coin(historyNum).payAmt; }
	public static long hsp_chargeCoinHistory_getCoinBal(int historyNum) { return Coin(historyNum).coinBal; }
	public static long hsp_chargeCoinHistory_getChrg1Bal(int historyNum) { return Coin(historyNum).balances[0]; }
	public static long hsp_chargeCoinHistory_getChrg2Bal(int historyNum) { return Coin(historyNum).balances[1]; }
	public static long hsp_chargeCoinHistory_getChrg3Bal(int historyNum) { return Coin(historyNum).balances[2]; }
	public static long hsp_chargeCoinHistory_getChrg4Bal(int historyNum) { return Coin(historyNum).balances[3]; }
	public static long hsp_chargeCoinHistory_getChrg1Amt(int historyNum) { return Coin(historyNum).amounts[0]; }
	public static long hsp_chargeCoinHistory_getChrg2Amt(int historyNum) { return Coin(historyNum).amounts[1]; }
	public static long hsp_chargeCoinHistory_getChrg3Amt(int historyNum) { return Coin(historyNum).amounts[2]; }
	public static long hsp_chargeCoinHistory_getChrg4Amt(int historyNum) { return Coin(historyNum).amounts[3]; }
	public static IntPtr hsp_chargeCoinHistory_getPgId(int historyNum) { return Str(Coin(historyNum).pgId); }
	public static IntPtr hsp_chargeCoinHistory_getCpId(int historyNum) { return Str(Coin(historyNum).cpId); }
	public static IntPtr hsp_chargeCoinHistory_getMemo(int historyNum) { return Str(Coin(historyNum).memo); }
	public static IntPtr hsp_chargeCoinHistory_getMgrId(int historyNum) { return Str(Coin(historyNum).mgrId); }
	public static IntPtr hsp_chargeCoinHistory_getItemId(int historyNum) { return Str(Coin(historyNum).itemId); }
	public static IntPtr hsp_chargeCoinHistory_getTitle(int historyNum) { return Str(Coin(historyNum).title); }
	public static IntPtr hsp_chargeCoinHistory_getPayDate(int historyNum) { return Str(Coin(historyNum).payDate); }
	// Nothing is ever cancelled, and charges are not paid through a phone carrier here.
	public static IntPtr hsp_chargeCoinHistory_getCancelFg(int historyNum) { return Str("N"); }
	public static IntPtr hsp_chargeCoinHistory_getChargeItemId(int historyNum) { return Str(Coin(historyNum).itemId); }
	public static IntPtr hsp_chargeCoinHistory_getCurrency(int historyNum) { return Str(Coin(historyNum).currency); }
	public static IntPtr hsp_chargeCoinHistory_getLocation(int historyNum) { return Str(Coin(historyNum).location); }
	public static IntPtr hsp_chargeCoinHistory_getAuthNo(int historyNum) { return Str(string.Empty); }
	public static IntPtr hsp_chargeCoinHistory_getAuthDate(int historyNum) { return Str(string.Empty); }
	public static int hsp_chargeCoinHistory_getRowCnt(int historyNum) { return Coin(historyNum).rowCnt; }
	public static int hsp_chargeCoinHistory_getTotalCnt(int historyNum) { return Coin(historyNum).totalCnt; }

	public static IntPtr hsp_useCoinHistory_getPaySeq(int historyNum) { return Str(Coin(historyNum).paySeq); }
	public static IntPtr hsp_useCoinHistory_getTrType(int historyNum) { return Str(Coin(historyNum).trType); }
	public static long hsp_useCoinHistory_getPayAmt(int historyNum) { return Coin(historyNum).payAmt; }
	public static long hsp_useCoinHistory_getCoinBal(int historyNum) { return Coin(historyNum).coinBal; }
	public static long hsp_useCoinHistory_getChrg1Bal(int historyNum) { return Coin(historyNum).balances[0]; }
	public static long hsp_useCoinHistory_getChrg2Bal(int historyNum) { return Coin(historyNum).balances[1]; }
	public static long hsp_useCoinHistory_getChrg3Bal(int historyNum) { return Coin(historyNum).balances[2]; }
	public static long hsp_useCoinHistory_getChrg4Bal(int historyNum) { return Coin(historyNum).balances[3]; }
	public static IntPtr hsp_useCoinHistory_getPgId(int historyNum) { return Str(Coin(historyNum).pgId); }
	public static IntPtr hsp_useCoinHistory_getCpId(int historyNum) { return Str(Coin(historyNum).cpId); }
	public static IntPtr hsp_useCoinHistory_getMemo(int historyNum) { return Str(Coin(historyNum).memo); }
	public static IntPtr hsp_useCoinHistory_getMgrId(int historyNum) { return Str(Coin(historyNum).mgrId); }
	public static IntPtr hsp_useCoinHistory_getItemId(int historyNum) { return Str(Coin(historyNum).itemId); }
	public static IntPtr hsp_useCoinHistory_getTitle(int historyNum) { return Str(Coin(historyNum).title); }
	public static IntPtr hsp_useCoinHistory_getPayDate(int historyNum) { return Str(Coin(historyNum).payDate); }
	public static IntPtr hsp_useCoinHistory_getCancelFg(int historyNum) { return Str("N"); }
	public static IntPtr hsp_useCoinHistory_getReqDocno(int historyNum) { return Str(string.Empty); }
	public static int hsp_useCoinHistory_getRowCnt(int historyNum) { return Coin(historyNum).rowCnt; }
	public static int hsp_useCoinHistory_getTotalCnt(int historyNum) { return Coin(historyNum).totalCnt; }

	public static IntPtr hsp_coin_jp_toString(int coinNum)
	{
		CoinHistory h = Obj<CoinHistory>(coinNum);
		if (h == null) return Str(string.Empty);
		return Str(string.Format("HSPCoin [paySeq={0}, trType={1}, payAmt={2}, coinBal={3}]", h.paySeq, h.trType, h.payAmt, h.coinBal));
	}
	#endregion

	#region Payment and item delivery
	/// <summary>An item bought and waiting to be delivered to a member.</summary>
	class DeliveryItem { public long itemSeq; public long memberNo; public long sentMemberNo; public string itemId; public string storeId; public int quantity; }

	static List<DeliveryItem> sDeliveries = new List<DeliveryItem>();

	/// <summary>
	/// The store's payment screen: the user cancels, unless a test set this purchase paid. A paid
	/// product waits as an item for the receiver until the game finishes its delivery.
	/// </summary>
	static int Purchase(string productId, long receiverNo, long senderNo)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && (string.IsNullOrEmpty(productId) || FindMember(receiverNo) == null)) code = RESULT_INVALID_PARAMETER;
		if (code == RESULT_SUCCESS && !stubPurchasePaid) code = RESULT_CANCELED;
		if (code == RESULT_SUCCESS) {
			stubPurchasePaid = false;
			sSerial++;
			sDeliveries.Add(new DeliveryItem { itemSeq = sSerial, memberNo = receiverNo, sentMemberNo = senderNo, itemId = productId, storeId = sMarketCode, quantity = 1 });
		}
		return code;
	}

	public static void hsp_payment_purchase(string productId, int key)
	{
		int code = Purchase(productId, LoggedIn ? sMember.memberNo : 0, LoggedIn ? sMember.memberNo : 0);
		Reply("hsp_payment_purchase_onPurchase", Fields(key, code));
	}

	public static void hsp_payment_purchaseForGift(string productId, long memberNo, int key)
	{
		int code = Purchase(productId, memberNo, LoggedIn ? sMember.memberNo : 0);
		Reply("hsp_payment_purchase_onPurchase", Fields(key, code));
	}

	/// <summary>A product registered for the game (given in the state file) with its items.</summary>
	class ProductInfo
	{
		public string productId, name, information, description, price, currency, validStartDate, validEndDate;
		public List<ProductItem> items = new List<ProductItem>();
	}

	class ProductItem { public string id, name, information, description, provideType, useType; public int quantity; }

	static List<ProductInfo> sProducts = new List<ProductInfo>();

	public static void hsp_payment_requestProductInfos(int key)
	{
		int code = SessionCode();
		List<object> fields = new List<object> { key, code == RESULT_SUCCESS ? sProducts.Count : 0 };
		if (code == RESULT_SUCCESS) {
			foreach (ProductInfo p in sProducts) fields.Add(NewHandle(p));
		}
		fields.Add(code);
		Reply("hsp_payment_requestProductInfos_onProductInfos", Fields(fields.ToArray()));
	}

	public static void hsp_payment_requestGoogleIabProductInfos(string[] productIds, int key)
	{
		// There is no Google Play store on this machine to describe the products.
		Reply("hsp_payment_requestGoogleIabProductInfos_onProductInfos", Fields(key, 0));
	}

	static ProductInfo Product(int num) { return Obj<ProductInfo>(num) ?? new ProductInfo(); }

	public static IntPtr hsp_paymentProductInfo_getProductID(int productInfoNum) { return Str(Product(productInfoNum).productId); }
	public static IntPtr hsp_paymentProductInfo_getProductName(int productInfoNum) { return Str(Product(productInfoNum).name); }
	public static IntPtr hsp_paymentProductInfo_getProductInformation(int productInfoNum) { return Str(Product(productInfoNum).information); }
	public static IntPtr hsp_paymentProductInfo_getProductDescription(int productInfoNum) { return Str(Product(productInfoNum).description); }
	public static IntPtr hsp_paymentProductInfo_getPrice(int productInfoNum) { return Str(Product(productInfoNum).price); }
	public static IntPtr hsp_paymentProductInfo_getCurrency(int productInfoNum) { return Str(Product(productInfoNum).currency); }
	public static IntPtr hsp_paymentProductInfo_getValidStartDate(int productInfoNum) { return Str(Product(productInfoNum).validStartDate); }
	public static IntPtr hsp_paymentProductInfo_getValidEndDate(int productInfoNum) { return Str(Product(productInfoNum).validEndDate); }

	public static IntPtr hsp_paymentProductInfo_getItemInfoList(int productInfoNum)
	{
		List<ProductItem> items = Product(productInfoNum).items ?? new List<ProductItem>();
		List<object> fields = new List<object> { items.Count };
		foreach (ProductItem i in items) {
			fields.AddRange(new object[] { i.id ?? string.Empty, i.name ?? string.Empty, i.information ?? string.Empty,
				i.description ?? string.Empty, i.provideType ?? string.Empty, i.quantity, i.useType ?? string.Empty });
		}
		return Str(Fields(fields.ToArray()));
	}

	public static void hsp_itemDelivery_requestItemDelivery(int key)
	{
		int code = SessionCode();
		List<DeliveryItem> items = code == RESULT_SUCCESS ? sDeliveries.FindAll(d => d.memberNo == sMember.memberNo) : new List<DeliveryItem>();
		// The transaction id is the sequence of the first waiting item (0 when nothing waits).
		long transactionId = items.Count > 0 ? items[0].itemSeq : 0;
		List<object> fields = new List<object> { key, transactionId, items.Count };
		foreach (DeliveryItem d in items) fields.Add(NewHandle(d));
		fields.Add(items.Count > 0 ? "receipt-" + transactionId : string.Empty);
		fields.Add(code);
		Reply("hsp_itemDelivery_requestItemDelivery_onRequestItemDelivery", Fields(fields.ToArray()));
	}

	public static void hsp_itemDelivery_finishItemDelivery(long transactionId, long[] itemSeqs)
	{
		if (!LoggedIn) return;
		List<long> seqs = new List<long>(itemSeqs);
		sDeliveries.RemoveAll(d => d.memberNo == sMember.memberNo && seqs.Contains(d.itemSeq));
		SaveState();
	}

	static DeliveryItem Delivery(int num) { return Obj<DeliveryItem>(num) ?? new DeliveryItem { itemId = string.Empty, storeId = string.Empty }; }

	public static IntPtr hsp_itemInfo_getItemId(int itemNum) { return Str(Delivery(itemNum).itemId); }
	public static long hsp_itemInfo_getItemSequence(int itemNum) { return Delivery(itemNum).itemSeq; }
	public static int hsp_itemInfo_getQuantity(int itemNum) { return Delivery(itemNum).quantity; }
	public static long hsp_itemInfo_getSentMemberNo(int itemNum) { return Delivery(itemNum).sentMemberNo; }
	public static IntPtr hsp_itemInfo_getStoreId(int itemNum) { return Str(Delivery(itemNum).storeId); }
	#endregion

	#region CGP promotion, messages, util, service properties
	// The per-shape check finds no promotion items. The promotion-state check reports the cross
	// promotion and the members' waiting rewards given in the state file. Custom data is kept.
	static Dictionary<string, long> sCustomData = new Dictionary<string, long>();

	/// <summary>A cross promotion running on the platform: the reward it offers.</summary>
	class PromotionInfo { public string rewardCode, rewardValue; }

	static PromotionInfo sPromotion;							// null: none runs
	static List<long> sPromotionRewards = new List<long>();	// members whose promotion reward waits
	static bool sPushEnabled = true;

	public static void hsp_cgp_checkPromotion(int key)
	{
		int code = SessionCode();
		List<object> fields = new List<object> { key };
		Array shapes = Enum.GetValues(typeof(HSPCGP.HSPShapeType));
		fields.Add(code == RESULT_SUCCESS ? shapes.Length : 0);
		if (code == RESULT_SUCCESS) {
			foreach (object shape in shapes) {
				fields.Add((int)shape);
				fields.Add((int)HSPCGP.HSPPromotionState.STATE_NO_PROMOTION);
			}
		}
		fields.Add(code);
		Reply("hsp_cgp_checkPromotion_onCheckPromotion", Fields(fields.ToArray()));
	}

	public static void hsp_cgp_checkPromotionState(int key)
	{
		// A waiting reward comes first; then a running promotion.
		int code = SessionCode();
		HSPCGP.HSPPromotionState state = HSPCGP.HSPPromotionState.None;
		if (code == RESULT_SUCCESS && sPromotionRewards.Contains(sMember.memberNo)) state = HSPCGP.HSPPromotionState.ExistReward;
		else if (code == RESULT_SUCCESS && sPromotion != null) state = HSPCGP.HSPPromotionState.ExistPromotion;
		Reply("hsp_cgp_checkPromotionState_onCheckPromotion", Fields(key, (int)state, code));
	}

	public static IntPtr hsp_cgp_getPromotionInfo()
	{
		return Str(Fields(sPromotion != null ? sPromotion.rewardCode ?? string.Empty : string.Empty,
			sPromotion != null ? sPromotion.rewardValue ?? string.Empty : string.Empty));
	}

	/// <summary>The member's waiting reward is used up once the game tells it was given.</summary>
	public static void hsp_cgp_completePromotion(bool reward)
	{
		if (reward && LoggedIn && sPromotionRewards.Remove(sMember.memberNo)) {
			Debug.Log("HSP platform: promotion reward given to member " + sMember.memberNo);
			SaveState();
		}
	}

	// No promotion item is shown, launched or completed.
	public static IntPtr hsp_cgp_getPromotionItems(int shapeType) { return Str(Fields(0)); }
	public static void hsp_cgp_launchPromotion() { }
	public static void hsp_cgp_launchPromotionItem(string promotionId) { }
	public static void hsp_cgp_launchPromotionListInWeb() { }
	public static void hsp_cgp_completePromotionItem(string promotionId) { }
	public static void hsp_cgp_completeInstallPromotion(string promotionId) { }

	public static void hsp_cgp_sendCustomData(string dataKey, long value, int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && string.IsNullOrEmpty(dataKey)) code = RESULT_INVALID_PARAMETER;
		if (code == RESULT_SUCCESS) sCustomData[dataKey] = value;
		Reply("hsp_cgp_sendCustomData_onSendCustomData", Fields(key, code));
	}

	public static void hsp_message_queryNewNoticeCount(int key)
	{
		// Nobody posts notices on this platform.
		Reply("hsp_message_queryNewNoticeCount_onNewNoticeCountReceive", Fields(key, 0, SessionCode()));
	}

	public static bool hsp_message_isEnablePushNotification() { return sPushEnabled; }

	public static void hsp_message_setPushNotification(bool enable, int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS) sPushEnabled = enable;
		Reply("hsp_message_setPushNotification_onPushNotificationSet", Fields(key, code));
	}

	public static IntPtr hsp_util_getCountryCode() { return Str(sLocale); }
	public static IntPtr hsp_util_getHSPVersion() { return Str("stand-in"); }

	public static void hsp_util_alertViewWithToastTerms(int key)
	{
		// Nobody is at the screen to agree to the terms.
		Reply("hsp_util_alertViewWithToastTerms_onCheckResult", Fields(key, false));
	}

	public static void hsp_util_jogaWebView(int key)
	{
		// The web view cannot open here; the platform reports it closed (0).
		Reply("hsp_util_jogaWebView_onResult", Fields(key, 0));
	}

	/// <summary>
	/// Opens a platform screen: the support screens, or the web view when it has a URL. Nothing is
	/// drawn on this machine; the platform logs the screen it opened.
	/// </summary>
	public static bool hsp_uiLauncher_launch(string uri)
	{
		string name = ReadString(ref uri);
		int count = ReadInt(ref uri);
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		for (int i = 0; i < count; i++) {
			string parameter = ReadString(ref uri);
			parameters[parameter] = ReadString(ref uri);
		}
		bool known = name == "supports.cscenter" || name == "supports.faq" || name == "supports.notice"
			|| (name == "webview" && parameters.ContainsKey("weburl") && parameters["weburl"] != string.Empty);
		if (known) Debug.Log("HSP platform: opened UI view " + name + (parameters.ContainsKey("weburl") ? " " + parameters["weburl"] : string.Empty));
		return known;
	}

	/// <summary>Text of a result code of this platform.</summary>
	public static IntPtr hsp_result_getDetail(int code)
	{
		string detail;
		switch (code) {
		case RESULT_SUCCESS: detail = "Success"; break;
		case RESULT_NOT_INITIALIZED: detail = "HSP core is not created"; break;
		case RESULT_CANCELED: detail = "Canceled by the user"; break;
		case RESULT_ALREADY_MAPPED: detail = "The account is mapped to another member"; break;
		case RESULT_NOT_LOGGED_IN: detail = "Not logged in"; break;
		case RESULT_INVALID_PARAMETER: detail = "Invalid parameter"; break;
		case RESULT_NOT_FOUND: detail = "Not found"; break;
		case RESULT_NOT_ENOUGH_COIN: detail = "Not enough coin"; break;
		case RESULT_NOT_GUEST: detail = "The member is not a guest"; break;
		case RESULT_IDP_FAILED: detail = "The identity provider did not answer"; break;
		case RESULT_MAPPED_ALREADY: detail = "The member is mapped to that account already"; break;
		default: detail = "Unknown error"; break;
		}
		return Str(detail);
	}

	public static void hsp_serviceProperties_loadServiceProperties(int key)
	{
		Reply("hsp_serviceProperties_loadServiceProperties_onServicePropertiesLoad", Fields(key, sInitialized ? RESULT_SUCCESS : RESULT_NOT_INITIALIZED));
	}

	/// <summary>The game server ("GS") is the one the setting HSP_GS_ADDRESS names; without it the address is empty.</summary>
	public static IntPtr hsp_serviceProperties_getServerAddress(int serverName)
	{
		string address = null;
		if (serverName == (int)HSPServiceProperties.HSPServerName.GS) {
			address = Environment.GetEnvironmentVariable("HSP_GS_ADDRESS");
		}
		return Str(address);
	}

	public static int hsp_serviceProperties_getLaunchingState() { return 0; }
	#endregion
}
