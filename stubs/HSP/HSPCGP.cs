// Stand-in for the HSP SDK's HSPCGP (not in the tree): cross-game promotion. It carries both forms
// the callers use: the promotion-state check with GetPromotionInfo() and CompletePromotion(bool)
// (Promotion.cs), and the per-shape check with promotion items (CGPExample.cs). Replies come to
// the CGP handlers of HSPUnityPluginController.Sdk.cs; the promotion data is read from the
// platform as field strings (see HSPUnityPlugin).
using System.Collections.Generic;

using NE.Hsp;

public class HSPCGP
{
	public enum HSPShapeType
	{
		SHAPE_TYPE_BASE,
		SHAPE_TYPE_POPUP,
		SHAPE_TYPE_INGAME
	}

	/// <summary>
	/// STATE_* are the states of one shape (per-shape check); None, ExistPromotion and ExistReward
	/// are the states of the promotion-state check.
	/// </summary>
	public enum HSPPromotionState
	{
		STATE_NO_PROMOTION,
		STATE_BANNER_AD,
		STATE_REWARD_PROMOTION,
		STATE_BOTH_PROMOTION,
		None,
		ExistPromotion,
		ExistReward
	}

	public class HSPPromotionInfo
	{
		private string rewardCode;
		private string rewardValue;

		public HSPPromotionInfo(string rewardCode, string rewardValue)
		{
			this.rewardCode = rewardCode;
			this.rewardValue = rewardValue;
		}

		public string GetRewardCode()
		{
			return rewardCode;
		}

		public string GetRewardValue()
		{
			return rewardValue;
		}
	}

	public class HSPPromotionItem
	{
		private int promotionType;
		private string promotionId;
		private string bannerLandUrl;
		private string bannerPortUrl;
		private string typeCode;
		private string buttonUrl;
		private string eventUrl;
		private string bubbleText;
		private string rewardCode;
		private string rewardValue;

		public HSPPromotionItem(int promotionType, string promotionId, string bannerLandUrl, string bannerPortUrl, string typeCode,
			string buttonUrl, string eventUrl, string bubbleText, string rewardCode, string rewardValue)
		{
			this.promotionType = promotionType;
			this.promotionId = promotionId;
			this.bannerLandUrl = bannerLandUrl;
			this.bannerPortUrl = bannerPortUrl;
			this.typeCode = typeCode;
			this.buttonUrl = buttonUrl;
			this.eventUrl = eventUrl;
			this.bubbleText = bubbleText;
			this.rewardCode = rewardCode;
			this.rewardValue = rewardValue;
		}

		public int GetPromotionType()
		{
			return promotionType;
		}

		public string GetPromotionId()
		{
			return promotionId;
		}

		public string GetPromotionBannerLandUrl()
		{
			return bannerLandUrl;
		}

		public string GetPromotionBannerPortUrl()
		{
			return bannerPortUrl;
		}

		public string GetTypeCode()
		{
			return typeCode;
		}

		public string GetButtonUrl()
		{
			return buttonUrl;
		}

		public string GetEventUrl()
		{
			return eventUrl;
		}

		public string GetBubbleText()
		{
			return bubbleText;
		}

		public string GetRewardCode()
		{
			return rewardCode;
		}

		public string GetRewardValue()
		{
			return rewardValue;
		}
	}

	public interface HSPCheckPromotionCB
	{
		void OnCheckPromotion(HSPPromotionState promotionState, HSPResult result);
	}

	public interface HSPCheckPromotionMapCB
	{
		void OnCheckPromotion(Dictionary<int, int> promotionStateMap, HSPResult result);
	}

	public interface HSPSendCustomDataCB
	{
		void OnSendCustomData(HSPResult result);
	}

	public static void CheckPromotion(HSPCheckPromotionCB callback)
	{
		HSPLog.Debug("Check promotion state");

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_cgp_checkPromotionState(key);
	}

	/// <summary>
	/// The reply maps each shape type to its promotion state.
	/// </summary>
	public static void CheckPromotion(HSPCheckPromotionMapCB callback)
	{
		HSPLog.Debug("Check promotion");

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_cgp_checkPromotion(key);
	}

	/// <summary>
	/// Field string: reward code, reward value.
	/// </summary>
	public static HSPPromotionInfo GetPromotionInfo()
	{
		string data = Util.GetSystemString(HSPUnityPluginController.hsp_cgp_getPromotionInfo());

		string rewardCode = null;
		string rewardValue = null;
		HSPUnityPlugin.GetStringValue(ref data, ref rewardCode);
		HSPUnityPlugin.GetStringValue(ref data, ref rewardValue);

		return new HSPPromotionInfo(rewardCode, rewardValue);
	}

	/// <summary>
	/// Field string: item count, then per item its promotion type (int), id, banner URLs (land,
	/// portrait), type code, button URL, event URL, bubble text, reward code and reward value.
	/// </summary>
	public static List<HSPPromotionItem> GetPromotionInfo(HSPShapeType shapeType)
	{
		List<HSPPromotionItem> items = new List<HSPPromotionItem>();
		string data = Util.GetSystemString(HSPUnityPluginController.hsp_cgp_getPromotionItems((int)shapeType));

		int itemCount = 0;
		HSPUnityPlugin.GetIntValue(ref data, ref itemCount);
		for (int i = 0; i < itemCount; i++) {
			int promotionType = 0;
			string[] texts = new string[9];
			HSPUnityPlugin.GetIntValue(ref data, ref promotionType);
			for (int j = 0; j < texts.Length; j++) {
				HSPUnityPlugin.GetStringValue(ref data, ref texts[j]);
			}
			items.Add(new HSPPromotionItem(promotionType, texts[0], texts[1], texts[2], texts[3], texts[4], texts[5], texts[6], texts[7], texts[8]));
		}

		return items;
	}

	public static void LaunchPromotion()
	{
		HSPLog.Debug("Launch promotion");

		HSPUnityPluginController.hsp_cgp_launchPromotion();
	}

	public static void LaunchPromotion(HSPPromotionItem item)
	{
		HSPLog.Debug("Launch promotion item");

		HSPUnityPluginController.hsp_cgp_launchPromotionItem(item.GetPromotionId());
	}

	public static void LaunchPromotionListInWeb()
	{
		HSPLog.Debug("Launch promotion list in web");

		HSPUnityPluginController.hsp_cgp_launchPromotionListInWeb();
	}

	/// <summary>
	/// Completes the promotion found by the promotion-state check; reward tells that its reward was
	/// given.
	/// </summary>
	public static void CompletePromotion(bool reward)
	{
		HSPLog.Debug("Complete promotion. Reward : " + reward);

		HSPUnityPluginController.hsp_cgp_completePromotion(reward);
	}

	/// <summary>
	/// A null item is passed on as a null id, which the platform turns down.
	/// </summary>
	public static void CompletePromotion(HSPPromotionItem item)
	{
		HSPLog.Debug("Complete promotion item");

		HSPUnityPluginController.hsp_cgp_completePromotionItem(item == null ? null : item.GetPromotionId());
	}

	public static void CompleteInstallPromotion(HSPPromotionItem item)
	{
		HSPLog.Debug("Complete install promotion item");

		HSPUnityPluginController.hsp_cgp_completeInstallPromotion(item == null ? null : item.GetPromotionId());
	}

	public static void SendCustomData(string dataKey, long value, HSPSendCustomDataCB callback)
	{
		HSPLog.Debug(string.Format("Send custom data. Key : {0}, value : {1}", dataKey, value));

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_cgp_sendCustomData(dataKey, value, key);
	}
}
