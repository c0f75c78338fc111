/*
 * A serializable bundle of result-screen references: panels and buttons, score, distance, combo,
 * coin and experience labels with their anchor transforms, starting-character sprites, and the
 * PlayMaker FSMs that animate the results and buttons. It holds no logic.
 */
using System;
using UnityEngine;

/// <summary>
/// Marked Serializable so Unity stores and shows its fields inside the component that holds it.
/// </summary>
[Serializable]
public class ResultView {
	public GameObject resultPanelGo;
	public GameObject normalBtnGo;
	public GameObject reverseBtnGo;
	
	public UILabel totalScoreLabel;
	public Transform totalScorePos;
	public UILabel bestScoreLabel;
	public UILabel gameScoreLabel;
	public UILabel levelBonusLabel;
	public UILabel distanceLabel;
	public UILabel maxComboLabel;
	public UILabel coinCountLabel;
	public Transform coinCountPos;
	public UILabel gameExpLabel;
	public Transform gameExpPos;

	//game start character
	public GameObject[] startCharSpriteGo;
	public UISprite[] startCharSprite;
	public GameObject[] startCharOutline;		
	public UILabel[] startCharPropLabel;
	
	//animating objects
	public PlayMakerFSM gameScorePlayMaker;
	public PlayMakerFSM gameComboPlayMaker;
	public PlayMakerFSM scoreAddPlayMaker;
	public PlayMakerFSM coinAddPlayMaker;
	public PlayMakerFSM expAddPlayMaker;
	
	public PlayMakerFSM btnNormalConfirmPlayMaker;
	public PlayMakerFSM btnNormalAgainPlayMaker;
	public PlayMakerFSM btnReversUpPlayMaker;
}
