/*
 * A GUI panel that exercises the HSPCGP promotion calls. Check promotion stores the per-shape-type
 * state map from its callback in currentPromotionStateDic. Get promotion then looks up the state
 * for the shape type picked in the grid, fetches that type's promotion items and lists their
 * fields. In the banner case it also keeps the first item in testPromotionItem for the launch and
 * complete buttons. Callbacks and button handlers all write the shared static textString, which
 * the right-hand text area redraws each frame.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class CGPExample : MonoBehaviour
{
	/// <summary>
	/// Static and filled only by a successful check; before it, or for a shape type it lacks, Get
	/// promotion reports no promotion.
	/// </summary>
	private static Dictionary<int, int> currentPromotionStateDic;
	/// <summary>
	/// Set only in the banner case of Get promotion and left alone by the other cases. Launch and
	/// complete therefore act on the last banner item fetched, even after another shape type is
	/// picked.
	/// </summary>
	private HSPCGP.HSPPromotionItem testPromotionItem = null;

	private Vector2 scrollPosition = Vector2.zero;

	private string sendCustomDataKey = "LEVEL";
	private string sendCustomDataValue = "5";

	/// <summary>
	/// The grid index is cast straight to HSPShapeType at Get promotion. Each label matches the
	/// type used only while these members have the values 0, 1 and 2 in this order.
	/// </summary>
	private string[] shapeTypes =
	{
		HSPCGP.HSPShapeType.SHAPE_TYPE_BASE.ToString(),
		HSPCGP.HSPShapeType.SHAPE_TYPE_POPUP.ToString(),
		HSPCGP.HSPShapeType.SHAPE_TYPE_INGAME.ToString()
	};
	int selectedShapeType = 0;
	
	public class CallbackCheckPromotion : HSPCGP.HSPCheckPromotionMapCB
	{
		public void OnCheckPromotion(Dictionary<int, int> promotionStateMap, HSPResult result)
		{
			// Disposes result when the text is built, so result must not be kept beyond this
			// method.
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult (result);
				
				if (result.IsSuccess ())
				{
					// Only a successful check replaces the stored map, so a failed check leaves
					// the earlier states in place for Get promotion.
					currentPromotionStateDic = promotionStateMap;
					
					foreach (KeyValuePair<int, int> pair in promotionStateMap)
					{
						// Keys and values are cast to the shape-type and state enums only to print
						// readable names.
						textString += HSPExampleUtil.GetDisplayCallbackResult("Shape type", (HSPCGP.HSPShapeType)pair.Key);
						textString += HSPExampleUtil.GetDisplayCallbackResult("Promotion state", (HSPCGP.HSPPromotionState)pair.Value);
					}
				}
			}
		}
	};

	public class CallbackSendCustomData : HSPCGP.HSPSendCustomDataCB
	{
		public void OnSendCustomData(HSPResult result)
		{
			using (result)
			{
				textString = HSPExampleUtil.GetDisplayHSPResult (result);
			}
		}
	}
	
	/// <summary>
	/// Static so the nested callback classes, which hold no reference to this component, can set
	/// the text the panel shows.
	/// </summary>
	static string textString = string.Empty;

	void Awake()
	{
		// Starts disabled, so OnGUI draws nothing until something sets enabled to true. Back to
		// main hands control back the same way, by enabling HSPExample and disabling this
		// component.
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

		if (HSPGUI.Button("Check promotion")) {
			HSPCGP.CheckPromotion(new CallbackCheckPromotion());
		}
		
		// GUI.skin is shared by every later control in the frame, so the button font is shrunk
		// only for the grid and set back right after it.
		GUI.skin.button.fontSize = HSPGUI.SelectionGridBoxFontSize;
		// Two columns, so the three shape types fill two rows.
		selectedShapeType = GUILayout.SelectionGrid(selectedShapeType, shapeTypes, 2, GUILayout.Width(Screen.width / 2));
		GUI.skin.button.fontSize = HSPGUI.ButtonFontSize;

		if (HSPGUI.Button("Get promotion ")) {
			/* Gets current active promotion information of current shape. */
			HSPCGP.HSPShapeType shapeType = (HSPCGP.HSPShapeType)selectedShapeType;
			int checkedState;
			// Falls back to STATE_NO_PROMOTION before any successful check, or when the map lacks
			// the chosen type. Example: a map holding only key 0, with grid index 1 picked, finds
			// no key 1.
			HSPCGP.HSPPromotionState promotionState = (currentPromotionStateDic != null && currentPromotionStateDic.TryGetValue((int)shapeType, out checkedState)) ? (HSPCGP.HSPPromotionState)checkedState : HSPCGP.HSPPromotionState.STATE_NO_PROMOTION;
			// Cleared because the reward and both cases build the text with += and must not append
			// to the previous output.
			textString = string.Empty;
			
			switch (promotionState)
			{
			case HSPCGP.HSPPromotionState.STATE_NO_PROMOTION:
				textString = "Normal promotion is none.";
				break;
				
			case HSPCGP.HSPPromotionState.STATE_BANNER_AD:
			{
				List<HSPCGP.HSPPromotionItem> promotionItems = HSPCGP.GetPromotionInfo(shapeType);
				// Only the first item is shown and kept for launching. Any further items in the
				// list are not read here.
				testPromotionItem = promotionItems[0];
				
				textString = HSPExampleUtil.GetDisplayCallbackResult("Promotion type", testPromotionItem.GetPromotionType());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Promotion ID", testPromotionItem.GetPromotionId());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Promotion banner URL(Land)", testPromotionItem.GetPromotionBannerLandUrl());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Promotion banner URL(Portrait)", testPromotionItem.GetPromotionBannerPortUrl());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Promotion type code", testPromotionItem.GetTypeCode());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Promotion button URL", testPromotionItem.GetButtonUrl());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Promotion event URL", testPromotionItem.GetEventUrl());
				textString += HSPExampleUtil.GetDisplayCallbackResult("Promotion bubble text", testPromotionItem.GetBubbleText());
				break;
			}
				
			case HSPCGP.HSPPromotionState.STATE_REWARD_PROMOTION:
			{
				List<HSPCGP.HSPPromotionItem> promotionItems = HSPCGP.GetPromotionInfo(shapeType);
				
				foreach (HSPCGP.HSPPromotionItem promotionItem in promotionItems)
				{
					textString += HSPExampleUtil.GetDisplayCallbackResult("Promotion type", promotionItem.GetPromotionType());
					textString += HSPExampleUtil.GetDisplayCallbackResult("Reward code", promotionItem.GetRewardCode());
					textString += HSPExampleUtil.GetDisplayCallbackResult("Reward value", promotionItem.GetRewardValue());
					textString += "\n";
				}
				break;
			}
				
			case HSPCGP.HSPPromotionState.STATE_BOTH_PROMOTION:
			{
				List<HSPCGP.HSPPromotionItem> promotionItems = HSPCGP.GetPromotionInfo(shapeType);
				
				foreach (HSPCGP.HSPPromotionItem promotionItem in promotionItems)
				{
					// Items of type 1 are printed with the banner fields, and every other type
					// with the reward fields.
					if(promotionItem.GetPromotionType() == 1)
					{
						textString += HSPExampleUtil.GetDisplayCallbackResult("Promotion type", promotionItem.GetPromotionType());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Promotion ID", promotionItem.GetPromotionId());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Promotion banner URL(Land)", promotionItem.GetPromotionBannerLandUrl());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Promotion banner URL(Portrait)", promotionItem.GetPromotionBannerPortUrl());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Promotion type code", promotionItem.GetTypeCode());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Promotion button URL", promotionItem.GetButtonUrl());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Promotion event URL", promotionItem.GetEventUrl());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Promotion bubble text", promotionItem.GetBubbleText());
						textString += "\n";
					}
					else
					{
						textString += HSPExampleUtil.GetDisplayCallbackResult("Promotion type", promotionItem.GetPromotionType());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Reward code", promotionItem.GetRewardCode());
						textString += HSPExampleUtil.GetDisplayCallbackResult("Reward value", promotionItem.GetRewardValue());
						textString += "\n";
					}
				}
				
				break;
			}
			}
			
		}
		
		if (HSPGUI.Button("Launch promotion"))
		{
			// Guards launch until a banner item has been fetched by Get promotion.
			if (testPromotionItem != null) {
				HSPCGP.LaunchPromotion (testPromotionItem);
			} else {
				textString = "Not exist promotion info";
			}
		}
		
		if (HSPGUI.Button("Launch promotion list in web"))
		{
			HSPCGP.LaunchPromotionListInWeb();
		}
		
		if (HSPGUI.Button("Complete promotion"))
		{
			HSPCGP.CompletePromotion(testPromotionItem);
		}
		
		if (HSPGUI.Button("Complete install promotion"))
		{
			HSPCGP.CompleteInstallPromotion(testPromotionItem);
		}

		HSPGUI.LabelAndTextField("Custom data key", ref sendCustomDataKey);
		HSPGUI.LabelAndTextField("Custom data value", ref sendCustomDataValue);
		// The button is drawn first, so the empty-value and number checks never hide it; they only
		// block the send. A value that is not a whole number within the long range, such as "abc"
		// or "5.5", is not sent.
		long customDataValue;
		if (HSPGUI.Button("Send Custom Data") && !string.IsNullOrEmpty(sendCustomDataKey) && long.TryParse(sendCustomDataValue, out customDataValue))
		{
			HSPCGP.SendCustomData(sendCustomDataKey, customDataValue, new CallbackSendCustomData());
		}

		GUILayout.EndScrollView();
		GUILayout.EndVertical();
		
		GUILayout.BeginVertical ();
		
		// The right column takes half the screen width and the full height for the result text.
		var frame = GUILayoutUtility.GetRect(Screen.width/2, Screen.height);
		
		GUI.TextArea(frame, textString);
		
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		
		// Pairs with PresetGUI at the top of OnGUI, so the next GUI drawn starts from the restored
		// settings.
		HSPGUI.RestoreGUI ();
	}
}
