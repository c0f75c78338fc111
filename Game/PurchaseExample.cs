/*
 * Drives an on-screen test panel for purchases, product listings and item delivery. It has the
 * same layout as the profile panel: a scrollable button column on the left and a text area on the
 * right that shows the static textString. Each button checks its text fields, then calls
 * HSPPayment or HSPItemDelivery with a new nested callback object. The callbacks format what comes
 * back into textString, which the next OnGUI pass draws; most replace the text, while the store
 * product-info callbacks append to it. Item delivery takes two steps: a request returns a
 * transaction ID with item sequences, and the finish call takes that ID with one or two sequences.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PurchaseExample : MonoBehaviour
{
    private Vector2 scrollPosition = Vector2.zero;
	private string purchaseProductId = string.Empty;
	private string purchaseForGiftProductId = string.Empty;
	private string memberNoForGift = string.Empty;
	/// <summary>
	/// Preset so that the store product-info button works without typing; the field can still be
	/// edited or cleared.
	/// </summary>
	private string googleAppleProductId = "hsp.banana.10";
	private string deliveryTxId = string.Empty;
	private string itemSeq1 = string.Empty;
	private string itemSeq2 = string.Empty;
	
	/// <summary>
	/// Static so that the nested callbacks, which hold no reference to this component, can write
	/// results for OnGUI to draw.
	/// </summary>
	private static string textString = string.Empty;


	void Awake()
	{
		// The panel starts hidden, and OnGUI draws nothing until the component is enabled.
		this.enabled = false;
	}

	
	void OnGUI()
	{	
		HSPGUI.PresetGUI();
		GUILayout.Space(10);
		
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		
		// While the first touch is moving, its vertical drag delta is added to the scroll offset,
		// so the menu scrolls on touch screens.
		if(Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Moved) {
				scrollPosition.y += Input.GetTouch(0).deltaPosition.y;
			}
		}
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.MinWidth(HSPGUI.MenuWidth));


		if (HSPGUI.Button("Back to main")) {
			GameObject.Find("HSPExample").GetComponent<HSPExample>().enabled = true;
			this.enabled = false;
		}
		GUILayout.Space(10);

        HSPGUI.LabelAndTextField("Product ID", ref purchaseProductId);
        if (HSPGUI.Button("Purchase")) {
            // An empty product ID sends nothing; any other text is passed on exactly as typed.
            if (!string.IsNullOrEmpty(purchaseProductId)) {
                HSPPayment.Purchase(purchaseProductId, new CallbackPurchase());
            }
        }

        HSPGUI.LabelAndTextField("Product ID", ref purchaseForGiftProductId);
        HSPGUI.LabelAndTextField("Member No", ref memberNoForGift);
        if (HSPGUI.Button("Purchase for Gift")) {
            if (!string.IsNullOrEmpty(purchaseForGiftProductId) && !string.IsNullOrEmpty(memberNoForGift)) {
                // The member number goes through Convert.ToInt64, which throws FormatException for
                // text such as "abc" and OverflowException beyond the long range. In either case
                // the purchase is not sent.
                HSPPayment.Purchase(purchaseForGiftProductId, Convert.ToInt64(memberNoForGift), new CallbackPurchase());
            }
        }
        
        if (HSPGUI.Button("Request product info")) {
            // Takes no input; the product list comes back through CallbackReqProductInfo.
            HSPPayment.requestProductInfos(new CallbackReqProductInfo());
        }

        HSPGUI.LabelAndTextField("Product ID", ref googleAppleProductId);
        if (HSPGUI.Button("Request Google product info")) {
        	// The list holds at most one ID. With the field empty it stays empty and no request is
        	// made.
        	List<string> productIdList = new List<string>();
            if (!string.IsNullOrEmpty(googleAppleProductId)) {
                productIdList.Add(googleAppleProductId);
            }

            if (productIdList.Count > 0) {
                HSPPayment.requestGoogleIabProductInfos(productIdList, new CallbackGoogleProductInfo());
            }
        }
    	
    	if (HSPGUI.Button("Request item delivery")) {
    		HSPItemDelivery.RequestItemDelivery(new CallbackReqItemDelivery());
    	}
    	
    	if (HSPGUI.Button("Finish item delivery")) {
    		// Nothing is sent unless the transaction ID and at least one item sequence are filled
    		// in. Each filled value goes through Convert.ToInt64, so non-numeric text throws
    		// before the call.
    		if (!string.IsNullOrEmpty(deliveryTxId)) {
    			List<long> itemSeqList = new List<long>();
    			if (!string.IsNullOrEmpty(itemSeq1)) {
	    			itemSeqList.Add(Convert.ToInt64(itemSeq1));
	    		}
	    		if (!string.IsNullOrEmpty(itemSeq2)) {
	    			itemSeqList.Add(Convert.ToInt64(itemSeq2));
	    		}
	    		
	    		if (itemSeqList.Count > 0) {
	    			// No callback is passed here, so the outcome of finishing the delivery does
	    			// not reach textString.
	    			HSPItemDelivery.FinishItemDelivery(Convert.ToInt64(deliveryTxId), itemSeqList);
	    		}
    		}
    	}
    	
    	GUILayout.EndScrollView();
		GUILayout.EndVertical();
		GUILayout.BeginVertical();
		// The right column is half the screen wide and full height, and shows the latest result
		// text.
		Rect textArea = GUILayoutUtility.GetRect(Screen.width/2, Screen.height);
		GUI.TextArea(textArea, textString);
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		
		HSPGUI.RestoreGUI();
	}

	#region Callback
	public class CallbackPurchase : HSPPayment.HSPPurchaseCB
	{
		public void OnPurchase(HSPResult result)
		{
			// The using block disposes the result after its status text is built.
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult(result);
			}
		}
	}
	
	public class CallbackReqProductInfo : HSPPayment.HSPProductInfosCB
	{
		public void onProductInfos(List<HSPPaymentProductInfo> productInfos, HSPResult result)
		{
			using(result)
            {
				textString = HSPExampleUtil.GetDisplayHSPResult(result);
				
				if(result.IsSuccess()) {
					// For each product this lists its own fields, then every item it contains,
					// then a blank line that separates it from the next product.
					textString += HSPExampleUtil.GetDisplayCallbackResult("Total count", productInfos.Count);

					foreach(HSPPaymentProductInfo productInfo in productInfos) {
						textString += HSPExampleUtil.GetDisplayCallbackResult("ID", productInfo.GetProductID());
                        textString += HSPExampleUtil.GetDisplayCallbackResult("Name", productInfo.GetProductName());
                        textString += HSPExampleUtil.GetDisplayCallbackResult("Info", productInfo.GetProductInformation());
                        textString += HSPExampleUtil.GetDisplayCallbackResult("Description", productInfo.GetProductDescription());
                        textString += HSPExampleUtil.GetDisplayCallbackResult("Price", productInfo.GetPrice());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Currency", productInfo.GetCurrency());
                        // Shows the validity window as one value, with the start and end joined by
                        // " ~ ".
                        textString += HSPExampleUtil.GetDisplayCallbackResult("Valid date", string.Format("{0} ~ {1}", productInfo.GetValidStartDate(), productInfo.GetValidEndDate()));
						foreach(HSPPaymentItemInfo iteminfo in productInfo.GetItemInfoList())
						{							
							textString += HSPExampleUtil.GetDisplayCallbackResult("Item ID", iteminfo.GetItemID(), true);
							textString += HSPExampleUtil.GetDisplayCallbackResult("Item name", iteminfo.GetItemName(), true);
							textString += HSPExampleUtil.GetDisplayCallbackResult("Item info", iteminfo.GetItemInfomation(), true);
							textString += HSPExampleUtil.GetDisplayCallbackResult("Item desc", iteminfo.GetItemDescription(), true);
							textString += HSPExampleUtil.GetDisplayCallbackResult("Provide type", iteminfo.GetItemProvideType(), true);
							textString += HSPExampleUtil.GetDisplayCallbackResult("Item quantity", iteminfo.GetItemQuantity(), true);
							textString += HSPExampleUtil.GetDisplayCallbackResult("Item use type", iteminfo.GetItemUseType(), true);
                        }
						textString += "\n";
						
						// Each product is disposed after its items are printed, so it cannot be
						// read after this loop.
						productInfo.Dispose();
					}
				}
            }
		}
	}
	
	public class CallbackGoogleProductInfo : HSPPayment.HSPGoogleProductInfoCB
	{
		/// <summary>
		/// No HSPResult is passed, so there is no status line. Lines are appended with += and never
		/// cleared here, so repeated requests pile up below the earlier text.
		/// </summary>
		public void onProductInfos(List<GoogleProductInfo> googleProductInfoList)
		{
			foreach(GoogleProductInfo productInfo in googleProductInfoList) {
				textString += HSPExampleUtil.GetDisplayCallbackResult("Product ID", productInfo.mProductId);
				textString += HSPExampleUtil.GetDisplayCallbackResult("Title", productInfo.mTitle);
				textString += HSPExampleUtil.GetDisplayCallbackResult("Desc.", productInfo.mDescription);
				// Price and currency code are joined with no separator, so a price of 1200 with
				// "KRW" shows as "1200KRW".
				textString += HSPExampleUtil.GetDisplayCallbackResult("Price", productInfo.mPrice+productInfo.mCurrencyCode);
				textString += HSPExampleUtil.GetDisplayCallbackResult("Type", productInfo.mType);
				textString += "\n";
			}
		}
	}
    
    public class CallbackAppleProductInfo : HSPPayment.HSPStoreProductInfoCB
    {
        /// <summary>
        /// Uses the same format as the Google callback plus a price-locale line, and likewise
        /// appends to the existing text.
        /// </summary>
        public void onProductInfos(List<StoreProductInfo> storeProductInfoList) {
            foreach(StoreProductInfo productInfo in storeProductInfoList) {
                textString += HSPExampleUtil.GetDisplayCallbackResult("Product ID", productInfo.mProductIdentifier);
                textString += HSPExampleUtil.GetDisplayCallbackResult("Title", productInfo.mlocalizedTitle);
                textString += HSPExampleUtil.GetDisplayCallbackResult("Desc.", productInfo.mlocalizedDescription);
                textString += HSPExampleUtil.GetDisplayCallbackResult("Price", productInfo.mPrice+productInfo.mCurrencyCode);
                textString += HSPExampleUtil.GetDisplayCallbackResult("Price locale", productInfo.mPriceLocale);
                textString += "\n";
            }
        }
    }

	public class CallbackReqItemDelivery : HSPItemDelivery.HSPRequestItemDeliveryCB
	{
		public void OnRequestItemDelivery(HSPResult result, long transactionId, List<HSPItemDelivery.HSPItemInfo> itemInfoList, string receipt)
		{
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult(result);
				
				if(result.IsSuccess()) {
					// The transaction ID and the item sequences listed below are the values the
					// finish-delivery call takes.
					textString += HSPExampleUtil.GetDisplayCallbackResult("Delivery transaction ID", transactionId);
					textString += HSPExampleUtil.GetDisplayCallbackResult("Total count", itemInfoList.Count);
					textString += HSPExampleUtil.GetDisplayCallbackResult("Receipt", receipt);
					foreach(HSPItemDelivery.HSPItemInfo itemInfo in itemInfoList) {
						textString += HSPExampleUtil.GetDisplayCallbackResult("Item ID", itemInfo.GetItemId());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Item Seq", itemInfo.GetItemSequence());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Quantity", itemInfo.GetQuantity());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Sent member No", itemInfo.GetSentMemberNo());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Store ID", itemInfo.GetStoreId());
						textString += "\n";
					}
				}
			}
		}
	}
	#endregion
}
