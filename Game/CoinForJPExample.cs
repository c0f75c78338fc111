/*
 * A GUI panel that calls the HSPCoinJp coin API with fixed sample requests and shows the replies
 * as text. Each button builds its request from constant values plus the member number read from
 * HSPCore at click time, and passes a new callback object. The callbacks run later and rebuild or
 * extend the static textString, which the right-hand text area draws each frame. The component
 * starts disabled, and Back to main re-enables HSPExample and disables this one.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinForJPExample : MonoBehaviour
{
	private Vector2 scrollPosition = Vector2.zero;

	/// <summary>
	/// Static so the nested callback classes, which have no reference to this component, can set
	/// what the text area shows.
	/// </summary>
	static string textString = string.Empty;

	/// <summary>
	/// Shared by Charge coin and Use coin, so both replies show the same code, sequence, amount and
	/// balance fields.
	/// </summary>
	public class CallbackCoin : HSPCoinJp.HSPCoinCB
	{
		public void onCoin(HSPCoinData returnData, HSPResult result)
		{
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult (result);
				// The null check means a success that carries no data shows only the result line.
				if (result.IsSuccess () && returnData != null)
				{
					textString += HSPExampleUtil.GetDisplayCallbackResult("Code", returnData.GetRtnCd());
					textString += HSPExampleUtil.GetDisplayCallbackResult("Pay Sequence", returnData.GetRtnPaySeq());
					textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 1 amount", returnData.GetChrg1Amt());
					textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 2 amount", returnData.GetChrg2Amt());
					textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 3 amount", returnData.GetChrg3Amt());
					textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 4 amount", returnData.GetChrg4Amt());
					textString += HSPExampleUtil.GetDisplayCallbackResult("Total charge amount", returnData.GetMinusAmt());
					textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 1 balance", returnData.GetChrg1Bal());
					textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 2 balance", returnData.GetChrg2Bal());
					textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 3 balance", returnData.GetChrg3Bal());
					textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 4 balance", returnData.GetChrg4Bal());
					textString += HSPExampleUtil.GetDisplayCallbackResult("Total charge balance", returnData.GetMinusBal());

					// Disposed only after every getter above has run, so it must stay after the
					// last field read.
					returnData.Dispose ();
				}
			}
		}
	}

	public class CallbackQueryCoinBalance : HSPCoinJp.HSPQueryCoinBalanceCB
	{
		/// <summary>
		/// Balances arrive as plain longs, so result is the only thing disposed here.
		/// </summary>
		public void onQueryCoinBalance(long chrg1Bal, long chrg2Bal, long chrg3Bal, long chrg4Bal, long totalBal, string reserved, HSPResult result)
		{
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult (result);

				// On failure the text holds only the result line, with no balances.
				if (result.IsSuccess ())
				{
					textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 1 balance", chrg1Bal);
					textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 2 balance", chrg2Bal);
					textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 3 balance", chrg3Bal);
					textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 4 balance", chrg4Bal);
					textString += HSPExampleUtil.GetDisplayCallbackResult("Total charge balance", totalBal);
				}
			}
		}
	}

	public class CallbackQueryChargeCoinHistory : HSPCoinJp.HSPQueryChargeCoinHistoryCB
	{
		public void onQueryChargeCoinHistory (List<HSPChargeCoinHistory> chargeCoinHistoryList, string reserved, HSPResult result)
		{
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult (result);

				if (result.IsSuccess ())
				{
					// Each entry becomes a block of labelled lines ending in a blank line. Each
					// entry is disposed right after its fields are read.
					foreach (var chargeCoinHistory in chargeCoinHistoryList)
					{
						textString += HSPExampleUtil.GetDisplayCallbackResult("Package sequence", chargeCoinHistory.GetPkgSeq ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Payment sequence", chargeCoinHistory.GetPaySeq ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Tr type", chargeCoinHistory.GetTrType ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Payment amount", chargeCoinHistory.GetPayAmt ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Coin balance", chargeCoinHistory.GetCoinBal ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 1 balance", chargeCoinHistory.GetChrg1Bal ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 2 balance", chargeCoinHistory.GetChrg2Bal ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 3 balance", chargeCoinHistory.GetChrg3Bal ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 4 balance", chargeCoinHistory.GetChrg4Bal ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 1 amount", chargeCoinHistory.GetChrg1Amt ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 2 amount", chargeCoinHistory.GetChrg2Amt ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 3 amount", chargeCoinHistory.GetChrg3Amt ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 4 amount", chargeCoinHistory.GetChrg4Amt ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Pg ID", chargeCoinHistory.GetPgId ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Cp ID", chargeCoinHistory.GetCpId ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Memo", chargeCoinHistory.GetMemo ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Manager ID", chargeCoinHistory.GetMgrId ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Item ID", chargeCoinHistory.GetItemId ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Title", chargeCoinHistory.GetTitle ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Payment date", chargeCoinHistory.GetPayDate ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Cancel?", chargeCoinHistory.GetCancelFg ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Item ID for charging", chargeCoinHistory.GetChargeItemId ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Currency", chargeCoinHistory.GetCurrency ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Location", chargeCoinHistory.GetLocation ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Carrier auth no", chargeCoinHistory.GetAuthNo ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Carrier auth date", chargeCoinHistory.GetAuthDate ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Data no", chargeCoinHistory.GetRowCnt ());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Total data count", chargeCoinHistory.GetTotalCnt ());
						textString += "\n";

						// Comes after the last getter. The entry must not be read again once it is
						// disposed.
						chargeCoinHistory.Dispose ();
					}
				}
			}
		}
	}

	public class CallbackQueryUseCoinHistory : HSPCoinJp.HSPQueryUseCoinHistoryCB
	{
		/// <summary>
		/// Appends each entry to the text already on screen rather than replacing it. result is not
		/// read here.
		/// </summary>
		public void onQueryUseCoinHistory (List<HSPUseCoinHistory> useCoinHistoryList, string reserved, HSPResult result)
		{
			foreach (var useCoinHistory in useCoinHistoryList)
			{
				textString += HSPExampleUtil.GetDisplayCallbackResult("Payment sequence", useCoinHistory.GetPaySeq ());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Tr type", useCoinHistory.GetTrType ());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Payment amount", useCoinHistory.GetPayAmt ());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Coin balance", useCoinHistory.GetCoinBal ());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 1 balance", useCoinHistory.GetChrg1Bal ());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 2 balance", useCoinHistory.GetChrg2Bal ());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 3 balance", useCoinHistory.GetChrg3Bal ());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Charge 4 balance", useCoinHistory.GetChrg4Bal ());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Pg ID", useCoinHistory.GetPgId ());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Cp ID", useCoinHistory.GetCpId ());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Memo", useCoinHistory.GetMemo ());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Manager ID", useCoinHistory.GetMgrId ());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Item ID", useCoinHistory.GetItemId ());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Title", useCoinHistory.GetTitle ());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Payment date", useCoinHistory.GetPayDate ());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Cancel?", useCoinHistory.GetCancelFg ());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Doc no for cancel", useCoinHistory.GetReqDocno ());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Data no", useCoinHistory.GetRowCnt ());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Total data count", useCoinHistory.GetTotalCnt ());
				textString += "\n";

				// Disposed right after its fields are appended, as in the charge history callback.
				useCoinHistory.Dispose ();
			}
		}
	}

	void Awake()
	{
		// Starts disabled, so nothing is drawn until another component sets enabled to true.
		this.enabled = false;
	}

	void OnGUI()
	{
		HSPGUI.PresetGUI ();

		GUILayout.Space (10);
		 	
		GUILayout.BeginHorizontal ();
		GUILayout.BeginVertical ();
		// A touch drag adds the finger's vertical movement to the scroll offset before
		// BeginScrollView, so the menu scrolls on touch screens.
		if (Input.touchCount > 0)
			if ((Input.GetTouch (0).phase == TouchPhase.Moved))
				scrollPosition.y += Input.GetTouch (0).deltaPosition.y;
		scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUILayout.MinWidth(HSPGUI.MenuWidth));

		// move to main
		if (HSPGUI.Button("Back to main")) {
			GameObject.Find("HSPExample").GetComponent<HSPExample>().enabled = true;
			this.enabled = false;
		}
		GUILayout.Space (10);
		
		if (HSPGUI.Button("Charge coin"))
		{
			// Uses chnl JB and coin type T2, as every request on this panel does. The member
			// number is taken from HSPCore when the button is pressed, not when the panel opens.
			HSPCoinJp.RequestChargeCoin(new HSPChargeCoinData
			{
				chnl = "JB",
				memberNo = HSPCore.GetInstance().GetMemberNo(),
				pgId = "50002",
				coinType = "T2",
				payAmt = 100,
				location = string.Empty,
				title = string.Empty,
				memo = string.Empty,
				mgrId = string.Empty,
				svcInf = string.Empty,
				chkDup = "Y",
				reserved = string.Empty
			}, new CallbackCoin ());
		}
		
		if (HSPGUI.Button("Use coin"))
		{
			// Same shape as the charge request, with cpId and itemId in place of pgId and useAmt
			// in place of payAmt. The reply goes to the same CallbackCoin.
			HSPCoinJp.RequestUseCoin(new HSPUseCoinData
			{
				chnl = "JB",
				memberNo = HSPCore.GetInstance().GetMemberNo(),
				coinType = "T2",
				cpId = "testcp",
				itemId = "testitem",
				useAmt = 200,
				location = string.Empty,
				title = string.Empty,
				memo = string.Empty,
				mgrId = string.Empty,
				svcInf = string.Empty,
				chkDup = "Y",
				reserved = string.Empty
			}, new CallbackCoin ());
		}
		
		if (HSPGUI.Button("Query coin balances"))
		{
			string chnl = "JB";
			long memberNo = HSPCore.GetInstance ().GetMemberNo ();
			string coinType = "T2";
			string reserved = string.Empty;
			
			// The balance query takes its values as separate arguments rather than a request
			// object, with reserved left empty.
			HSPCoinJp.QueryCoinBalance(chnl, memberNo, coinType, reserved, new CallbackQueryCoinBalance ());
		}
		
		if (HSPGUI.Button("Query history of charged coin"))
		{
			// Fields are set one by one here rather than by an object initializer. The query asks
			// for page 1 with a page size of 500 and names 40001 in excludePgIds.
			HSPChargeCoinHistoryData chargeCoinHistoryData = new HSPChargeCoinHistoryData();
			
			chargeCoinHistoryData.chnl = "JB";
			chargeCoinHistoryData.memberNo = HSPCore.GetInstance().GetMemberNo();
			chargeCoinHistoryData.coinType = "T2";
			chargeCoinHistoryData.stDt = "20140501";
			chargeCoinHistoryData.edDt = "20140631";
			chargeCoinHistoryData.pageNo = 1;
			chargeCoinHistoryData.pageSize = 500;
			chargeCoinHistoryData.excludePgIds = "40001";
			chargeCoinHistoryData.reserved = string.Empty;

			bool notify = false;

			HSPCoinJp.QueryChargeCoinHistory(notify, chargeCoinHistoryData, new CallbackQueryChargeCoinHistory ());
		}

		if (HSPGUI.Button("Query history of used coin"))
		{
			// Sends itemId testitem, the same value Use coin sends, and the same page number and
			// page size as the charge history query.
			HSPCoinJp.QueryUseCoinHistory(new HSPUseCoinHistoryData
			                              {
				chnl = "JB",
				memberNo = HSPCore.GetInstance().GetMemberNo(),
				coinType = "T2",
				stDt = "20140501",
				edDt = "20140631",
				pageNo = 1,
				pageSize = 500,
				itemId = "testitem",
				reserved = string.Empty
			}, new CallbackQueryUseCoinHistory ());
		}
		
		GUILayout.EndScrollView();
		GUILayout.EndVertical();
		
		GUILayout.BeginVertical ();
		
		// The right column takes half the screen width and the full height for the reply text.
		var frame = GUILayoutUtility.GetRect(Screen.width/2, Screen.height);
		
		GUI.TextArea(frame, textString);
		
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		
		// Pairs with PresetGUI at the start of OnGUI, so later GUI drawing starts from the
		// restored settings.
		HSPGUI.RestoreGUI ();
	}

}
