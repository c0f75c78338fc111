// Stand-in for the HSP SDK's HSPPayment (not in the tree): in-app purchases through the store and
// the product list. Replies come to the payment handlers of HSPUnityPluginController.Sdk.cs.
using System.Collections.Generic;

using NE.Hsp;

public class HSPPayment
{
	public interface HSPPurchaseCB
	{
		void OnPurchase(HSPResult result);
	}

	public interface HSPProductInfosCB
	{
		void onProductInfos(List<HSPPaymentProductInfo> productInfos, HSPResult result);
	}

	public interface HSPGoogleProductInfoCB
	{
		void onProductInfos(List<GoogleProductInfo> googleProductInfoList);
	}

	public interface HSPStoreProductInfoCB
	{
		void onProductInfos(List<StoreProductInfo> storeProductInfoList);
	}

	public static void Purchase(string productId, HSPPurchaseCB callback)
	{
		HSPLog.Debug("Purchase. Product id : " + productId);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_payment_purchase(productId, key);
	}

	/// <summary>
	/// Buys the product as a gift for the member memberNo.
	/// </summary>
	public static void Purchase(string productId, long memberNo, HSPPurchaseCB callback)
	{
		HSPLog.Debug(string.Format("Purchase for gift. Product id : {0}, member no : {1}", productId, memberNo));

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_payment_purchaseForGift(productId, memberNo, key);
	}

	public static void requestProductInfos(HSPProductInfosCB callback)
	{
		HSPLog.Debug("Request product infos");

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_payment_requestProductInfos(key);
	}

	public static void requestGoogleIabProductInfos(List<string> productIds, HSPGoogleProductInfoCB callback)
	{
		HSPLog.Debug("Request Google product infos. Id count : " + productIds.Count);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_payment_requestGoogleIabProductInfos(productIds.ToArray(), key);
	}
}
