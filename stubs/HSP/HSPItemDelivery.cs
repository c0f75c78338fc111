// Stand-in for the HSP SDK's HSPItemDelivery (not in the tree): the items bought in the store that
// wait to be given to the member, and the game's report that it gave them. Replies come to the
// item delivery handler of HSPUnityPluginController.Sdk.cs.
using System.Collections.Generic;

using NE.Hsp;

public class HSPItemDelivery
{
	/// <summary>
	/// An item waiting for delivery, held by the platform under a handle number.
	/// </summary>
	public class HSPItemInfo
	{
		private int itemNum;

		public HSPItemInfo(int itemNum)
		{
			this.itemNum = itemNum;
		}

		public string GetItemId()
		{
			return Util.GetSystemString(HSPUnityPluginController.hsp_itemInfo_getItemId(itemNum));
		}

		public long GetItemSequence()
		{
			return HSPUnityPluginController.hsp_itemInfo_getItemSequence(itemNum);
		}

		public int GetQuantity()
		{
			return HSPUnityPluginController.hsp_itemInfo_getQuantity(itemNum);
		}

		public long GetSentMemberNo()
		{
			return HSPUnityPluginController.hsp_itemInfo_getSentMemberNo(itemNum);
		}

		public string GetStoreId()
		{
			return Util.GetSystemString(HSPUnityPluginController.hsp_itemInfo_getStoreId(itemNum));
		}
	}

	public interface HSPRequestItemDeliveryCB
	{
		void OnRequestItemDelivery(HSPResult result, long transactionId, List<HSPItemInfo> itemInfoList, string receipt);
	}

	public static void RequestItemDelivery(HSPRequestItemDeliveryCB callback)
	{
		HSPLog.Debug("Request item delivery");

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_itemDelivery_requestItemDelivery(key);
	}

	/// <summary>
	/// No reply: the platform only marks the items as delivered.
	/// </summary>
	public static void FinishItemDelivery(long transactionId, List<long> itemSequences)
	{
		HSPLog.Debug(string.Format("Finish item delivery. Transaction id : {0}, item count : {1}", transactionId, itemSequences.Count));

		HSPUnityPluginController.hsp_itemDelivery_finishItemDelivery(transactionId, itemSequences.ToArray());
	}
}
