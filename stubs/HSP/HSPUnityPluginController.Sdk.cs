// Stand-in for the missing part of the HSP SDK's reply side (not in the tree): the reply handlers
// of HSPUnityPluginController for the requests of the stand-in classes in this folder (profiles,
// member data, payment, item delivery, CGP, messages, util), written in the style of the handlers
// in Game/HSPUnityPluginController.cs. Each reads the reply string front to back: callback
// code first, then the fields in the order the platform wrote them, the result code last.
using System.Collections.Generic;
using NE.Hsp;

public partial class HSPUnityPluginController
{
	#region Profile events
	/// <summary>
	/// Reply layout: callback code, profile count, that many profile ids, result code.
	/// </summary>
	public void hsp_profile_loadProfiles_onProfilesLoad(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPProfile.HSPLoadProfilesCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPProfile.HSPLoadProfilesCB;
		if(callback != null) {
			List<HSPProfile> profiles = new List<HSPProfile>();
			int profiles_count = 0;
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref profiles_count);
			for(int i=0; i<profiles_count; ++i) {
				int id = 0;
				HSPUnityPlugin.GetIntValue(ref res, ref id);
				profiles.Add(new HSPProfile(id));
			}
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug(string.Format("Load profiles success. Profile count : {0}", profiles_count));
			} else {
				HSPLog.Debug(string.Format("Failed to load profiles. Err code : {0:x}", result.GetCode()));
			}
			callback.OnProfilesLoad(profiles, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, detailed profile id (-1 for none, then the callback gets null),
	/// result code.
	/// </summary>
	public void hsp_profile_loadDetailedProfile_onDetailedProfileLoad(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPProfile.HSPLoadDetailedProfileCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPProfile.HSPLoadDetailedProfileCB;
		if(callback != null) {
			int id = -1;
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref id);
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPDetailedProfile detailedProfile = null;
			if(id != -1) {
				detailedProfile = new HSPDetailedProfile(id);
			}
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Load detailed profile success");
			} else {
				HSPLog.Debug(string.Format("Failed to load detailed profile. Err code : {0:x}", result.GetCode()));
			}
			callback.OnDetailedProfileLoad(detailedProfile, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, my profile id (-1 for none, then the callback gets null),
	/// result code.
	/// </summary>
	public void hsp_myProfile_loadMyProfile_onMyProfileLoad(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPMyProfile.HSPLoadMyProfileCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPMyProfile.HSPLoadMyProfileCB;
		if(callback != null) {
			int id = -1;
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref id);
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPMyProfile myProfile = null;
			if(id != -1) {
				myProfile = new HSPMyProfile(id);
			}
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Load my profile success");
			} else {
				HSPLog.Debug(string.Format("Failed to load my profile. Err code : {0:x}", result.GetCode()));
			}
			callback.OnMyProfileLoad(myProfile, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, result code. The gender and today words replies read the same.
	/// </summary>
	public void hsp_myProfile_reportNickname_onReport(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPMyProfile.HSPReportNicknameCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPMyProfile.HSPReportNicknameCB;
		if(callback != null) {
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			callback.OnReport(new HSPResult(result_Code));
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	public void hsp_myProfile_reportGender_onReport(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPMyProfile.HSPReportGenderCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPMyProfile.HSPReportGenderCB;
		if(callback != null) {
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			callback.OnReport(new HSPResult(result_Code));
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	public void hsp_myProfile_reportTodayWords_onReport(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPMyProfile.HSPReportTodayWordsCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPMyProfile.HSPReportTodayWordsCB;
		if(callback != null) {
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			callback.OnReport(new HSPResult(result_Code));
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, result code.
	/// </summary>
	public void hsp_myProfile_uploadProfileImage_onUpload(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPMyProfile.HSPUploadProfileImageCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPMyProfile.HSPUploadProfileImageCB;
		if(callback != null) {
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			callback.OnUpload(new HSPResult(result_Code));
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}
	#endregion

	#region Member data events
	/// <summary>
	/// Reply layout: callback code, pair count, then that many pairs of string key and string
	/// value, result code.
	/// </summary>
	public void hsp_memberDataStorage_loadMemberData_onMemberDataLoad(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPMemberDataStorage.HSPLoadMemberDataCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPMemberDataStorage.HSPLoadMemberDataCB;
		if(callback != null) {
			Dictionary<string, string> dataDic = new Dictionary<string, string>();
			int data_count = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref data_count);
			for(int i=0; i<data_count; ++i) {
				string dataKey = null;
				string dataValue = null;
				HSPUnityPlugin.GetStringValue(ref res, ref dataKey);
				HSPUnityPlugin.GetStringValue(ref res, ref dataValue);
				dataDic.Add(dataKey, dataValue);
			}
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug(string.Format("Load member data success. Data count : {0}", data_count));
			} else {
				HSPLog.Debug(string.Format("Failed to load member data. Err code : {0:x}", result.GetCode()));
			}
			callback.OnMemberDataLoad(dataDic, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, result code. The remove reply reads the same.
	/// </summary>
	public void hsp_memberDataStorage_saveMemberData_onMemberDataSave(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPMemberDataStorage.HSPSaveMemberDataCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPMemberDataStorage.HSPSaveMemberDataCB;
		if(callback != null) {
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			callback.OnMemberDataSave(new HSPResult(result_Code));
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	public void hsp_memberDataStorage_removeMemberData_onMemberDataRemove(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPMemberDataStorage.HSPRemoveMemberDataCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPMemberDataStorage.HSPRemoveMemberDataCB;
		if(callback != null) {
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			callback.OnMemberDataRemove(new HSPResult(result_Code));
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}
	#endregion

	#region Payment events
	/// <summary>
	/// Reply layout: callback code, result code. Both purchase requests (own and gift) answer here.
	/// </summary>
	public void hsp_payment_purchase_onPurchase(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPPayment.HSPPurchaseCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPPayment.HSPPurchaseCB;
		if(callback != null) {
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Purchase success");
			} else {
				HSPLog.Debug(string.Format("Failed to purchase. Err code : {0:x}", result.GetCode()));
			}
			callback.OnPurchase(result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, product count, that many product ids, result code.
	/// </summary>
	public void hsp_payment_requestProductInfos_onProductInfos(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPPayment.HSPProductInfosCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPPayment.HSPProductInfosCB;
		if(callback != null) {
			List<HSPPaymentProductInfo> productInfos = new List<HSPPaymentProductInfo>();
			int products_count = 0;
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref products_count);
			for(int i=0; i<products_count; ++i) {
				int id = 0;
				HSPUnityPlugin.GetIntValue(ref res, ref id);
				productInfos.Add(new HSPPaymentProductInfo(id));
			}
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug(string.Format("Request product infos success. Product count : {0}", products_count));
			} else {
				HSPLog.Debug(string.Format("Failed to request product infos. Err code : {0:x}", result.GetCode()));
			}
			callback.onProductInfos(productInfos, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, product count, then per product its id, title, description,
	/// price, currency code and type. The store gives no result code.
	/// </summary>
	public void hsp_payment_requestGoogleIabProductInfos_onProductInfos(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPPayment.HSPGoogleProductInfoCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPPayment.HSPGoogleProductInfoCB;
		if(callback != null) {
			List<GoogleProductInfo> productInfos = new List<GoogleProductInfo>();
			int products_count = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref products_count);
			for(int i=0; i<products_count; ++i) {
				GoogleProductInfo productInfo = new GoogleProductInfo();
				HSPUnityPlugin.GetStringValue(ref res, ref productInfo.mProductId);
				HSPUnityPlugin.GetStringValue(ref res, ref productInfo.mTitle);
				HSPUnityPlugin.GetStringValue(ref res, ref productInfo.mDescription);
				HSPUnityPlugin.GetStringValue(ref res, ref productInfo.mPrice);
				HSPUnityPlugin.GetStringValue(ref res, ref productInfo.mCurrencyCode);
				HSPUnityPlugin.GetStringValue(ref res, ref productInfo.mType);
				productInfos.Add(productInfo);
			}
			HSPLog.Debug(string.Format("Google product infos. Product count : {0}", products_count));
			callback.onProductInfos(productInfos);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, transaction id (long), item count, that many item ids, receipt,
	/// result code.
	/// </summary>
	public void hsp_itemDelivery_requestItemDelivery_onRequestItemDelivery(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPItemDelivery.HSPRequestItemDeliveryCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPItemDelivery.HSPRequestItemDeliveryCB;
		if(callback != null) {
			long transactionId = 0;
			List<HSPItemDelivery.HSPItemInfo> itemInfoList = new List<HSPItemDelivery.HSPItemInfo>();
			int items_count = 0;
			string receipt = null;
			int result_Code = 0;
			HSPUnityPlugin.GetLongValue(ref res, ref transactionId);
			HSPUnityPlugin.GetIntValue(ref res, ref items_count);
			for(int i=0; i<items_count; ++i) {
				int id = 0;
				HSPUnityPlugin.GetIntValue(ref res, ref id);
				itemInfoList.Add(new HSPItemDelivery.HSPItemInfo(id));
			}
			HSPUnityPlugin.GetStringValue(ref res, ref receipt);
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug(string.Format("Request item delivery success. Item count : {0}", items_count));
			} else {
				HSPLog.Debug(string.Format("Failed to request item delivery. Err code : {0:x}", result.GetCode()));
			}
			callback.OnRequestItemDelivery(result, transactionId, itemInfoList, receipt);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}
	#endregion

	#region CGP events
	/// <summary>
	/// Reply layout: callback code, pair count, then that many pairs of shape type and promotion
	/// state (both int), result code.
	/// </summary>
	public void hsp_cgp_checkPromotion_onCheckPromotion(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPCGP.HSPCheckPromotionMapCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPCGP.HSPCheckPromotionMapCB;
		if(callback != null) {
			Dictionary<int, int> promotionStateMap = new Dictionary<int, int>();
			int pairs_count = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref pairs_count);
			for(int i=0; i<pairs_count; ++i) {
				int shapeType = 0;
				int promotionState = 0;
				HSPUnityPlugin.GetIntValue(ref res, ref shapeType);
				HSPUnityPlugin.GetIntValue(ref res, ref promotionState);
				promotionStateMap.Add(shapeType, promotionState);
			}
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Check promotion success");
			} else {
				HSPLog.Debug(string.Format("Failed to check promotion. Err code : {0:x}", result.GetCode()));
			}
			callback.OnCheckPromotion(promotionStateMap, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, promotion state (int), result code.
	/// </summary>
	public void hsp_cgp_checkPromotionState_onCheckPromotion(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPCGP.HSPCheckPromotionCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPCGP.HSPCheckPromotionCB;
		if(callback != null) {
			int promotionState = 0;
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref promotionState);
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug("Check promotion state success. State : " + (HSPCGP.HSPPromotionState)promotionState);
			} else {
				HSPLog.Debug(string.Format("Failed to check promotion state. Err code : {0:x}", result.GetCode()));
			}
			callback.OnCheckPromotion((HSPCGP.HSPPromotionState)promotionState, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, result code.
	/// </summary>
	public void hsp_cgp_sendCustomData_onSendCustomData(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPCGP.HSPSendCustomDataCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPCGP.HSPSendCustomDataCB;
		if(callback != null) {
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			callback.OnSendCustomData(new HSPResult(result_Code));
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}
	#endregion

	#region Message and util events
	/// <summary>
	/// Reply layout: callback code, notice count (int), result code.
	/// </summary>
	public void hsp_message_queryNewNoticeCount_onNewNoticeCountReceive(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPMessage.HSPQueryNewNoticeCountCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPMessage.HSPQueryNewNoticeCountCB;
		if(callback != null) {
			int noticeCount = 0;
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref noticeCount);
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			HSPResult result = new HSPResult(result_Code);
			if(result.IsSuccess()) {
				HSPLog.Debug(string.Format("Query new notice count success. Count : {0}", noticeCount));
			} else {
				HSPLog.Debug(string.Format("Failed to query new notice count. Err code : {0:x}", result.GetCode()));
			}
			callback.OnNewNoticeCountReceive(noticeCount, result);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, result code.
	/// </summary>
	public void hsp_message_setPushNotification_onPushNotificationSet(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPMessage.HSPSetPushNotificationCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPMessage.HSPSetPushNotificationCB;
		if(callback != null) {
			int result_Code = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref result_Code);
			callback.OnPushNotificationSet(new HSPResult(result_Code));
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, agreed (int, 1 = the user agreed). No result code.
	/// </summary>
	public void hsp_util_alertViewWithToastTerms_onCheckResult(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPUtil.HSPAlertViewWithToastTermsCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPUtil.HSPAlertViewWithToastTermsCB;
		if(callback != null) {
			int isAgree = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref isAgree);
			callback.onCheckResult(isAgree == 1);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}

	/// <summary>
	/// Reply layout: callback code, Joga result (int). No result code.
	/// </summary>
	public void hsp_util_jogaWebView_onResult(string res) {
		int cbcode = -1;
		HSPUnityPlugin.GetIntValue(ref res, ref cbcode);
		HSPUtil.HSPJogaWebViewCB callback = HSPCallbackHandler.GetCallback(cbcode) as HSPUtil.HSPJogaWebViewCB;
		if(callback != null) {
			int resultStatus = 0;
			HSPUnityPlugin.GetIntValue(ref res, ref resultStatus);
			callback.onResult((HSPUtil.HSPJogaResult)resultStatus);
			HSPCallbackHandler.UnregisterCallback(cbcode);
		}
	}
	#endregion
}
