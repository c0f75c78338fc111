/*
 * Runs one play session of a lane runner. The player's group of characters sits in some of seven
 * lane slots (lineObjs) and meets rows of colored bubbles: a character hit by a bubble of its own
 * color is lost, and matching bubbles in empty lanes beside the group add characters. Start sets
 * up either the scripted tutorial or a normal run, then InGameLoop ticks Progress_loop about 70
 * times a second; there CrashEvent moves each row from lineInfoQueue into comingBearInfo through
 * the crash states and streams map blocks, while Update handles swipes, lane slides and the timer.
 * Combos fill a fever bar, fever and gogo phases turn rows into coins, button taps switch color or
 * fire skills, and each checkpoint adds time and may change the lane range. Bubbles and coins come
 * from ObjPools queues built in Awake, and characters and effects from SpawnPools, so Awake must
 * run before any spawn. InGameOver computes results and loads the next scene once everything is
 * despawned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SpawnPoolNames;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// How long each popup mark stays visible through Active_Marks. READY_DELAY and GO_DELAY also
	/// pace the countdown in StartMsgTimeOver, so Ready plus Go takes 3.3 seconds before play
	/// starts, and GO_DELAY is the first wait in WaitTapTime.
	/// </summary>
	private const float TIME_PLUS_DELAY = 1.0f;
	private const float READY_DELAY = 2.8f;
	private const float GO_DELAY = 0.5f;
	private const float GAME_OVER_DELAY = 3.0f;
	private const float TIME_UP_DELAY = 3.0f;
	private const float FEVER_DELAY = 1.0f;
	private const int createPlaneMax = 1;
	/// <summary>
	/// Z length a long map block takes up. CreateComingMap adds it to lastMapPosVector.z after each
	/// such block, so blocks line up end to end.
	/// </summary>
	private const float MapDelta = 96f;

	/// <summary>
	/// Main loop rate in ticks per second. Start passes 1/70, about 0.0143 s, to InGameLoop, and
	/// AdjustLinePos uses the same step as its lerp factor.
	/// </summary>
	private int Count_MainLoop = 70;

	static GameManager _instance; //singleton instance

	public static GameManager Instance
	{
		get
		{
			// Resolved on first read by searching the scene, then cached. Unity's overloaded bool
			// test makes a destroyed instance count as missing, so the search runs again after a
			// scene change.
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(GameManager)) as GameManager;
			}
			return _instance;
		}
	}

	private RuntimeDataPack dataPack = new RuntimeDataPack();

	/// <summary>
	/// When false, ClickBtnGogoFever starts fever only while feverPhase is 3.
	/// </summary>
	public bool feverAutoStart = true;

	/// <summary>
	/// Master gate for ClickBtnGogoFever: while false, fever never starts even when the bar is
	/// full.
	/// </summary>
	public bool isFeverPhase;
	/// <summary>
	/// When true, Fever zeroes the curve shader offset, CheckFeverTime restores the current
	/// mapCurves entry, and ShowScore leaves the curve flat during fever.
	/// </summary>
	public bool feverCurvStraight;
	public bool useFeverDust_Test; // 피버타임 달릴때 먼지 유무.
	/// <summary>
	/// Gates every call to GetTouchGuideInfo, the color-tap hint for lower-level players.
	/// </summary>
	public bool touchGuide_Test = true;
	/// <summary>
	/// Enables the per-level count of distinct colors a bubble row must contain, read from
	/// bubbleNumLimited.
	/// </summary>
	public bool lvBubble_Test = true;
	/// <summary>
	/// Chooses where row positions are seeded: RemoveBearLineInfo when true, CreateComingBubble on
	/// an empty queue when false. When true it also turns on the checkpoint-relative spacing in
	/// CreateComingBubble.
	/// </summary>
	public bool isFeverColor_Test = true;

	/// <summary>
	/// Scene loaded in the background by InGameOver and activated by WaitForGameOverProgress.
	/// </summary>
	public string nextSceneName = "Shop";

	/// <summary>
	/// One entry per checkpoint, indexed by mapCurveIndex, which ShowScore advances at each
	/// checkpoint. The side and updown integers are scaled by sideRatioCurve and updownRatioCurve
	/// into the curve shader offset.
	/// </summary>
	public MapCurve[] mapCurves;
	int mapCurveIndex = 0;
	/// <summary>
	/// Per fever phase: needComboMax full-row combos fill the bar, and feverMax plus itemMoreFever
	/// coin rows then drain it.
	/// </summary>
	public FeverOptByPhase[] feverOption;

	/// <summary>
	/// Seconds added at every checkpoint when the CHECK_TIMEUP item is equipped; set in
	/// ResetUIValue.
	/// </summary>
	float itemPlusTime;

	/// <summary>
	/// Scanned in order: the first entry whose limitedLv is above the player's level, or is 0,
	/// gives the required color count. That count is indexed by lane count minus 3, so a 3-lane row
	/// reads bubbleNum[0].
	/// </summary>
	public BubbleLvNum[] bubbleNumLimited;

	/// <summary>
	/// Scanned in order: the first entry whose limitedLv is above the player's level adds its
	/// moreDistance to every combo-driven row gap.
	/// </summary>
	public ComboBubbleInterval[] comboBubbleMoreDist;

	/// <summary>
	/// When true, NextMapType rerolls the background theme on every call instead of only when
	/// changeMapNum % changeMapNumMax is 1.
	/// </summary>
	public bool changeBgPlane_Test = true;

	/// <summary>
	/// Multipliers that turn a mapCurves side or updown integer into a shader offset; for example,
	/// side 2 gives an x offset of 2 * 0.3 = 0.6.
	/// </summary>
	public float updownRatioCurve = 0.2f;
	public float sideRatioCurve = 0.3f;

	/// <summary>
	/// Popup marks turned on for a fixed time by Active_Marks and then hidden again.
	/// </summary>
	[SerializeField] private GameObject animation_TimePlus;
	[SerializeField] private GameObject animation_Ready;
	[SerializeField] private GameObject animation_Go;
	[SerializeField] private GameObject animation_GameOver;
	[SerializeField] private GameObject animation_TimeUp;
	[SerializeField] private GameObject animation_Fever;

	public Transform bgmPrefab;
	public Transform poolPrefab;

	public IngameUiManager ingameUiManager;
	public UIManager uiManager;
	public CameraMove cameraMove;
	public CurveShaderManager curveShaderManager;

	/// <summary>
	/// Pool for characters and particle effects; bubbles and coins use ObjPools instead.
	/// </summary>
	private SpawnPools spawnPools;
	public Transform playerController;
	public PlayerMove playerMove;

	/// <summary>
	/// Pool parents that spawned transforms are moved back under before Despawn, so they stop
	/// following playerController.
	/// </summary>
	private Transform poolObjectTrans;
	private Transform poolParticleTrans;

	public bool isPause;

	/// <summary>
	/// Collision state for the coming row, advanced once per tick by CrashEvent: AFTER, READY,
	/// COIN_CRASH, BEFORE, CRASHING, AFTER_WAIT, then AFTER again.
	/// </summary>
	public CRASH crash = CRASH.NONE;

	/// <summary>
	/// Starting lane level that ChangelineNumMax reads. currGameLevel follows the map schedule as
	/// blocks are built, and realGameLevel copies it at each checkpoint for SetOddPos.
	/// </summary>
	public LINE_LEVEL gameLevel = LINE_LEVEL.THREE_PLAYER; //inspsector세팅용
	public GAME_STAGE gameStage = GAME_STAGE.MAINMENU;
	public LINE_LEVEL currGameLevel = LINE_LEVEL.THREE_PLAYER; //맵 갯수 조정용(점차 증가)
	public LINE_LEVEL realGameLevel = LINE_LEVEL.THREE_PLAYER;
	/// <summary>
	/// The active lanes are the half-open slot range from lineNumStart to lineNumMax.
	/// </summary>
	public ObscuredInt lineNumStart = 0;
	public ObscuredInt lineNumMax = 7;
	/// <summary>
	/// Indexed by level. For levels 1 to 7 the range holds exactly that many lanes, centered on
	/// slot 3; for example, level 4 gives slots 1 to 4 and level 7 gives all seven. This is why the
	/// level is compared with lineNumMax - lineNumStart elsewhere.
	/// </summary>
	private int[] lineNumStartArray = new int[] { 3, 3, 2, 2, 1, 1, 0, 0 };
	private int[] lineNumMaxArray = new int[] { 4, 4, 4, 5, 5, 6, 6, 7 };

	// 테스트
	public int paintBubbleChance = 20;

	public bool isComboPerfect;
	// 테스트


	int uiBtnNumStart;
	/// <summary>
	/// Number of character buttons and member slots; run_startingMember and run_startingCostume are
	/// read for slots 0 to 4.
	/// </summary>
	const int uiBtnNumMax = 5;

	#region Characters And Pools
	/// <summary>
	/// Indexed by character number, then by costume number, to pick the prefab a lane spawns.
	/// </summary>
	public PlayerObjectsInfo[] playerObjInfo;
	/// <summary>
	/// Pool keys for coins. Entry 0 is the coin that CreateCoin places and that replaces bubbles
	/// during fever, gogo bomb and coin skills.
	/// </summary>
	public string[] coinObjs;
	/// <summary>
	/// Bubble pool keys indexed by character number. The same string is the instance name, which
	/// _ObjPoolDespawn uses to find the queue.
	/// </summary>
	public string[] crystals;
	public Transform gogoObj;

	/// <summary>
	/// Per-prefab queues of inactive instances filled in Awake. Dequeue on an empty queue throws,
	/// so the preload counts bound how many of one kind can be live at once.
	/// </summary>
	public Dictionary<string, Queue<GameObject>> ObjPools = new Dictionary<string, Queue<GameObject>>();

	/// <summary>
	/// currSelectChar is the color the lanes wear. lastSelectChar matches it after a switch, so
	/// ClickButton treats a tap on the same color as a skill and a tap on another color as a
	/// switch.
	/// </summary>
	public CHAR_LIST currSelectChar = CHAR_LIST.DODO;
	public CHAR_LIST lastSelectChar;
	/// <summary>
	/// Color restored when a gogo phase ends; CreatePlayer reads it when called with prevColor
	/// true.
	/// </summary>
	private CHAR_LIST prevPassGogoColor = CHAR_LIST.NONE;
	/// <summary>
	/// Lane count to rebuild after wild gogo. 0 marks a full row, so WildGogoEnd fills the whole
	/// active range.
	/// </summary>
	private int numBeforeWildGogo = 1;
	/// <summary>
	/// Rows wild gogo lasts; CheckLineColorInGogo decrements it for each row.
	/// </summary>
	private int wildGogoMax = 5;

	/// <summary>
	/// Number of filled lane slots, recounted by CheckBearCount. It is compared with the lane width
	/// to detect a full row, which combos require.
	/// </summary>
	public ObscuredInt characterCount = 2;
	private ObscuredInt startBearCount = 1;
	/// <summary>
	/// -1 means unset. CheckLineColor records the lost left-edge and right-side slots so the growth
	/// scans know where the group broke; CheckAfterCrash resets both.
	/// </summary>
	private int prevLeftPos = -1;
	private int prevRightPos = -1;

	/// <summary>
	/// World x distance between lanes. Slot n sits at 4 * (n - 3), so slot 3 is at x 0 and slot 0
	/// at -12, before oddOffset.
	/// </summary>
	private float playerLineInterval = 4f;
	/// <summary>
	/// Row gap used when no combo is running and none is primed.
	/// </summary>
	private float bearNumInterval = 80f;
	/// <summary>
	/// Rows built per call when CreateComingBubble is filling the queue at the start.
	/// </summary>
	private int createMax = 3;

	/// <summary>
	/// Permutation of member slots 0 to 4, reshuffled before each row. Its first tempNeedColor
	/// entries are the colors that row must include.
	/// </summary>
	public int[] comingObjShufflePool = new int[] { 0, 1, 2, 3, 4 };

	private Vector3 currPlayerPos = Vector3.zero;
	/// <summary>
	/// Position of the crash bubble relative to a lost character: 2 units nearer the camera in z.
	/// </summary>
	private Vector3 crashBubbleOffset = new Vector3(0f, 0f, -2f);
	#endregion

	#region Effects
	/// <summary>
	/// Each holds prefabs indexed by color or effect number, a despawn time, and whoParent, which
	/// decides whether the spawned effect follows playerController.
	/// </summary>
	public FxPrefs crashOther;
	public FxPrefs bubbleBounce;
	public FxPrefs skillEffects;
	public FxPrefs coinEffects;
	/// <summary>
	/// Per-lane skill particle owned by this class. CreateSkillEffect sets it, replacing any old
	/// one, and DespawnSkillEffect releases all of them.
	/// </summary>
	private GameObject[] lineDustObjs;
	public GameObject[] feverDust;
	public Transform fxParent;
	/// <summary>
	/// Per-lane trails: walk dust normally, run dust in fever or wild gogo. TailOrNotTail switches
	/// them, and lane moves hand the lit one to the new slot.
	/// </summary>
	public Transform[] runDusts;
	public Transform[] walkDusts;
	public Transform kikiSmokeEffect;
	public Transform gogoBombEffect;
	public Transform parrotFlyTail;
	public GameObject luluSpeedBlur;
	public GameObject totoSpeedBlur;
	public Transform shieldEffect;
	public Transform leonTripleShot;
	public Transform duduDoubleShot;
	public Transform pipiFreezeEffect;
	public Transform mumuCoinShotTarget;

	public GameObject feverBlur;
	public GameObject backgroundFeverPlane;
	public GameObject[] backgroundPlane;
	#endregion

	#region Score And Combo
	/// <summary>
	/// Distance between checkpoints. Bubble rows are kept out of a band of checkPointRange around
	/// each one.
	/// </summary>
	public int checkPointMeter = 1000;
	private int nextCheckMeter;
	private bool checkLoad;
	/// <summary>
	/// Set once the timer drops into the warning band, so the warning starts only once until Timeup
	/// or the run end clears it.
	/// </summary>
	private bool timesUp;

	/// <summary>
	/// Shield charges left. Each same-color hit absorbed while shielded costs one charge.
	/// </summary>
	private ObscuredInt shield = 0;
	private ObscuredInt coinCount = 0;
	/// <summary>
	/// 0 or 1, chosen at random in ResetSoundValue and used for the run music.
	/// </summary>
	private ObscuredInt bgmIndex = 0;
	private ObscuredInt seasonBgmIndex = 8;
	/// <summary>
	/// comboNum is the combo shown to the player and is reset on a loss; comboTotalNum keeps its
	/// best value. comboStep is fever progress: it counts up toward needComboMax and, once fever is
	/// ready, holds the number of fever rows left.
	/// </summary>
	private ObscuredInt comboTotalNum = 0;
	private ObscuredInt comboNum = 0;
	public ObscuredInt comboStep = 0;
	public ObscuredInt comboSpeed = 0;
	public ObscuredInt feverPhase = 0;
	/// <summary>
	/// Extra fever rows from the FEVER_PLUS item, added to feverMax.
	/// </summary>
	private ObscuredInt itemMoreFever = 0;

	/// <summary>
	/// Set when the fever bar fills. CrashEvent starts fever at the next row boundary or coin line
	/// while playerState is below LULU_FLY.
	/// </summary>
	private bool feverReady;
	private int customColorNum;
	#endregion

	#region UI Objects
	public GameObject skillTouchGuideParent;
	/// <summary>
	/// One skill hint per button, shown only for the button GetSkillTouchGuideInfo is given.
	/// </summary>
	public GameObject[] skillTouchGuideGo;
	public GameObject touchGuideParent;
	/// <summary>
	/// One color hint per button, lit by GetTouchGuideInfo for colors missing from the coming row.
	/// </summary>
	public GameObject[] touchGuide;

	public UILabel comboPopupLabel;
	public PlayMakerFSM comboPopupFSM;
	public GameObject doubleComboGo;
	public UISprite doubleComboSprite;
	public UILabel scoreplusPopupLabel;
	public PlayMakerFSM scoreplusPopupFSM;
	public Color scoreHudColor;
	public HUDText[] scoreHud;
	public GameObject[] popoHudEffect;
	public TweenScale[] btnScale;
	public GameObject[] skillPlusBtnEffect;

	public GameObject morePlayGo;
	public GameObject morePlayFreeBtnGo;
	public GameObject morePlayBtnGo;
	public GameObject passGogoGo;
	public GameObject passGogoFreeBtnGo;
	public GameObject passGogoBtnGo;
	public GameObject fogGo;
	public GameObject jewelShopPopupGo;
	public GameObject needJewelPopupGo;

	public PlayMakerFSM pausePlayMake;
	public GameObject pauseMenuPanel;

	public UISlider[] feverBar;
	private UISlider currFeverBar;

	private Vector3 skillIconPos = new Vector3(0f, -50f, 0f);
	#endregion

	#region Tutorial
	public GameObject tutoPanelGo;
	public UILabel tutoDescLabel;
	public GameObject tutoAnyTouchGo;
	public GameObject tutoTapParentGo;
	public GameObject[] tutoTapGo;
	public GameObject tutoSlideGo;

	/// <summary>
	/// Tutorial row counter. It indexes tutoBubblePos, chooses the next color pattern, and after
	/// phase 10 switches to normal rows.
	/// </summary>
	private int tutoProcPhase;
	private bool tutoNeedTouch;
	private bool tutoNeedChangeChar;
	private bool tutoNeedSlide;
	private bool tutoNeedCrash;
	/// <summary>
	/// Set once the freeze before a tutorial row has been applied, so it is not applied twice. Each
	/// new tutorial row clears it.
	/// </summary>
	private bool waitTutoTotalMent;
	private float tempPosAfterSkill;

	/// <summary>
	/// Z of each tutorial row, indexed by tutoProcPhase.
	/// </summary>
	private float[] tutoBubblePos = new float[] { 150f, 300f, 420f, 510f, 570f, 620f, 670f, 720f, 770f, 850f, 950f };

	public GameObject gridFeverGo;
	public GameObject gridSkillPlusGo;
	public GameObject gridTogetherGo;

	/// <summary>
	/// Side-by-side positions used when both the SKILL_PLUS and TOGETHER banners show; a single
	/// banner is centered.
	/// </summary>
	Vector3 gridSkillPlusVec = new Vector3(-75f, 0f, 0f);
	Vector3 gridTogetherVec = new Vector3(75f, 0f, 0f);
	#endregion

	#region Network
	/// <summary>
	/// Confirm action from the last network error, run once by ClickAlertOKBtn.
	/// </summary>
	private System.Action callback_AlertOK;
	public GameObject networkErrorPopupGo;
	public UILabel networkErrorLabel;
	#endregion

	#region 동적 테이블
	/// <summary>
	/// Lane count minus 3 from the current schedule entry. It selects the map prefab folder, which
	/// adds 3 back.
	/// </summary>
	int longMap;

	/// <summary>
	/// Active map schedule. Each entry's lineNum sets the lane level for that segment, and its
	/// bubbleInterval adds to every row gap there.
	/// </summary>
	public List<AnyMapAtPos> anyMapsAt1000M;

	public List<AnyMapAtPos> anyMapsForBeginner;

	public List<AnyMapAtPos> anyMapsForNormal;

	/// <summary>
	/// Block counter cycling 0 to 10. At 0 a checkpoint block is placed and the schedule advances;
	/// at 1 to 10 a long block is placed.
	/// </summary>
	private int nextMapIndex;
	/// <summary>
	/// anyMapRealIndex is the schedule entry of the segment the player is in, advanced at each
	/// checkpoint. anyMapIndex runs ahead as blocks are built.
	/// </summary>
	private int anyMapRealIndex;
	private int anyMapIndex;

	#endregion

	/// <summary>
	/// Only index 2 is read: a new block is built once the player is within 480 of
	/// lastMapPosVector.z.
	/// </summary>
	float[] planeIntervals = new float[] { 480f, 480f, 480f, 480f, 480f,
											40f, 40f, 40f, 40f, 40f, 40f,
											40f, 40f, 40f, 40f, 40f
		};

	#region Floats

	private float moreInterval;

	#endregion

	#region Integers
	/// <summary>
	/// Seven lane slots; maxLineCount / 2 = 3 is the center slot.
	/// </summary>
	const int maxLineCount = 7;

	#endregion

	#region Vector
	public UnityEngine.Vector3 luluTailOffset = new Vector3(0f, 3f, 1f);
	#endregion

	#region Queue
	/// <summary>
	/// Rows built ahead of the player, in z order. CrashEvent dequeues the next one into
	/// comingBearInfo, and ReplaceCoinAllBubble cycles through it in place.
	/// </summary>
	Queue lineInfoQueue = new Queue();

	/// <summary>
	/// Z of the last coin in each row that got coins, in creation order. GetComingCoinPos takes one
	/// per row.
	/// </summary>
	Queue coinQueue = new Queue();

	/// <summary>
	/// Lane count minus 3 from the current schedule entry; selects the checkpoint block variant.
	/// </summary>
	int shortMap = 5;

	#endregion

	#region Class & Struct
	/// <summary>
	/// The row the player is approaching. A lane is set to null once its bubble is hit, passed or
	/// released.
	/// </summary>
	public BearLineInfo comingBearInfo;
	#endregion

	#region Others
	/// <summary>
	/// Takes the next inactive instance from the named queue, places it and activates it. It stays
	/// out of the queue until ObjPoolDespawn puts it back.
	/// </summary>
	private GameObject ObjPoolSpawn(string name, Vector3 initVec, Quaternion initR)
	{
		GameObject spawnObj = ObjPools[name].Dequeue();
		spawnObj.transform.position = initVec;
		spawnObj.transform.rotation = initR;
		spawnObj.SetActive(true);
		return spawnObj;
	}

	private void ObjPoolDespawn(GameObject Obj, float delay = 0f)
	{
		// Even with zero delay the return happens after a yield, not during this call.
		StartCoroutine(_ObjPoolDespawn(Obj, delay));
	}

	IEnumerator _ObjPoolDespawn(GameObject Obj, float delay = 0f)
	{
		// The object is parked far away and deactivated, then requeued under its own name, so its
		// name must equal a pool key.
		yield return new WaitForSeconds(delay);
		Obj.transform.position = new Vector3(-100f, -100f, -100f);
		Obj.SetActive(false);
		ObjPools[Obj.name].Enqueue(Obj);
	}
	#endregion

	/// <summary>
	/// Installs the network error handler, caches the pool parents, then preloads
	/// PRELOAD_COUNT_BUBBLE bubbles for each starting member's color and PRELOAD_COUNT_COIN of each
	/// coin, grouped under an ObjPoolIns root.
	/// </summary>
	void Awake()
	{
		// The handler keeps the confirm action for ClickAlertOKBtn and shows the error text in the
		// popup.
		_GD.I.GS_ErrorCB = new System.Action < string, int, System.Action > ((error, code, confirmCB) =>
		                                                                     {
			callback_AlertOK = confirmCB;
			networkErrorLabel.text = error;
			networkErrorPopupGo.SetActive(true);
		});

		spawnPools = SpawnPools.Instance;
		poolObjectTrans = spawnPools.spawnPoolObject.transform;
		poolParticleTrans = spawnPools.spawnPoolParticle.transform;

		GameObject prefabsRoot = new GameObject("ObjPoolIns");
		prefabsRoot.transform.position = new Vector3(0f, 0f, 0f);

		// Fresh dictionary so each scene load starts with empty pools.
		ObjPools = new Dictionary<string, Queue<GameObject>>();

		for (int i = 0; i < _GD.I.run_startingMember.Length; i++)
		{
			// One group per starting member; two members with the same color add instances to the
			// same queue.
			int colorNum = _GD.I.run_startingMember[i];

			string bubbleName = crystals[colorNum];
			GameObject tempGo = new GameObject(bubbleName);

			tempGo.transform.parent = prefabsRoot.transform;
			tempGo.transform.position = new Vector3(0f, 0f, 0f);

			string refCrystal = string.Format("Prefabs/Pools/{0}", crystals[colorNum]);

			if (!ObjPools.ContainsKey(crystals[colorNum]))
			{
				ObjPools.Add(crystals[colorNum], new Queue<GameObject>());
			}

			Object goResource = Resources.Load(refCrystal);
			Vector3 initPos = new Vector3(-100f, -100f, 100f);
			for (int j = 0; j < (int)_GD.I.PRELOAD_COUNT_BUBBLE; j++)
			{
				GameObject spawnInPool = Instantiate(goResource, initPos, Quaternion.identity) as GameObject;
				spawnInPool.transform.parent = tempGo.transform;
				// Renamed because Instantiate appends a suffix; _ObjPoolDespawn looks the queue up
				// by this name.
				spawnInPool.name = crystals[colorNum];
				spawnInPool.SetActive(false);
				ObjPools[crystals[colorNum]].Enqueue(spawnInPool);
			}
		}

		for (int i = 0; i < coinObjs.Length; i++)
		{
			string bubbleName = coinObjs[i];
			GameObject tempGo = new GameObject(bubbleName);

			tempGo.transform.parent = prefabsRoot.transform;
			tempGo.transform.position = new Vector3(0f, 0f, 0f);

			string refCrystal = string.Format("Prefabs/Pools/{0}", coinObjs[i]);

			if (!ObjPools.ContainsKey(coinObjs[i]))
			{
				ObjPools.Add(coinObjs[i], new Queue<GameObject>());
			}

			Object goResource = Resources.Load(refCrystal);
			Vector3 initPos = new Vector3(-100f, -100f, 100f);
			for (int j = 0; j < (int)_GD.I.PRELOAD_COUNT_COIN; j++)
			{
				GameObject spawnInPool = Instantiate(goResource, initPos, Quaternion.identity) as GameObject;
				spawnInPool.transform.parent = tempGo.transform;
				spawnInPool.name = coinObjs[i];
				spawnInPool.SetActive(false);
				ObjPools[coinObjs[i]].Enqueue(spawnInPool);
			}
		}
	}

	// Use this for initialization
	void Start()
	{
		// Per-lane arrays are allocated before setup, because the setup steps spawn into lineObjs.
		puzzleColorLinePos = new int[23];

		pauseBtnCollider.SetActive(true);

		lineObjs = new GameObject[maxLineCount];

		lineDustObjs = new GameObject[maxLineCount];

		if (_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0)
		{ SetIngameTutorialTotal(); }
		else
		{ InGameSceneStart(); }


		// Passes 1/70 s per tick. The loop keeps running while paused but skips its work.
		StartCoroutine(InGameLoop((1.0f / Count_MainLoop)));
	}

	/// <summary>
	/// Runs and clears the stored action once; later presses only clear the label.
	/// </summary>
	public void ClickAlertOKBtn()
	{
		if (callback_AlertOK != null)
		{
			callback_AlertOK();
			callback_AlertOK = null;
		}
		networkErrorLabel.text = string.Empty;
	}

	/// <summary>
	/// Same setup order as InGameSceneStart, but with the beginner schedule, the scripted tutorial
	/// bubbles and three characters. It goes straight to ReadyGame, with no top view or wait-tap
	/// step.
	/// </summary>
	private void SetIngameTutorialTotal()
	{
		InitTutoTotalAction();

		tutoPanelGo.SetActive(true);
		tutoDescLabel.gameObject.SetActive(true);

		anyMapsAt1000M = anyMapsForBeginner;

		ChangelineNumMax();

		ingameUiManager.Init(this);
		ResetMapValue();
		ResetPlayerValue();
		RemoveBearLineInfo();
		ResetItemValue();
		ResetUIValue();

		CreateComingMap(true);
		CreateComingBubbleTuto(1);

		CreatePlayer(3, false);


		ReadyGame();
	}

	/// <summary>
	/// Runs every tick during the tutorial: it starts the scripted texts once the player passes z
	/// 20, then freezes play just before certain rows.
	/// </summary>
	private void IngameTutorialTotalProc()
	{
		//플레이어의 z좌표가 20미터 이전까진 TouchToGuide에 대한 프로세스를 진행하지 않음
		if (tutoProcMentIndex == 0)
		{
			if (playerController.position.z < 20.0f) return;
		}

		//게임시작 처음 프로세스
		if (tutoProcMentIndex == 0)
		{
			//플레이어 Z좌표가 20미터를 넘어선 이후에, 가이드를 실행함
			if (playerController.position.z >= 20.0f)
			{
				//튜토리얼 시작 Process
				GetTutoNextAction();
			}
		}

		if (tutoProcPhase > 1)
		{
			// For tutorial rows 2 to 4 and row 10, freeze once the player is within 30 of the row
			// in tutoProcCheckPos. waitTutoTotalMent limits this to one freeze per row.
			if (tutoProcPhase < 5 || tutoProcPhase == 10)
			{
				if (playerController.position.z > (tutoProcCheckPos - 30.0f) && !waitTutoTotalMent)
				{
					waitTutoTotalMent = true;

					gameStage = GAME_STAGE.FREEZE;

					return;
				}
			}
		}
	}

	/// <summary>
	/// Shows the first tutorial text and applies its action. Index 0 maps to action 0, so nothing
	/// is awaited yet.
	/// </summary>
	private void InitTutoTotalAction()
	{
		tutoProcMentIndex = 0;
		tutoDescLabel.text = _GD.I.tutorialMentArray[tutoProcMentIndex];
		tutoProcPhase = 0;
		SetTutoNeedAction();
	}

	/// <summary>
	/// Action for each tutorial text index: 0 none, 1 wait for a tap and freeze, 2 wait for a left
	/// swipe, 3 wait for a tap on button 0 and freeze, 4 wait for a crash, 5 advance automatically
	/// after tutoNextTime.
	/// </summary>
	private int[] tutoNeedAction = new int[]
	{
		0,5,5,5,
		1,5,5,5,5,5,5,5,5,5,5,
		2,5,5,5,5,5,5,5,5,
		3,5,5,5,
		1,5,5,5,5,5,5,
		3,5,5,5,5,5,
		1,
	};

	/// <summary>
	/// Seconds to show each text before advancing automatically, read as waitMentTime for action 5.
	/// </summary>
	private float[] tutoNextTime = new float[]
	{
		1.2f,1.2f,1.2f,1.2f,
		1.2f,1.2f,1.2f,1.2f,1.2f,
		0.4f,0.4f,0.6f,0.6f,0.6f,
		0.5f,
		1.2f,1.2f,
		0.7f,0.7f,0.7f,0.7f,0.7f,0.7f,
		1.2f,1.2f,1.2f,1.2f,
		1.2f,1.2f,1.2f,1.2f,1.2f,1.2f,1.2f,
		1.2f,1.2f,1.2f,1.2f,
		1.2f,1.2f,1.2f,1.2f,
		1.2f
	};

	private int tutoProcNum = -1; //mentNum과 동일, 게임시작시 +1하고 시작
	private int tutoProcMentIndex = -1;
	/// <summary>
	/// Z of the latest tutorial row; the approach freeze triggers 30 before it.
	/// </summary>
	private float tutoProcCheckPos = 10;

	float waitMentTime = 1.2f;

	/// <summary>
	/// Moves to the next tutorial text and applies its action. While paused it retries every 0.05 s
	/// instead, so texts never advance behind the pause menu.
	/// </summary>
	private void GetTutoNextAction()
	{
		if (!isPause)
		{
			tutoProcMentIndex++;
			if (tutoProcMentIndex < _GD.I.tutorialMentArray.Length)
			{
				tutoDescLabel.text = _GD.I.tutorialMentArray[tutoProcMentIndex];
			}
			waitMentTime = tutoNextTime[tutoProcMentIndex];
			SetTutoNeedAction();
		}
		else
		{
			StartCoroutine(Wait_ActionForRetry());
		}
	}

	/// <summary>
	/// Chains a fresh coroutine every 0.05 s until the pause ends.
	/// </summary>
	IEnumerator Wait_ActionForRetry()
	{
		yield return new WaitForSeconds(0.05f);

		if (isPause)
		{
			StartCoroutine(Wait_ActionForRetry());
		}
		else
		{
			GetTutoNextAction();
		}
	}

	/// <summary>
	/// Clears all four wait flags first, so only the current text's action is pending.
	/// </summary>
	private void SetTutoNeedAction()
	{
		Debug.Log("========== tuto tutoProcMentIndex : " + tutoProcMentIndex);
		Debug.Log("========== tuto tutoProcPhase : " + tutoProcPhase);

		// Past the last entry it stays on the final action and hides the text.
		if (tutoProcMentIndex >= tutoNeedAction.Length)
		{
			tutoProcMentIndex = tutoNeedAction.Length - 1;
			tutoDescLabel.gameObject.SetActive(false);
		}

		Debug.LogError(tutoDescLabel.text + " / " + tutoNeedAction[tutoProcMentIndex]);

		int needAction = tutoNeedAction[tutoProcMentIndex];

		tutoNeedTouch = false;
		tutoNeedSlide = false;
		tutoNeedChangeChar = false;
		tutoNeedCrash = false;

		switch (needAction)
		{
			case 1:
				tutoNeedTouch = true;
				tutoAnyTouchGo.SetActive(true);
				// If the approach freeze already happened for this row, the stage is already
				// frozen.
				if (!waitTutoTotalMent)
				{
					gameStage = GAME_STAGE.FREEZE;
				}
				break;
			case 2:
				tutoNeedSlide = true;
				tutoSlideGo.SetActive(true);
				break;
			case 3:
				tutoNeedChangeChar = true;
				SetThisTap(0);
				if (!waitTutoTotalMent)
				{
					gameStage = GAME_STAGE.FREEZE;
				}

				break;
			case 4:
				tutoNeedCrash = true;
				// Crash steps resume play so the player can reach the row.
				gameStage = GAME_STAGE.INGAME_GO;
				break;
			case 5:
				StartCoroutine((CountMentTime()));
				break;
		}
	}

	/// <summary>
	/// Advances after the current text's waitMentTime, read from tutoNextTime when the text began.
	/// </summary>
	private IEnumerator CountMentTime()
	{
		yield return new WaitForSeconds(waitMentTime);
		GetTutoNextAction();
	}

	/// <summary>
	/// Lights the tap hint on every button except charNum; SetThisTap below does the reverse.
	/// </summary>
	private void SetOtherTap(int charNum)
	{
		tutoTapParentGo.SetActive(true);

		for (int i = 0; i < tutoTapGo.Length; i++)
		{
			if (i == charNum)
			{
				tutoTapGo[i].SetActive(false);
			}
			else
			{
				tutoTapGo[i].SetActive(true);
			}
		}
	}

	private void SetThisTap(int charNum)
	{
		tutoTapParentGo.SetActive(true);

		for (int i = 0; i < tutoTapGo.Length; i++)
		{
			if (i == charNum)
			{
				tutoTapGo[i].SetActive(true);
			}
			else
			{
				tutoTapGo[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Order matters. ChangelineNumMax sets the lane range before the resets. CreateComingMap runs
	/// NextMapType, which sets currGameLevel, before CreateComingBubble reads it, and both must run
	/// before CreatePlayer and the speed setup.
	/// </summary>
	private void InGameSceneStart()
	{
		SetTopView();

		SetMapProperty();

		ChangelineNumMax();

		ingameUiManager.Init(this);
		ResetMapValue();
		ResetPlayerValue();
		RemoveBearLineInfo();
		ResetItemValue();
		ResetUIValue();

		CreateComingMap(true);
		CreateComingBubble(true);
		CreatePlayer((int)startBearCount, false);

		playerMove.SetDefaultSpeedByMap(anyMapRealIndex);
		// If setup already ended the run, the wait-tap step is skipped.
		if (gameStage == GAME_STAGE.GAMEOVER)
			return;
		StartCoroutine(WaitTapTime());
	}

	/// <summary>
	/// Chooses the schedule by run_modeSpeed, 1 beginner and 2 normal: the inspector lists until
	/// completeMapDataSetting is set, then the _GD.I tables. Any other value keeps the current
	/// list.
	/// </summary>
	private void SetMapProperty()
	{
		if (!_GD.I.completeMapDataSetting)
		{
			switch (_GD.I.run_modeSpeed)
			{
				case 1:
					anyMapsAt1000M = anyMapsForBeginner;
					break;
				case 2:
					anyMapsAt1000M = anyMapsForNormal;
					break;
			}
		}
		else
		{
			switch (_GD.I.run_modeSpeed)
			{
				case 1:
					anyMapsAt1000M = _GD.I.MAP_POS_BEGINNER;
					break;
				case 2:
					anyMapsAt1000M = _GD.I.MAP_POS_NORMAL;
					break;
			}
		}
	}

	/// <summary>
	/// Runs Progress_loop unless paused, waits, then starts a fresh copy of itself. WaitForSeconds
	/// uses scaled time, so SlowTime also slows the loop.
	/// </summary>
	private IEnumerator InGameLoop(float loopTime)
	{
		if (!isPause)
		{
			Progress_loop();
		}
		yield return new WaitForSeconds(loopTime);
		StartCoroutine(InGameLoop(loopTime));
	}

	/// <summary>
	/// Crash handling runs first, so the tutorial check and checkpoint logic see this tick's row
	/// state.
	/// </summary>
	private void Progress_loop()
	{
		CrashEvent();

		if (_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0)
		{
			IngameTutorialTotalProc();
		}

		ShowScore();
	}

	/// <summary>
	/// Keys and tutorial taps are read every frame. Swipes, lane slides, the color-change spin and
	/// the timer run only while unpaused; the editor reads the mouse and devices read touches.
	/// </summary>
	void Update()
	{
		GetOtherInput();

		if (!isPause)
		{
			if (PluginManager.Instance.Check_Editor_Play())
			{
				GetMouseInput_noRay();
			}
			else
			{
				GetTouchInput();
			}

			if (eLineMove != LINE_MOVE.NONE)
			{
				PlayerLineMove();
			}

			if (bearRot == BEAR_ROT.ROTTING)
			{
				PlayerRotAfterChangeColor();
			}

			ShowTime();
		}
	}

	/// <summary>
	/// Per button: 1 when no bubble of that button's color is in the coming row; filled by
	/// GetTouchGuideInfo.
	/// </summary>
	public int[] needTouchNums = new int[5];

	float waitTapTime = 1.0f;

	/// <summary>
	/// Shows the equipped-item banners, waits, then for players at or above freeLimitLv may offer
	/// the pass-gogo popup. The offer appears with ACTIVE_ITEM_GOGORUN percent chance and is free
	/// with FREE_ITEM_GOGORUN percent. Otherwise it calls ReadyGame; the popup buttons continue the
	/// flow themselves.
	/// </summary>
	private IEnumerator WaitTapTime()
	{
		gameStage = GAME_STAGE.WAIT_TAP;
		yield return new WaitForSeconds(GO_DELAY);

		if (_GD.I.equipItem[(int)ITEM_STATE.SKILL_PLUS] > 0)
		{
			for (int i = 0; i < skillPlusBtnEffect.Length; i++)
			{
				skillPlusBtnEffect[i].SetActive(true);
			}

			if (_GD.I.equipItem[(int)ITEM_STATE.TOGETHER] > 0)
			{
				gridSkillPlusGo.transform.localPosition = gridSkillPlusVec;
				gridTogetherGo.transform.localPosition = gridTogetherVec;
				gridSkillPlusGo.SetActive(true);
				gridTogetherGo.SetActive(true);
			}
			else
			{
				gridSkillPlusGo.transform.localPosition = Vector3.zero;
				gridSkillPlusGo.SetActive(true);
			}

			// Holds 1.2 s longer while an item banner is showing.
			yield return new WaitForSeconds(1.2f);
		}
		else if (_GD.I.equipItem[(int)ITEM_STATE.TOGETHER] > 0)
		{
			gridTogetherGo.transform.localPosition = Vector3.zero;
			gridTogetherGo.SetActive(true);
			yield return new WaitForSeconds(1.2f);
		}

		yield return new WaitForSeconds(waitTapTime);

		if ((int)_UD.I.myExpLv >= _GD.I.freeLimitLv)
		{
			if (UnityEngine.Random.Range(0, 100) < (int)_GD.I.ACTIVE_ITEM_GOGORUN)
			{
				if (UnityEngine.Random.Range(0, 100) < (int)_GD.I.FREE_ITEM_GOGORUN)
				{
					passGogoFreeBtnGo.SetActive(true);
					passGogoBtnGo.SetActive(false);

				}
				else
				{
					passGogoFreeBtnGo.SetActive(false);
					passGogoBtnGo.SetActive(true);
				}
				passGogoGo.SetActive(true);
			}
			else
			{
				ReadyGame();
			}
		}
		else
		{
			ReadyGame();
		}
	}

	/// <summary>
	/// Charges jewels only when the paid button is the active one. Pass gogo skips the countdown:
	/// it fills every active lane through AddCharWith, starts the music and sets INGAME_GO
	/// directly. The first checkpoint in ShowScore ends it.
	/// </summary>
	public void ClickPassGogoOKBtn()
	{
		if (passGogoBtnGo.activeSelf)
		{
			Debug.Log("Click passGogo btn");
			if ((int)_UD.I.myJewel < 5)
			{
				Debug.Log("Click passGogo btn22 : " + _UD.I.myJewel);
				SetJewelShop();

				needJewelPopupGo.SetActive(true);
				return;
			}
			Debug.Log("Click passGogo btn23");
			_UD.I.myJewel -= _GD.I.passGogoPrice;

			GameMaster.Instance.RequestBuyItem("i09", 1, 0, _GD.I.passGogoPrice);
			topViewJewelLabel.text = _UD.I.myJewel.ToString("n0");
		}

		Debug.Log("Click passGogo btn2");
		topViewGo.SetActive(false);
		passGogoGo.SetActive(false);
		fogGo.SetActive(false);

		playerState = PLAYER_STATE.PASS_GOGO;

		// Color to restore when pass gogo ends.
		prevPassGogoColor = currSelectChar;

		int btnNum = _GD.I.charBtnPosNum[(int)currSelectChar];
		// Turns off the current button's skill-ready state, because its character is being
		// replaced.
		btnSkillFSM[btnNum].Fsm.Event("SKILL OFF");

		GetSkillTouchGuideInfo(btnNum, false);

		AddCharWith();

		playerMove.SetMoveValue();

		GetLeftPos();
		CheckBearCount();

		feverBlur.SetActive(true);

		BgmManager.Instance.BgmPlay((int)bgmIndex, 1f);

		gameStage = GAME_STAGE.INGAME_GO;

		pauseBtnCollider.SetActive(false);


		// Starts a full spin that PlayerRotAfterChangeColor advances each frame.
		bearRotAngleY = 0f;

		bearRot = BEAR_ROT.ROTTING;

		// Brief slow motion; see SlowTime.
		StartCoroutine(SlowTime());
	}

	public void ClickPassGogoCancelBtn()
	{
		topViewGo.SetActive(false);
		passGogoGo.SetActive(false);

		ReadyGame();
	}

	/// <summary>
	/// Refused while playerState lies strictly between WALK and GOGO_BOBM in enum order, or during
	/// crash immunity.
	/// </summary>
	public void ClickWildGogoBtn()
	{
		if ((int)playerState > (int)PLAYER_STATE.WALK && (int)playerState < (int)PLAYER_STATE.GOGO_BOBM)
		{
			return;
		}


		if (isImmuneCrash)
			return;

		playerState = PLAYER_STATE.WILD_GOGO;

		// 0 marks a full row, so WildGogoEnd later refills the whole lane range, which may have
		// changed in the meantime.
		numBeforeWildGogo = ((int)characterCount == ((int)lineNumMax - (int)lineNumStart)) ? 0 : (int)characterCount;
		prevPassGogoColor = currSelectChar;

		int btnNum = _GD.I.charBtnPosNum[(int)currSelectChar];
		btnSkillFSM[btnNum].Fsm.Event("SKILL OFF");

		GetSkillTouchGuideInfo(btnNum, false);

		AddCharWith();

		playerMove.SetMoveValue();

		GetLeftPos();
		CheckBearCount();

		feverBlur.SetActive(true);

		bearRotAngleY = 0f;

		bearRot = BEAR_ROT.ROTTING;

		StartCoroutine(SlowTime());
	}

	/// <summary>
	/// Only from WALK or an earlier state. GogoBombEffect converts every row ahead to coins.
	/// </summary>
	public void ClickGogoBombBtn()
	{
		if ((int)playerState > (int)PLAYER_STATE.WALK)
		{
			return;
		}

		playerState = PLAYER_STATE.GOGO_BOBM;
		onGogoBomb = true;

		StartCoroutine(GogoBombEffect());
	}

	/// <summary>
	/// Does nothing after game over; otherwise picks the run music and starts the Ready/Go
	/// countdown.
	/// </summary>
	private void ReadyGame()
	{
		if (gameStage == GAME_STAGE.GAMEOVER)
			return;
		ResetSoundValue();
		StartCoroutine(StartMsgTimeOver());
	}

	/// <summary>
	/// Ready for 2.8 s, then Go for 0.5 s, then play begins unless the run ended meanwhile.
	/// </summary>
	private IEnumerator StartMsgTimeOver()
	{
		gameStage = GAME_STAGE.INGAME_READY;
		Active_Marks(animation_Ready, READY_DELAY);
		yield return new WaitForSeconds(READY_DELAY);
		Active_Marks(animation_Go, GO_DELAY);
		yield return new WaitForSeconds(GO_DELAY);
		if (gameStage != GAME_STAGE.GAMEOVER)
		{
			BgmManager.Instance.BgmPlay((int)bgmIndex, 1f);

			GetLeftPos();
			CheckBearCount();

			playerMove.SetDefaultSpeedByMap(anyMapRealIndex);

			CheckSkillReady((int)currSelectChar);

			if (_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0)
			{
				CheckSkillReady((int)currSelectChar);
				tutoProcNum++;
			}
			else
			{

				// The TOGETHER item fills every active lane at the start and primes the combo, so
				// the first full-row hit already counts.
				if (_GD.I.equipItem[(int)ITEM_STATE.TOGETHER] > 0)
				{
					AddCharWith();
					isReadyCombo = true;
					GetLeftPos();
					CheckBearCount();
					isReadyCombo = true;
					if (touchGuide_Test)
					{
						GetTouchGuideInfo();
					}
				}


				SetIngameItem(true);

				// Shield charges granted in ResetItemValue go up immediately.
				if ((int)shield > 0)
				{
					shieldState = USEITEM_STATE.USING;
					BgmManager.Instance.StartShield();
					SpawnShieldAll();
				}
			}


			gameStage = GAME_STAGE.INGAME_GO;
			pauseBtnCollider.SetActive(false);
		}
	}

	/// <summary>
	/// Stops items and music, folds a running combo into comboTotalNum and hides the warnings. It
	/// then shows the end mark and loads nextSceneName with activation held back, and
	/// WaitForGameOverProgress releases it after AfterGameover has despawned everything.
	/// </summary>
	private void InGameOver(bool gameOver)
	{
		gameStage = GAME_STAGE.GAMEOVER;
		pauseBtnCollider.SetActive(true);

		SetIngameItem(false);

		BgmManager.Instance.GameoverPlay();

		if ((int)comboNum > (int)comboTotalNum)
		{
			comboTotalNum = comboNum;
		}

		timeoffWarning.SetActive(false);
		bigWarning.SetActive(false);
		timeoffFSM.Fsm.Event("HIDE");

		// While the network error popup is showing, no end mark or scene load is started.
		if (networkErrorPopupGo.activeSelf) return;

		if (gameOver)
		{
			Active_Marks(animation_GameOver, GAME_OVER_DELAY);
		}
		else
		{
			Active_Marks(animation_TimeUp, TIME_UP_DELAY);
		}
		
		// With allowSceneActivation false, Unity stops load progress at 0.9, so the check in
		// WaitForGameOverProgress uses 0.8.
		asyncNextScene = Application.LoadLevelAsync(nextSceneName);
		asyncNextScene.allowSceneActivation = false;
		onCompleteGameOverProgress = false;
		StartCoroutine(WaitForGameOverProgress());


		StartCoroutine(AfterGameover());
	}

	AsyncOperation asyncNextScene;

	bool onCompleteGameOverProgress = false;

	/// <summary>
	/// Leaving through the pause menu or the tutorial clears the results; a normal end computes
	/// them. After 3.5 s it shows the fog and despawns everything.
	/// </summary>
	IEnumerator AfterGameover()
	{
		if (_GD.I.ingamePauseMainmenu || _GD.I.ingameTutoTotal)
		{
			_GD.I.result_fromMainGame = false;

			Clear_ResultValue();
		}
		else
		{
			Set_ResultValue();
		}

		yield return new WaitForSeconds(GAME_OVER_DELAY + 0.5f);
		goEndingFogPanel.SetActive(true);

		Despawn_AllObjects();
	}

	void Clear_ResultValue()
	{
		_GD.I.result_costumeExp = 0;
		_GD.I.result_costumeCoin = 0;
		_GD.I.result_costumeScore = 0;

		_GD.I.result_levelScore = 0;

		_GD.I.result_gameExp = 0;
		_GD.I.result_gameCoin = 0;
		_GD.I.result_gameScore = 0;
		_GD.I.result_gameDistance = 0;
		_GD.I.result_gameMaxCombo = 0;
	}

	/// <summary>
	/// Base results come from playerMove and the run counters. Costume bonuses are then summed as
	/// percentages over the five member slots, a level bonus is applied, and the personal bests are
	/// updated.
	/// </summary>
	void Set_ResultValue()
	{
		Clear_ResultValue();


		if (_GD.I.ingameTutoTotal)
		{
			_GD.I.result_gameExp = _GD.I.EXP_TUTORIAL;
		}
		else
		{
			_GD.I.result_gameExp = _GD.I.EXP_DEFAULT;
		}
		_GD.I.result_gameScore = playerMove.score;
		_GD.I.result_gameCoin = coinCount;
		_GD.I.result_gameDistance = playerMove.meter;
		_GD.I.result_gameMaxCombo = comboTotalNum;

		ObscuredInt temp_costumeScore = 0;
		ObscuredInt temp_costumeCoin = 0;
		ObscuredInt temp_costumeExp = 0;
		// Each slot's character and costume decide which bonus grows. Costume 0 gives nothing;
		// some cases add fixed amounts such as 2 or 4, and others read cos_Stat.
		for (int i = 0; i < uiBtnNumMax; i++)
		{
			int col = _GD.I.run_startingMember[i];
			int cos = _GD.I.run_startingCostume[i];
			if (cos > 0)
			{
				switch (col)
				{
					case (int)CHAR_LIST.HAPPY:
						if (cos == 3)
						{
							temp_costumeScore += 2;
						}
						break;

					case (int)CHAR_LIST.PULLIE:
						if (cos == 3)
						{
							temp_costumeScore += 2;
						}
						temp_costumeCoin += _GD.I.C_Info[col].cos_Stat[cos];
						break;

					case (int)CHAR_LIST.TIKI:
						if (cos == 3)
						{
							temp_costumeScore += 2;
						}
						if (cos == 4)
						{
							temp_costumeScore += 4;
							temp_costumeCoin += 7;
						}
						temp_costumeExp += _GD.I.C_Info[col].cos_Stat[cos];
						break;

					case (int)CHAR_LIST.SAMMIE:
						if (cos == 3)
						{
							temp_costumeScore += 2;
						}
						break;

					case (int)CHAR_LIST.DODO:
						temp_costumeScore += _GD.I.C_Info[col].cos_Stat[cos];
						break;

					case (int)CHAR_LIST.COOKIE:
						temp_costumeCoin += _GD.I.C_Info[col].cos_Stat[cos];
						break;

					case (int)CHAR_LIST.TOADY:
						temp_costumeExp += _GD.I.C_Info[col].cos_Stat[cos];
						break;

					case (int)CHAR_LIST.BOING:
						if (cos == 2)
						{
							temp_costumeExp += 15;
						}
						break;

					case (int)CHAR_LIST.KOBE:
						temp_costumeScore += _GD.I.C_Info[col].cos_Stat[cos];
						break;

					case (int)CHAR_LIST.SHUSHU:
						if (cos == 1)
						{
							temp_costumeScore += 4;
						}
						break;

					case (int)CHAR_LIST.NINA:
						if (cos == 1)
						{
							temp_costumeScore += 4;
						}
						temp_costumeCoin += _GD.I.C_Info[col].cos_Stat[cos];
						break;

					case (int)CHAR_LIST.HODI:
						if (cos == 1)
						{
							temp_costumeScore += 4;
						}
						break;

					case (int)CHAR_LIST.LEON:
						temp_costumeScore += _GD.I.C_Info[col].cos_Stat[cos];
						break;

					case (int)CHAR_LIST.MACKY:
						temp_costumeCoin += _GD.I.C_Info[col].cos_Stat[cos];
						break;

					case (int)CHAR_LIST.PEPE:
						temp_costumeExp += _GD.I.C_Info[col].cos_Stat[cos];
						break;

					case (int)CHAR_LIST.CORY:
						temp_costumeExp += _GD.I.C_Info[col].cos_Stat[cos];
						break;
				}
			}
		}

		// Bonuses are percentages of the base values, truncated; for example, score 50000 with
		// temp_costumeScore 6 gives 3000.
		_GD.I.result_costumeScore = (int)((float)_GD.I.result_gameScore * (float)temp_costumeScore / 100.0f);

		_GD.I.result_costumeCoin = (int)((float)_GD.I.result_gameCoin * (float)temp_costumeCoin / 100.0f);

		_GD.I.result_costumeExp = (int)((float)_GD.I.result_gameExp * (float)temp_costumeExp / 100.0f);

		//플레이어 레벨에 따른 점수 보너스
		float scoreLv = ((float)_GD.I.scoreByLv[(int)_UD.I.myExpLv] / 1000.0f);
		// scoreByLv is in thousandths: a table value of 50 gives 0.05, so a score of 40000 earns
		// 2000.
		_GD.I.result_levelScore = (int)((int)_GD.I.result_gameScore * scoreLv);


		int totalScore = _GD.I.result_gameScore + _GD.I.result_costumeScore + _GD.I.result_levelScore;

		if (!_GD.I.ingameTutoTotal)
		{
			// One exp per EXP_BONUS_SCOREUNIT of total score, truncated and capped at
			// EXP_BONUS_LIMIT; for example, 52000 with a unit of 10000 gives 5. It is added into
			// result_costumeExp and skipped in the tutorial.
			int expBonus = (int)((float)totalScore / (float)_GD.I.EXP_BONUS_SCOREUNIT);

			if (expBonus > (int)_GD.I.EXP_BONUS_LIMIT)
			{
				expBonus = (int)_GD.I.EXP_BONUS_LIMIT;
			}

			_GD.I.result_costumeExp += expBonus;
		}

		if ((int)playerMove.meter > _UD.I.localUserData.gs_bestDistance)
		{
			_UD.I.localUserData.gs_bestDistance = playerMove.meter;
		}

		if ((int)_GD.I.result_gameMaxCombo > _UD.I.localUserData.gs_bestCombo)
		{
			_UD.I.localUserData.gs_bestCombo = _GD.I.result_gameMaxCombo;
		}

		if (totalScore > (int)_UD.I.localUserData.hsp_bestScore)
		{
			//game-server 전송용 조합 갱신
			_UD.I.localUserData.hsp_bestScore = totalScore;
			// Rebuilds the combination string from each member's sprite name followed by "0",
			// comma-separated, in slot order.
			_UD.I.localUserData.gs_combinations = string.Empty;
			for (int i = 0; i < uiBtnNumMax; i++)
			{
				if (i > 0) _UD.I.localUserData.gs_combinations += ",";
				_UD.I.localUserData.gs_combinations += _GD.I.C_Info[_GD.I.run_startingMember[i]].sprite + "0";
			}

			//각 모드 끝나고 Bestscore 얻을 경우
			_GD.I.result_isBestScore = true;
		}
		else
		{
			_GD.I.result_isBestScore = false;
		}
	}

	/// <summary>
	/// Returns every character, queued and coming bubble, and shield to its pool, clears
	/// spawnPoolObject, then shows the loading tip and flags completion for
	/// WaitForGameOverProgress.
	/// </summary>
	private void Despawn_AllObjects()
	{
		for (int i = 0; i < maxLineCount; i++)
		{
			if (lineObjs[i] == null)
				continue;

			DespawnPlayerInfo(i, false, "none");
			lineObjs[i] = null;
		}

		while (lineInfoQueue.Count > 0)
		{
			BearLineInfo bear = ((BearLineInfo)lineInfoQueue.Dequeue());
			for (int i = 0; i < maxLineCount; i++)
			{
				if (bear.bears[i] == null)
					continue;

				ObjPoolDespawn(bear.bears[i]);
			}
		}

		for (int i = 0; i < maxLineCount; i++)
		{
			if (comingBearInfo.bears[i] != null)
			{
				ObjPoolDespawn(comingBearInfo.bears[i]);
			}

			if (shieldTrans[i] != null)
			{
				if (shieldTrans[i].parent != null)
				{
					// Reparented before Despawn so the shield stops following the group.
					shieldTrans[i].parent = poolParticleTrans;
				}

				spawnPools.spawnPoolParticle.Despawn(shieldTrans[i]);
				shieldTrans[i] = null;
			}
		}

		spawnPools.spawnPoolObject.DespawnAll();

		loadingTipPanel.SetActive(true);
		onCompleteGameOverProgress = true;
	}

	/// <summary>
	/// Polls every 0.1 s and activates the loaded scene only when despawning is done, the load has
	/// reached 0.8 and no network error is showing. It keeps polling until activation is allowed.
	/// </summary>
	public IEnumerator WaitForGameOverProgress()
	{
		yield return new WaitForSeconds(0.1f);

		if (!networkErrorPopupGo.activeSelf && onCompleteGameOverProgress && asyncNextScene.progress >= 0.8f)
		{
			asyncNextScene.allowSceneActivation = true;
		}

		if (!asyncNextScene.allowSceneActivation)
		{
			StartCoroutine(WaitForGameOverProgress());
		}
	}

	#region InGameProcess

	/// <summary>
	/// Initial lane range from the inspector level; the runtime version uses currGameLevel.
	/// </summary>
	private void ChangelineNumMax()
	{
		lineNumStart = lineNumStartArray[(int)gameLevel];
		lineNumMax = lineNumMaxArray[(int)gameLevel];
	}

	/// <summary>
	/// With an even lane count there is no center slot, so everything shifts +2, half a lane. For
	/// example, four lanes at slots 1 to 4 span x -8 to 4 and become -6 to 6. oddOffsetLocal is the
	/// step applied to playerController when the range changes: +2 into an even count, -2 into an
	/// odd one.
	/// </summary>
	void SetOddPos()
	{
		if ((int)realGameLevel % 2 == 0)
		{
			oddOffset.x = 2f;
			oddOffsetLocal.x = 2f;
		}
		else
		{
			oddOffset.x = 0f;
			oddOffsetLocal.x = -2f;
		}
	}

	/// <summary>
	/// Half-width in z of the band around each checkpoint that rows are pushed out of.
	/// </summary>
	private ObscuredFloat checkPointRange = 60f;
	/// <summary>
	/// Applies the new lane range at a checkpoint. Widening with a full row respawns every lane of
	/// the new range, as gogo during wild gogo. Narrowing with a full row drops characters outside
	/// the range along with their dust. In other cases only the parity shift applies, plus one
	/// right slide when narrowing leaves the left edge outside.
	/// </summary>
	private void ChangelineNumMaxRuntime()
	{
		Debug.Log("+++++++++++++++++++++++++++ bearcount : " + characterCount);
		Debug.Log("+++++++++++++++++++++++++++ lineNumMax : " + lineNumMax);
		Debug.Log("+++++++++++++++++++++++++++ lineNumStart : " + lineNumStart);
		bool checklineFull = false;

		// Fullness is measured against the old range, before the range is replaced.
		if ((int)characterCount == (int)lineNumMax - (int)lineNumStart)
		{
			checklineFull = true;
		}
		lineNumStart = lineNumStartArray[(int)currGameLevel];
		lineNumMax = lineNumMaxArray[(int)currGameLevel];
		SetOddPos();

		Debug.Log("+++++++++++++++++++++++++++ checklineFull : " + checklineFull);

		if (keepMap > 0 && checklineFull)
		{
			TailOrNotTail(false);
			for (int i = (int)lineNumStart; i < (int)lineNumMax; i++)
			{
				if (lineObjs[i] != null)
				{
					DespawnPlayerInfo(i, false, "none");
				}
				if (playerState == PLAYER_STATE.WILD_GOGO)
				{
					SpawnGogo(i);
				}
				else
				{
					SpawnFriend(i);
				}
			}

			if (skillActive[(int)CHAR_LIST.TIKI])
			{
				DetachFlyTail();
				AttachFlyTail();
			}

			if (playerState == PLAYER_STATE.FEVER)
			{
				FeverDust(true);
			}
		}
		else if (keepMap < 0 && checklineFull)
		{
			// Shifted before the drop so the remaining lanes stay centered.
			playerController.position += oddOffsetLocal;
			for (int i = 0; i < lineObjs.Length; i++)
			{
				if (lineObjs[i] == null)
					continue;
				if (i < (int)lineNumStart || i >= (int)lineNumMax)
				{
					DespawnPlayerInfo(i, false, "none");
					runDusts[i].gameObject.SetActive(false);
					walkDusts[i].gameObject.SetActive(false);
					feverDust[i].SetActive(false);

					if (skillActive[(int)CHAR_LIST.TIKI])
					{
						DespawnFlyTailInDropLine();
					}
				}
			}
		}
		else
		{
			if (keepMap != 0)
			{

				playerController.position += oddOffsetLocal;

				if (keepMap < 0 && !checklineFull)
				{
					// A character in the slot just left of the new start means the group overhangs
					// on the left, and one right move pulls it in.
					if ((int)lineNumStart != 0 && lineObjs[(int)lineNumStart - 1] != null)
					{
						LineMoveRight();
					}
				}
			}
		}

		// Shields are rebuilt on the new lane positions.
		if (shieldState == USEITEM_STATE.USING)
		{
			DespawnShieldAll();
			SpawnShieldAll();
		}


		fxParent.position = new Vector3(oddOffset.x, fxParent.position.y, fxParent.position.z);
	}

	/// <summary>
	/// Counts filled slots across all seven, stores the count in characterCount and returns it.
	/// Zero ends the run immediately with InGameOver(true), so callers may find the stage set to
	/// GAMEOVER.
	/// </summary>
	private int CheckBearCount()
	{
		characterCount = 0;

		for (int i = lineObjs.Length, n = 0; n < i; n++)
		{
			if (lineObjs[n] != null)
			{
				characterCount++;
			}
		}
		if ((int)characterCount <= 0)
		{
			gameStage = GAME_STAGE.GAMEOVER;
			TailOrNotTail(false);
			InGameOver(true);
		}
		return characterCount;
	}

	/// <summary>
	/// Leftmost filled slot. If every slot is empty, leftPos keeps its old value.
	/// </summary>
	private void GetLeftPos()
	{
		for (int i = lineObjs.Length, n = 0; n < i; n++)
		{
			if (lineObjs[n] != null)
			{
				leftPos = n;
				return;
			}
		}
	}

	private void PlayAni(string aniName)
	{
		for (int i = (int)lineNumStart; i < (int)lineNumMax; i++)
		{
			if (lineObjs[i] == null)
				continue;
			Animation anim = lineObjs[i].animation;
			anim.Play(aniName);
		}

		// Flying hides the shields. LULU_HIDE lets AddLuluAfterLuluFlying bring them back.
		if (aniName == "fly")
		{
			if (shieldState == USEITEM_STATE.USING)
			{
				DespawnShieldAll();
				shieldState = USEITEM_STATE.LULU_HIDE;
			}
		}
	}

	public Vector3 coinFlashOffset = new Vector3(0.0f, 0.0f, 0.0f);

	/// <summary>
	/// Eases the group's x toward targetPos at sideDeltaSpeed. Within 0.2 it snaps, ends the move
	/// and resumes walking unless flying. For example, a slide from 0 to 4 at 60 fps covers about
	/// 0.67 on the first frame.
	/// </summary>
	private void PlayerLineMove()
	{
		currPlayerPos = playerController.position;
		currPlayerPos.x = Mathf.Lerp(currPlayerPos.x, targetPos, Time.deltaTime * sideDeltaSpeed);

		if ((eLineMove == LINE_MOVE.RIGHT && currPlayerPos.x >= targetPos - 0.2f)
			|| (eLineMove == LINE_MOVE.LEFT && currPlayerPos.x <= targetPos + 0.2f))
		{
			currPlayerPos.x = targetPos;
			eLineMove = LINE_MOVE.NONE;
			if (!skillActive[(int)CHAR_LIST.TIKI])
			{
				PlayAni("walk");
			}
		}

		playerController.position = currPlayerPos;
	}

	/// <summary>
	/// Ends any slide instantly by snapping to targetPos before a new character is placed.
	/// </summary>
	private void AdjustLineMove()
	{
		currPlayerPos = playerController.position;
		currPlayerPos.x = targetPos;
		eLineMove = LINE_MOVE.NONE;
		playerController.position = currPlayerPos;
	}

	/// <summary>
	/// Closes gaps after losses, walking right from leftPos. Characters before the first gap are
	/// respawned in place, and each later one is respawned and slid left by the number of empty
	/// slots seen so far. For example, slots 2, empty, 4 become 2 and 3.
	/// </summary>
	private void PlayerLineMoveWithoutAni()
	{
		int offsetLineNum = 0;
		for (int n = leftPos; n < (int)lineNumMax; n++)
		{
			if (lineObjs[n] == null)
			{
				offsetLineNum++;
				continue;
			}
			if (offsetLineNum <= 0)
			{
				DespawnPlayerInfo(n, false, "none");
				SpawnFriend(n);
			}
			else
			{
				DespawnPlayerInfo(n, false, "none");
				SpawnLostFriend(n, offsetLineNum);
			}
		}
	}

	/// <summary>
	/// Spins all characters at 1000 degrees per second; a full turn takes 0.36 s, then the angle
	/// resets and the spin stops.
	/// </summary>
	private void PlayerRotAfterChangeColor()
	{
		bearRotAngleY += (Time.deltaTime * 1000f);

		if (bearRotAngleY >= 360f)
		{
			bearRotAngleY = 0f;
			bearRot = BEAR_ROT.NONE;
		}

		for (int i = 0; i < lineObjs.Length; i++)
		{
			if (lineObjs[i] != null)
			{
				Transform tBear = lineObjs[i].transform;
				tBear.rotation = Quaternion.Euler(new Vector3(0f, bearRotAngleY, 0f));
			}
		}
	}

	/// <summary>
	/// Releases one lane of the coming row and clears it. GOGO lanes hold coins, which are left to
	/// the coin pickup path.
	/// </summary>
	private void DespawnComingLineInfo(int pos, float delay)
	{
		if (comingBearInfo.bears[pos] == null)
		{
			return;
		}

		if (comingBearInfo.myColors[pos] == CHAR_LIST.GOGO)
			return;

		if (delay == 0.0f)
		{
			ObjPoolDespawn(comingBearInfo.bears[pos]);
		}
		else
		{
			ObjPoolDespawn(comingBearInfo.bears[pos], delay);
		}

		comingBearInfo.myColors[pos] = CHAR_LIST.NONE;
		comingBearInfo.bears[pos] = null;
	}

	/// <summary>
	/// Removes a lane's character and always clears the slot. On a crash it also spawns a bubble
	/// from the named pool at the character, returned after 3 s, so the name must be a pool key.
	/// </summary>
	private void DespawnPlayerInfo(int pos, bool isCrash, string name = "none")
	{

		if (lineObjs[pos] == null)
		{
			return;
		}
		Transform tBear = lineObjs[pos].transform;

		if (isCrash)
		{
			walkDusts[pos].gameObject.SetActive(false);

			StartCoroutine(DespawnAfterSeconds(tBear, 0f));
			Vector3 tVec = tBear.position + crashBubbleOffset;
			ObjPoolDespawn(ObjPoolSpawn(name, tVec, Quaternion.identity), 3.0f);
		}
		else
		{
			StartCoroutine(DespawnAfterSeconds(tBear, 0f));
		}
		lineObjs[pos] = null;
	}

	private IEnumerator DespawnAfterSeconds(Transform target, float seconds)
	{
		// Reparented at once so the character stops following the group even before the delay
		// ends.
		if (target.parent != null)
		{
			target.parent = poolObjectTrans;
		}

		yield return new WaitForSeconds(seconds);

		if (target != null)
		{
			spawnPools.spawnPoolObject.Despawn(target);
		}
	}


	/// <summary>
	/// Called for a coin the player touches. An inactive object has already been returned and is
	/// ignored. Only objects tagged coin add to coinCount, but all show the pickup effect.
	/// </summary>
	public void UnspawnCoin(GameObject go)
	{
		if (!go.activeSelf)
		{
			Debug.Log("++++++++++++++++++++++++++++ coin Return " + go.name);
			return;
		}

		Transform target = go.transform;
		if (go.tag == "coin")
		{
			GetCoin(target.position);
		}

		CreateCoinEffect(target.position);

		ObjPoolDespawn(go);
	}

	public void UnspawnMissedCoin(GameObject go)
	{
		if (!go.activeSelf)
		{
			return;
		}

		ObjPoolDespawn(go);
	}

	#region CreateEffectAndDespawn

	/// <summary>
	/// Effects attached to a parent, with whoParent above 0, are moved back under the pool before
	/// Despawn.
	/// </summary>
	private IEnumerator DespawnEffect(SpawnPool pool, Transform target, float delayTime, WHO_PARENT isParent)
	{
		yield return new WaitForSeconds(delayTime);

		if ((int)isParent > 0)
		{
			target.parent = pool.transform;
		}

		pool.Despawn(target);
	}

	private void AttachParent(Transform target, WHO_PARENT isParent)
	{
		if (isParent == WHO_PARENT.PLAYER)
		{
			target.parent = playerController;
		}

	}

	/// <summary>
	/// Colored bounce effect at the bubble, tilted 300 degrees on x. The bubble returns after 3 s
	/// unless it is a gogo lane.
	/// </summary>
	private IEnumerator CreateCrashBubbleEffect(int lineNum, Transform target, int colorNum)
	{
		yield return new WaitForSeconds(0.0f);

		int colorIndex = (int)_GD.I.C_Info[colorNum].color;

		Transform tempEffect = spawnPools.spawnPoolParticle.Spawn(bubbleBounce.fxPrefabs[colorIndex],
					  target.position,
					  Quaternion.Euler(new Vector3(300f, 0f, 0f)));

		AttachParent(tempEffect, bubbleBounce.whoParent);

		StartCoroutine(DespawnEffect(spawnPools.spawnPoolParticle, tempEffect,
					   bubbleBounce.despawnTime, bubbleBounce.whoParent));

		if (colorNum != (int)CHAR_LIST.GOGO)
		{
			ObjPoolDespawn(target.gameObject, 3.0f);
		}
	}

	/// <summary>
	/// Pass-through effect; the bubble returns at once unless it is a gogo lane.
	/// </summary>
	private IEnumerator CreatePassBubbleEffect(int lineNum, Transform target, int colorNum)
	{
		yield return new WaitForSeconds(0.0f);
		int colorIndex = (int)_GD.I.C_Info[colorNum].color;

		Transform tempEffect = spawnPools.spawnPoolParticle.Spawn(crashOther.fxPrefabs[colorIndex],
					  target.position, Quaternion.identity);

		AttachParent(tempEffect, crashOther.whoParent);

		StartCoroutine(DespawnEffect(spawnPools.spawnPoolParticle, tempEffect,
					   crashOther.despawnTime, crashOther.whoParent));

		if (colorNum != (int)CHAR_LIST.GOGO)
		{
			ObjPoolDespawn(target.gameObject);
		}
	}

	/// <summary>
	/// Uses effect 0 once playerState is past LULU_FLY in enum order, and effect 1 otherwise.
	/// </summary>
	public void CreateCoinEffect(Vector3 pos)
	{
		Transform tempEffect = spawnPools.spawnPoolParticle.Spawn(
			((int)playerState > (int)PLAYER_STATE.LULU_FLY ? coinEffects.fxPrefabs[0] : coinEffects.fxPrefabs[1]),
			pos, Quaternion.identity);

		AttachParent(tempEffect, coinEffects.whoParent);

		StartCoroutine(DespawnEffect(spawnPools.spawnPoolParticle, tempEffect,
					   coinEffects.despawnTime, coinEffects.whoParent));
	}

	/// <summary>
	/// These four characters get no per-lane skill particle. PULLIE's particle times out by itself;
	/// the others are kept in lineDustObjs, replacing any previous one, until DespawnSkillEffect.
	/// </summary>
	private void CreateSkillEffect()
	{
		if (currSelectChar == CHAR_LIST.TIKI || currSelectChar == CHAR_LIST.MACKY
			|| currSelectChar == CHAR_LIST.SHARKIE || currSelectChar == CHAR_LIST.CORY)
		{
			return;
		}

		for (int i = (int)lineNumStart; i < (int)lineNumMax; i++)
		{
			if (lineObjs[i] != null)
			{
				int effectNumber = (int)_GD.I.C_Info[(int)currSelectChar].effect;

				Transform tempEffect = spawnPools.spawnPoolParticle.Spawn(skillEffects.fxPrefabs[effectNumber],
											lineObjs[i].transform.position, Quaternion.identity);

				AttachParent(tempEffect, skillEffects.whoParent);

				if (currSelectChar == CHAR_LIST.PULLIE)
				{
					StartCoroutine(DespawnEffect(spawnPools.spawnPoolParticle, tempEffect,
								   skillEffects.despawnTime, skillEffects.whoParent));
				}
				else
				{
					if (lineDustObjs[i] != null)
					{
						Transform prev = lineDustObjs[i].transform;
						prev.parent = poolParticleTrans;
						spawnPools.spawnPoolParticle.Despawn(prev);
						lineDustObjs[i] = null;
					}
					lineDustObjs[i] = tempEffect.gameObject;
				}

			}
		}
	}


	private void DespawnSkillEffect()
	{
		for (int i = 0; i < lineDustObjs.Length; i++)
		{
			if (lineDustObjs[i] != null)
			{
				Transform prev = lineDustObjs[i].transform;
				prev.parent = poolParticleTrans;
				spawnPools.spawnPoolParticle.Despawn(prev);
				lineDustObjs[i] = null;
			}
		}
	}


	#endregion

	/// <summary>
	/// Spawns playerCount characters centered on slot 3: index i goes to slot i - n/2 + 3, so three
	/// characters fill slots 2 to 4 and four fill slots 1 to 4. The color comes from the tutorial,
	/// the stored pass-gogo color, or a random member slot, and that slot's costume is used.
	/// </summary>
	private void CreatePlayer(int playerCount, bool prevColor)
	{
		int memberSlot = 0;
		if (_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0)
		{
			currSelectChar = lastSelectChar = CHAR_LIST.PULLIE;
		}
		else
		{
			if (prevColor)
			{
				currSelectChar = lastSelectChar = prevPassGogoColor;
				// The costume below is that of the button slot holding this character.
				memberSlot = _GD.I.charBtnPosNum[(int)currSelectChar];
			}
			else
			{
				memberSlot = UnityEngine.Random.Range(0, uiBtnNumMax);
				currSelectChar = lastSelectChar = (CHAR_LIST)_GD.I.run_startingMember[memberSlot];
			}
		}



		for (int i = 0; i < playerCount; i++)
		{
			Vector3 newPos = new Vector3(0.0f, 0.0f, 0.0f);
			newPos.x = playerLineInterval * (i - (playerCount / 2));
			newPos.z = playerController.position.z;
			newPos += oddOffset;

			int costumeNumber = _GD.I.run_startingCostume[memberSlot];

			Transform tPlayer = spawnPools.spawnPoolObject.Spawn(playerObjInfo[(int)currSelectChar].obj[costumeNumber], newPos,
																 Quaternion.identity);

			// If the pool returns nothing, spawning stops and characterCount is not updated.
			if (tPlayer == null)
			{
				return;
			}

			tPlayer.parent = playerController;

			lineObjs[i - (playerCount / 2) + (maxLineCount / 2)] = tPlayer.gameObject;
		}

		PlayAni("walk");
		// Set directly from the request rather than recounted.
		characterCount = playerCount;
		GetLeftPos();
	}



	/// <summary>
	/// Adds the current color to one lane at that lane's fixed x. While TIKI flies, the character
	/// is raised 4 and plays fly. The costume comes from the first member slot holding this color.
	/// </summary>
	private void SpawnFriend(int lineNum)
	{
		AdjustLineMove();

		float tempAddY = 0;

		if (skillActive[(int)CHAR_LIST.TIKI])
		{
			tempAddY = 4f;
		}

		Vector3 newPos = new Vector3(playerLineInterval * (lineNum - (maxLineCount / 2)), tempAddY, playerController.position.z);
		newPos += oddOffset;

		Transform tPlayer = null;

		for (int i = 0; i < uiBtnNumMax; i++)
		{
			if (_GD.I.run_startingMember[i] == (int)currSelectChar)
			{
				int costumeNumber = _GD.I.run_startingCostume[i];

				tPlayer = spawnPools.spawnPoolObject.Spawn(playerObjInfo[(int)currSelectChar].obj[costumeNumber], newPos,
													Quaternion.identity);
				break;
			}
		}
		tPlayer.parent = playerController;

		lineObjs[lineNum] = tPlayer.gameObject;

		if (skillActive[(int)CHAR_LIST.TIKI])
		{
			tPlayer.animation.Play("fly");
		}
		else
		{
			tPlayer.animation.Play("walk");
		}

		// During a speed skill, newcomers get the skill particle too.
		if (IsCreateDust)
		{
			CreateSkillEffect();
		}

		TailOrNotTailOne(lineNum, true);
	}

	/// <summary>
	/// Gogo character for wild or pass gogo. Its own run dust is switched off, then on again after
	/// 0.2 s.
	/// </summary>
	private void SpawnGogo(int lineNum)
	{
		Vector3 newPos = new Vector3(playerLineInterval * (lineNum - (maxLineCount / 2)), 0f, playerController.position.z);
		newPos += oddOffset;

		Transform tPlayer = spawnPools.spawnPoolObject.Spawn(gogoObj, newPos, Quaternion.identity);

		tPlayer.parent = playerController;
		lineObjs[lineNum] = tPlayer.gameObject;

		tPlayer.animation.Play("walk");

		GameObject runDust = tPlayer.GetComponent<CharInfos>().runDustGo;
		runDust.SetActive(false);

		TailOrNotTailOne(lineNum, true);

		StartCoroutine(SetActiveDelay(runDust, true));
	}

	IEnumerator SetActiveDelay(GameObject go, bool turnOn)
	{
		yield return new WaitForSeconds(0.2f);
		go.SetActive(turnOn);
	}

	IEnumerator SpawnFriendByCor(int lineNum)
	{
		yield return new WaitForSeconds(0.0f);
		Vector3 newPos = new Vector3(playerLineInterval * (lineNum - (maxLineCount / 2)), 0f, playerController.position.z);
		newPos += oddOffset;

		Transform tPlayer = null;

		for (int i = 0; i < uiBtnNumMax; i++)
		{
			if (_GD.I.run_startingMember[i] == (int)currSelectChar)
			{
				int costumeNumber = _GD.I.run_startingCostume[i];

				tPlayer = spawnPools.spawnPoolObject.Spawn(playerObjInfo[(int)currSelectChar].obj[costumeNumber], newPos,
													Quaternion.identity);
				break;
			}
		}
		tPlayer.parent = playerController;
		lineObjs[lineNum] = tPlayer.gameObject;
		tPlayer.animation.Play("walk");

		TailOrNotTailOne(lineNum, true);
	}

	/// <summary>
	/// Spawns at the old lane's x but stores the character in the slot offsetLineNum to the left;
	/// AdjustLinePos then slides it there, while the dust moves at once.
	/// </summary>
	private void SpawnLostFriend(int originLineNum, int offsetLineNum)
	{
		Vector3 newPos = new Vector3(playerLineInterval * (originLineNum - (maxLineCount / 2)), 0f, playerController.position.z);
		newPos += oddOffset;

		Transform tPlayer = null;

		for (int i = 0; i < uiBtnNumMax; i++)
		{
			if (_GD.I.run_startingMember[i] == (int)currSelectChar)
			{
				int costumeNumber = _GD.I.run_startingCostume[i];
				tPlayer = spawnPools.spawnPoolObject.Spawn(playerObjInfo[(int)currSelectChar].obj[costumeNumber],
												newPos, Quaternion.identity);
				break;
			}
		}

		tPlayer.parent = playerController;
		lineObjs[originLineNum - offsetLineNum] = tPlayer.gameObject;
		StartCoroutine(AdjustLinePos(tPlayer, offsetLineNum));

		tPlayer.animation.Play("walk");
		walkDusts[originLineNum].gameObject.SetActive(false);
		walkDusts[originLineNum - offsetLineNum].gameObject.SetActive(true);
	}

	/// <summary>
	/// After 0.4 s, lerps local x toward the new slot each frame using the main-loop step until
	/// within 0.2. Local y and z are held at 0.
	/// </summary>
	private IEnumerator AdjustLinePos(Transform transPlayer, int offsetLineNum)
	{
		yield return new WaitForSeconds(0.4f);

		float tempCurrPos = transPlayer.localPosition.x;
		float tempTargetPos = tempCurrPos - playerLineInterval * offsetLineNum;
		bool isMoving = true;

		while (isMoving)
		{
			tempCurrPos = Mathf.Lerp(tempCurrPos, tempTargetPos, (1.0f / Count_MainLoop) * sideDeltaSpeed);
			transPlayer.localPosition = new Vector3(tempCurrPos, 0f, 0f);

			if ((tempCurrPos >= tempTargetPos - 0.2f) && (tempCurrPos <= tempTargetPos + 0.2f))
			{
				isMoving = false;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Refills every active lane: the current color while playerState is below WILD_GOGO in enum
	/// order, gogo otherwise.
	/// </summary>
	private void AddCharWith()
	{
		for (int i = (int)lineNumStart; i < (int)lineNumMax; i++)
		{
			if (lineObjs[i] != null)
			{
				DespawnPlayerInfo(i, false, "none");
			}

			if ((int)playerState < (int)PLAYER_STATE.WILD_GOGO)
			{
				SpawnFriend(i);
			}
			else
			{
				SpawnGogo(i);
			}
		}
	}

	#region LoadObject

	/// <summary>
	/// Loaded map prefabs keyed by path, so each prefab is loaded from Resources once.
	/// </summary>
	public Dictionary<string, Object> rawMapList = new Dictionary<string, Object>();

	public UnityEngine.GameObject LoadMapObject(int Index, int LineCount, int iMapIndex, Vector3 position, Quaternion quaternion)
	{
		int blockNum = iMapIndex;

		// Block numbers above 5 reuse 1 to 5. For example, theme 2, four lanes and block index 7
		// load "02_map_04/block2".
		if (blockNum > 5)
		{
			blockNum -= 5;
		}

		string mapPath = string.Format("0{0}_map_0{1}/block{2}", Index, LineCount, blockNum);

		Debug.Log(mapPath);

		if (!rawMapList.ContainsKey(mapPath))
		{
			Object mapResource = Resources.Load(string.Format("Prefabs/{0}", mapPath));
			rawMapList.Add(mapPath, mapResource);
		}

		GameObject goMapObject = Instantiate(rawMapList[mapPath], position, quaternion) as GameObject;
		return goMapObject;
	}

	/// <summary>
	/// Checkpoint block chosen by line state and shortMap from checkpointMaps.
	/// </summary>
	public UnityEngine.GameObject LoadCPObject(MAPLINE_STATE eMapLine, int iShortMap, Vector3 position, Quaternion quaternion)
	{
		string mapPath = checkpointMaps[(int)eMapLine].shortMap[iShortMap];

		if (!rawMapList.ContainsKey(mapPath))
		{
			Object mapResource = Resources.Load(string.Format("Prefabs/{0}", mapPath));
			rawMapList.Add(mapPath, mapResource);
		}

		return Instantiate(rawMapList[mapPath], position, quaternion) as GameObject;
	}

	#endregion

	/// <summary>
	/// Destroys at most one block per tick, once the player is 150 past its start. Blocks are
	/// queued in z order, so only the head is checked.
	/// </summary>
	private void CheckInVisibleObject()
	{
		if (blockQueue.Count > 0)
		{
			GameObject block = blockQueue.Peek();
			if (playerController.position.z > block.transform.position.z + 150f)
			{
				block = blockQueue.Dequeue();
				Destroy(block.gameObject);
			}
		}
	}

	/// <summary>
	/// Z where the next block goes; starts at -20 and is reset there by RemoveBearLineInfo.
	/// </summary>
	public Vector3 lastMapPosVector = new Vector3(0f, 0f, -20f);
	private Vector3 newSmallMapVector = new Vector3(270f, 180f, 0f);

	private Queue<GameObject> blockQueue = new Queue<GameObject>();

	int changeMapNum = 0;
	public int changeMapNumMax = 3; // 3회 생성되면 배경 컬러 변경
	/// <summary>
	/// One entry per background theme; currMapIndex is -1 until the first pick.
	/// </summary>
	public string[] longMaps;
	int currMapIndex = -1;
	/// <summary>
	/// Limits the more-play offer to once per run.
	/// </summary>
	bool isSecondMorePlay = false;


	public ShortMap[] checkpointMaps;

	/// <summary>
	/// Runs once per 11-block cycle, when a checkpoint block is placed. It picks a theme by a
	/// random number modulo the theme count, stepping one further with wraparound if that repeats
	/// the current theme. Then it reads the next schedule entry, which sets longMap, shortMap and
	/// currGameLevel.
	/// </summary>
	private void NextMapType()
	{
		changeMapNum++;

		if ((changeMapNum % changeMapNumMax == 1) || changeBgPlane_Test)
		{
			int randomNum = UnityEngine.Random.Range(0, 100);
			int mapNum = randomNum % longMaps.Length;

			if (currMapIndex == mapNum)
			{
				currMapIndex++;
				if (currMapIndex == longMaps.Length)
				{
					currMapIndex = 0;
				}
			}
			else
			{
				currMapIndex = mapNum;
			}

			
			// Only the first pick turns on the background and season music here; later theme
			// changes show at checkpoints in ShowScore.
			if (changeMapNum == 1)
			{
				backgroundPlane[currMapIndex].SetActive(true);

				if (flingFx_Test)
				{
					flingFx[currMapIndex].SetActive(true);
				}

				seasonBgmIndex = currMapIndex;

				BgmManager.Instance.SeasonBgmPlay((int)seasonBgmIndex, true);
			}
		}


		// For example, lineNum 5 gives 2.
		longMap = anyMapsAt1000M[anyMapIndex].lineNum - 3;
		shortMap = anyMapsAt1000M[anyMapIndex].lineNum - 3;

		// keepMap is the lane-count change the next checkpoint applies: 0 for the first entry,
		// otherwise the new lineNum minus the current level. anyMapIndex stops at the last entry,
		// which then repeats.
		if(anyMapIndex == 0)
		{
			keepMap = 0;
		}
		else
		{
			keepMap = anyMapsAt1000M[anyMapIndex].lineNum - (int)currGameLevel;
		}

		currGameLevel = (LINE_LEVEL)anyMapsAt1000M[anyMapIndex].lineNum;

		if (anyMapIndex < anyMapsAt1000M.Count - 1)
		{
			anyMapIndex++;
		}
	}
	#region CreateMap

	/// <summary>
	/// Appends blocks at lastMapPosVector, three at the start and one per later call. Each cycle is
	/// one 40-long checkpoint block and ten 96-long blocks, covering 40 + 960 = 1000, the same as
	/// checkPointMeter.
	/// </summary>
	private void CreateComingMap(bool bFirst)
	{
		int iCreateCount = 1;
		if (bFirst)
		{
			iCreateCount = 3;
		}
		for (int i = 0; i < iCreateCount; i++)
		{
			if (nextMapIndex == 0)
			{
				NextMapType();

				backgroundPlane[currMapIndex].SetActive(true);

				GameObject keepObj = LoadCPObject(MAPLINE_STATE.KEEP, shortMap,
								   lastMapPosVector,
								   Quaternion.Euler(newSmallMapVector));

				blockQueue.Enqueue(keepObj);
				lastMapPosVector.z += 40;
			}
			else
			{
				// Theme folders are numbered from 1, and longMap + 3 restores the lane count.
				GameObject tempMap = LoadMapObject(currMapIndex + 1, longMap + 3, nextMapIndex, lastMapPosVector,
								   Quaternion.identity);

				blockQueue.Enqueue(tempMap);

				lastMapPosVector.z += MapDelta;
			}

			nextMapIndex++;
			if (nextMapIndex >= 11)
			{
				nextMapIndex = 0;
			}
		}
	}

	#endregion
	#endregion

	#region Making Bubble

	int bubbleMapIndex = 0;
	private BearLineInfo mBubble;
	private List<BearLineInfo> mBubbleList = new List<BearLineInfo>();
	private int bubbleLeftLineNum;
	private int bubbleRightLineNum;

	private void InitMakeBubble()
	{
		bubbleMapIndex = 0;
		bubbleLeftLineNum = 0;
		bubbleRightLineNum = 0;
	}

	/// <summary>
	/// Builds one tutorial row at tutoBubblePos[tutoProcPhase] from the tutoBubble pattern, then
	/// advances the phase and sets the next pattern. After phase 10 it switches to normal rows
	/// starting at 1030 and marks the tutorial complete.
	/// </summary>
	private void CreateComingBubbleTuto(int createNum)
	{
		if (tutoProcPhase > 10)
		{
			tutoProcPhase++;
			lastComingBubblePos = 1030.0f;
			CreateComingBubble(true);

			_GD.I.ingameTutoTotalComplete = 1;
			return;
		}

		BearLineInfo tBearLine = new BearLineInfo(maxLineCount);

		tempNewBubblePos = Vector3.zero;

		for (int i = (int)lineNumStart; i < (int)lineNumMax; i++)
		{
			tempNewBubblePos.x = playerLineInterval * (i - (maxLineCount / 2));

			if (_GD.I.ingameTutoTotal)
			{
				tempNewBubblePos.z = tutoBubblePos[tutoProcPhase];
			}

			newBubblePos = tempNewBubblePos;

			int tutoColor = tutoBubble[i - (int)lineNumStart];
			// During fever with steps left, coins replace the bubbles.
			if (playerState == PLAYER_STATE.FEVER && (int)comboStep > 0)
			{
				GameObject bubble = ObjPoolSpawn(coinObjs[0], newBubblePos, Quaternion.identity);
				tempSpawnedComingObj = bubble.transform;
				tBearLine.myColors[i] = CHAR_LIST.GOGO;

			}
			else
			{
				GameObject bubble = ObjPoolSpawn(crystals[tutoColor], newBubblePos, Quaternion.identity);
				tempSpawnedComingObj = bubble.transform;
				tBearLine.myColors[i] = (CHAR_LIST)tutoColor;
			}

			tBearLine.bearNumPosZ = newBubblePos.z;
			tBearLine.bears[i] = tempSpawnedComingObj.gameObject;
		}

		// Freeze reference for IngameTutorialTotalProc.
		tutoProcCheckPos = tutoBubblePos[tutoProcPhase];

		waitTutoTotalMent = false;

		tutoProcPhase++;

		if (tutoProcPhase == 1)
		{
			tutoBubble[0] = 0; tutoBubble[1] = 1; tutoBubble[2] = 1;
		}
		else if (tutoProcPhase == 2)
		{
			tutoBubble[0] = 1; tutoBubble[1] = 1; tutoBubble[2] = 1;
		}
		else if (tutoProcPhase == 3)
		{
			tutoBubble[0] = 2; tutoBubble[1] = 2; tutoBubble[2] = 2;
		}
		else if (tutoProcPhase == 4)
		{
			tutoBubble[0] = 2; tutoBubble[1] = 3; tutoBubble[2] = 4;
		}

		Debug.Log("+++++++++++++++++++++++++++ afterCreateBubble PrcoNum : " + tutoProcPhase);
		lineInfoQueue.Enqueue(tBearLine);
		lastComingBubblePos = newBubblePos.z;

	}


	/// <summary>
	/// Colors of the next tutorial row, lane by lane from lineNumStart; starts as 1, 0, 1.
	/// </summary>
	private int[] tutoBubble = new int[] { 1, 0, 1 };

	int[] tutoOneBubble = new int[3];
	int[] tutoTwoBubble = new int[] { 2, 2, 2 };

	/// <summary>
	/// Coins are placed 30 before the row they belong to.
	/// </summary>
	private Vector3 offsetFromBubble = new Vector3(0f, 0f, -30f);
	Vector3 bubbleEuler = new Vector3(-90f, 180f, 0f);
	Vector3 newBubbleEuler = new Vector3(0f, 180f, 0f);
	Vector3 tempPosOffset = Vector3.zero;
	Vector3 newBubblePos = Vector3.zero;
	Vector3 tempNewBubblePos = Vector3.zero;
	int sameNum = -1;

	Quaternion coinQuater = Quaternion.identity;

	/// <summary>
	/// With replace true the coin takes the bubble's exact position; otherwise it goes 30 before
	/// the row. mLastCoinPos is kept for coinQueue.
	/// </summary>
	public void CreateCoin(Vector3 posVector, bool replace)
	{
		mLastCoinPos = posVector + ((replace) ? Vector3.zero : offsetFromBubble);

		if (SpawnPools.Instance == null)
		{
			if (Debug.isDebugBuild)
			{
				Debug.Log("++++++++++++++++++++++++++++++++++ SpawnPools NULL");
			}
			return;
		}

		ObjPoolSpawn(coinObjs[0], mLastCoinPos, Quaternion.identity);
	}

	/// <summary>
	/// Touches in the bottom 160 px and the top 40 px of the screen are ignored. The screen size is
	/// read when the object is created.
	/// </summary>
	Rect validInputRect = new Rect(0f, 160f, Screen.width, Screen.height - (160f + 40f));

	/// <summary>
	/// Builds rows and queues them: createMax at the start, one per later call. For each row it
	/// shuffles the color pool and places the row at the last row plus the combo gap, moreInterval
	/// and the segment's bubbleInterval, moving it out of the checkpoint band. It picks the lane
	/// range and colors, and may add coins.
	/// </summary>
	private void CreateComingBubble(bool initCreate)
	{
		if (!isFeverColor_Test && lineInfoQueue.Count <= 0)
		{
			lastComingObjPos = (firstBearPos < 10f) ? 10f : firstBearPos;
			lastComingBubblePos = firstBearPos;
			moreInterval = 0.0f;
		}

		for (int count = 0; count < createMax; count++) // 한 번에 3개의 버블을 생성
		{
			BearLineInfo tBearLine = new BearLineInfo(maxLineCount);

			tempNewBubblePos = Vector3.zero;

			ShuffleComingObj();

			if (isFeverColor_Test)
			{
				// Where the next row would land within its 1000-long segment; for example, a last
				// row at 930 plus gaps of 60 and 20 gives 10.
				tempIntervalSmall = (lastComingBubblePos + comingObjInterval + moreInterval + anyMapsAt1000M[anyMapRealIndex].bubbleInterval) % checkPointMeter;
			}


			templineNumStart = (int)lineNumStart;
			templineNumMax = (int)lineNumMax;

			// While the lane range differs from the segment's target level, rows landing in the
			// first half past a checkpoint, or close before one, use the target range, matching
			// the lanes after the switch.
			if ((int)currGameLevel != (int)lineNumMax - (int)lineNumStart)
			{
				if (tempIntervalSmall < (checkPointMeter * 0.5f) || tempIntervalSmall > checkPointMeter - checkPointRange)
				{
					templineNumStart = lineNumStartArray[(int)currGameLevel];
					templineNumMax = lineNumMaxArray[(int)currGameLevel];

				}
			}

			// Same +2 shift for even lane counts as SetOddPos.
			if ((templineNumMax - templineNumStart) % 2 == 0)
			{
				tempPosOffset = new Vector3(2f, 0f, 0f);
			}
			else
			{
				tempPosOffset = Vector3.zero;
			}

			if (lvBubble_Test)
			{
				for (int i = 0; i < bubbleNumLimited.Length; i++)
				{
					if ((int)_UD.I.myExpLv < bubbleNumLimited[i].limitedLv || bubbleNumLimited[i].limitedLv == 0)
					{
						// Lane count minus 3 picks the entry, so three lanes read index 0.
						tempNeedColor = bubbleNumLimited[i].bubbleNum[(templineNumMax - templineNumStart - 3)];
						break;
					}
				}
			}

			tempNeedSelectColor = 0;

			int changeBubbleInterval = 0;
			// Coin chance: with gaps under 50, a row gets coins with chance 1 in 5, otherwise 1 in
			// 2; changeBubbleInterval 0 means coins.
			if (comingObjInterval + moreInterval < 50.0f)
			{
				changeBubbleInterval = UnityEngine.Random.Range(0, 5);
			}
			else
			{
				changeBubbleInterval = UnityEngine.Random.Range(0, 2);
			}

			bool onChangeOneAgroup = false;

			if (_GD.I.equipItem[(int)ITEM_STATE.PAINT_BUBBLE] > 0 && UnityEngine.Random.Range(0, 100) < paintBubbleChance)
			{
				onChangeOneAgroup = true;

				randomBtnNum = comingObjShufflePool[UnityEngine.Random.Range(0, uiBtnNumMax)];
			}

			for (int i = templineNumStart; i < templineNumMax; i++)
			{
				sameNum = -1;

				if (onChangeOneAgroup)
				{

				}
				else if (tempNeedColor > 0)
				{
					// Spreads the required colors. The next unused pool color is placed when the
					// lanes left are no more than the colors still needed, or with chance 1 over
					// the lanes left; otherwise a color is drawn from the first tempNeedColor pool
					// entries. For example, three lanes needing two colors: the first lane takes a
					// new color with chance 1/3, and the second must if two are still needed.
					if (((tempNeedColor >= (templineNumMax - i)) || (UnityEngine.Random.Range(0, templineNumMax - i)) == 0))
					{
						tempNeedColor--;
						randomBtnNum = comingObjShufflePool[tempNeedSelectColor];
						tempNeedSelectColor++;
					}
					else
					{
						randomBtnNum = comingObjShufflePool[UnityEngine.Random.Range(0, tempNeedColor)];
					}
				}
				else
				{
					randomBtnNum = comingObjShufflePool[UnityEngine.Random.Range(0, tempNeedColor)];
				}


				// While TIKI flies with luluFlyDown set, a TIKI slot is moved to the next member
				// slot, wrapping 4 to 0.
				if (skillActive[(int)CHAR_LIST.TIKI] && luluFlyDown && _GD.I.run_startingMember[randomBtnNum] == (int)CHAR_LIST.TIKI)
				{
					randomBtnNum++;
					if (randomBtnNum >= uiBtnNumMax)
					{
						randomBtnNum = 0;
					}
				}

				// A row landing in the last checkPointRange before a checkpoint is moved to
				// checkPointRange past it; for example, 960 in the segment becomes 1060.
				if (tempIntervalSmall > checkPointMeter - checkPointRange)
				{
					tempNewBubblePos.z = lastComingBubblePos + comingObjInterval + moreInterval +
						anyMapsAt1000M[anyMapRealIndex].bubbleInterval + (checkPointMeter - tempIntervalSmall) + checkPointRange;
					lastComingObjPos = tempNewBubblePos.z;
				}
				else if (tempIntervalSmall < checkPointRange)
				{
					// A row landing within checkPointRange after a checkpoint is moved to exactly
					// checkPointRange past it; for example, 1020 becomes 1060.
					tempNewBubblePos.z = lastComingBubblePos + comingObjInterval + moreInterval +
						anyMapsAt1000M[anyMapRealIndex].bubbleInterval - tempIntervalSmall + checkPointRange;
					lastComingObjPos = tempNewBubblePos.z;
				}
				else
				{
					tempNewBubblePos.z = lastComingBubblePos + comingObjInterval + moreInterval + anyMapsAt1000M[anyMapRealIndex].bubbleInterval;

					// Rows with total gaps under 40 never get coins.
					if (comingObjInterval + moreInterval + anyMapsAt1000M[anyMapRealIndex].bubbleInterval < 40.0f)
					{
						changeBubbleInterval = 1;
					}
				}



				tempNewBubblePos.x = playerLineInterval * (i - (maxLineCount / 2));

				newBubblePos = tempNewBubblePos;

				if ((templineNumMax - templineNumStart) % 2 == 0)
				{
					newBubblePos += tempPosOffset;
				}

				// Past fever step 2, or during gogo bomb, the row is coins marked GOGO.
				if ((playerState == PLAYER_STATE.FEVER && (int)comboStep > 2) || playerState == PLAYER_STATE.GOGO_BOBM)
				{
					GameObject bubble = ObjPoolSpawn(coinObjs[0], newBubblePos, Quaternion.identity);
					tempSpawnedComingObj = bubble.transform;
					tBearLine.myColors[i] = CHAR_LIST.GOGO;
				}
				else
				{
					// sameNum is -1 here, so the color is the member in randomBtnNum's slot.
					GameObject bubble = ObjPoolSpawn(crystals[sameNum == -1 ? _GD.I.run_startingMember[randomBtnNum] : sameNum],
									newBubblePos, Quaternion.identity);
					tempSpawnedComingObj = bubble.transform;
					tBearLine.myColors[i] = (CHAR_LIST)(sameNum == -1 ? _GD.I.run_startingMember[randomBtnNum] : sameNum);
				}

				tBearLine.bearNumPosZ = newBubblePos.z;

				tBearLine.bears[i] = tempSpawnedComingObj.gameObject;

				if (changeBubbleInterval == 0)
				{
					CreateCoin(newBubblePos, false);
				}

			}

			lineInfoQueue.Enqueue(tBearLine);

			// The next row is spaced from this one.
			lastComingBubblePos = newBubblePos.z;

			// Only the last coin's z is queued, one entry per row with coins.
			if (changeBubbleInterval == 0)
			{
				coinQueue.Enqueue(mLastCoinPos.z);
			}


			if (!initCreate)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Turns every remaining lane of the coming row into a coin at the same spot and marks it GOGO.
	/// Below FEVER, a target marker shows for 2 s.
	/// </summary>
	private void ReplaceCoinComingBubble()
	{
		for (int i = 0; i < maxLineCount; i++)
		{
			if (comingBearInfo.bears[i] == null)
				continue;

			if ((int)playerState < (int)PLAYER_STATE.FEVER)
			{
				Transform spawnTarget = spawnPools.spawnPoolParticle.Spawn(mumuCoinShotTarget,
												   comingBearInfo.bears[i].transform.position, Quaternion.identity);
				spawnPools.spawnPoolParticle.Despawn(spawnTarget, 2.0f);
			}

			CreateCoin(comingBearInfo.bears[i].transform.position, true);
			ObjPoolDespawn(comingBearInfo.bears[i]);
			comingBearInfo.bears[i] = null;
			comingBearInfo.myColors[i] = CHAR_LIST.GOGO;
		}
	}

	private bool onGogoBomb = false;

	/// <summary>
	/// Plays bomb effects on the coming row up to its first GOGO lane, converts all queued rows,
	/// hides the button and returns to WALK. 0.2 s later it converts the coming row, and 7 s after
	/// that it clears onGogoBomb, which holds back the color-tap guide.
	/// </summary>
	private IEnumerator GogoBombEffect()
	{
		for (int i = 0; i < maxLineCount; i++)
		{
			if (comingBearInfo.bears[i] == null)
				continue;
			if (comingBearInfo.myColors[i] == CHAR_LIST.GOGO)
				break;

			Transform temp = spawnPools.spawnPoolParticle.Spawn(gogoBombEffect, comingBearInfo.bears[i].transform.position, Quaternion.identity);
			spawnPools.spawnPoolParticle.Despawn(temp, 2.0f);
			BgmManager.Instance.GogoBomb();
		}

		ReplaceCoinAllBubble();
		itemUI.gogoBombBtn.SetActive(false);
		playerState = PLAYER_STATE.WALK;

		yield return new WaitForSeconds(0.2f);
		ReplaceCoinComingBubble();

		yield return new WaitForSeconds(7.0f);
		onGogoBomb = false;
	}

	/// <summary>
	/// Dequeues and re-enqueues each row exactly once, so queue order is kept. Within a row the
	/// first GOGO lane stops conversion, so rows already made of coins are left alone.
	/// </summary>
	private void ReplaceCoinAllBubble()
	{
		int queueCount = lineInfoQueue.Count;
		for (int n = 0; n < queueCount; n++)
		{
			BearLineInfo tData = (BearLineInfo)lineInfoQueue.Dequeue();

			for (int i = 0; i < maxLineCount; i++)
			{
				if (tData.bears[i] == null)
					continue;

				Vector3 comingPos = tData.bears[i].transform.position;

				if (playerState == PLAYER_STATE.GOGO_BOBM)
				{
					Transform temp = spawnPools.spawnPoolParticle.Spawn(gogoBombEffect, tData.bears[i].transform.position, Quaternion.identity);
					spawnPools.spawnPoolParticle.Despawn(temp, 2.0f);
					BgmManager.Instance.GogoBomb();
				}

				if (tData.myColors[i] == CHAR_LIST.GOGO)
				{
					break;
				}


				GameObject bubble = ObjPoolSpawn(coinObjs[0], comingPos, Quaternion.identity);
				ObjPoolDespawn(tData.bears[i]);
				tData.bears[i] = bubble;
				tData.myColors[i] = CHAR_LIST.GOGO;
			}

			lineInfoQueue.Enqueue(tData);
		}
	}

	int IsAllRandom(CHAR_LIST[] bgroupColors, int randomNum, int linePos)
	{
		bgroupColors[linePos] = (CHAR_LIST)_GD.I.run_startingMember[randomNum];
		int sameCount = 0;

		for (int loopCount = templineNumStart + 1; loopCount < linePos; loopCount++)
		{
			for (int index = templineNumStart; index < loopCount; index++)
			{
				if (bgroupColors[index] == bgroupColors[loopCount])
				{
					sameCount++;

					if ((templineNumMax < maxLineCount && sameCount > 0)
						|| (templineNumMax == maxLineCount && sameCount > 2))
					{
						return -1;
					}
					break;
				}
			}
		}

		return (int)bgroupColors[UnityEngine.Random.Range(templineNumStart, templineNumMax - 1)];
	}

	void NeedMinColor(CHAR_LIST[] bgroupColors, int minNum)
	{
		for (int i = 0; i < minNum; i++)
		{

		}
	}

	private int ComingObjByLevel()
	{
		int availableNumOfBtn = uiBtnNumMax - uiBtnNumStart;
		return comingObjShufflePool[UnityEngine.Random.Range(uiBtnNumStart, uiBtnNumStart + availableNumOfBtn - 1)];
	}

	/// <summary>
	/// Ten random swaps inside the pool range. A swap may pick the same slot twice and change
	/// nothing.
	/// </summary>
	private void ShuffleComingObj()
	{
		for (int i = 0; i < 10; i++)
		{
			int oneNum = UnityEngine.Random.Range(uiBtnNumStart, uiBtnNumMax);
			int twoNum = UnityEngine.Random.Range(uiBtnNumStart, uiBtnNumMax);

			int swap = comingObjShufflePool[oneNum];
			comingObjShufflePool[oneNum] = comingObjShufflePool[twoNum];
			comingObjShufflePool[twoNum] = swap;
		}
	}

	int tempRandomBearInterval = 0;

	/// <summary>
	/// Picks the z gap to the next row from comboNum. With no combo and none primed it uses the
	/// base gap. Otherwise a roll from 0 to 99 selects among weighted gaps that tend to shrink as
	/// comboNum grows; for example, comboNum 3 with a roll of 80 gives 60. A level-based extra from
	/// comboBubbleMoreDist is then added.
	/// </summary>
	private void ChangeComingBearInterval()
	{
		if ((int)comboNum == 0 && !isReadyCombo)
		{
			comingObjInterval = bearNumInterval;
		}
		else
		{
			tempRandomBearInterval = UnityEngine.Random.Range(0, 100);

			if ((int)comboNum == 0)
			{
				if (tempRandomBearInterval < 80) comingObjInterval = 60f;

				else comingObjInterval = 50f;
			}
			else
				if ((int)comboNum == 1)
			{
				if (tempRandomBearInterval < 60) comingObjInterval = 80.0f;

				else if (tempRandomBearInterval < 80) comingObjInterval = 70.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 60.0f;
			}
			else if ((int)comboNum == 2)
			{
				if (tempRandomBearInterval < 60) comingObjInterval = 80.0f;

				else if (tempRandomBearInterval < 80) comingObjInterval = 70.0f;

				else if (tempRandomBearInterval < 95) comingObjInterval = 60.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 50.0f;
			}
			else if ((int)comboNum == 3)
			{
				if (tempRandomBearInterval < 55) comingObjInterval = 80.0f;

				else if (tempRandomBearInterval < 75) comingObjInterval = 70.0f;

				else if (tempRandomBearInterval < 90) comingObjInterval = 60.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 50.0f;
			}
			else if ((int)comboNum == 4)
			{
				if (tempRandomBearInterval < 50) comingObjInterval = 80.0f;

				else if (tempRandomBearInterval < 70) comingObjInterval = 70.0f;

				else if (tempRandomBearInterval < 85) comingObjInterval = 60.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 50.0f;
			}
			else if ((int)comboNum == 5)
			{
				if (tempRandomBearInterval < 40) comingObjInterval = 80.0f;

				else if (tempRandomBearInterval < 60) comingObjInterval = 70.0f;

				else if (tempRandomBearInterval < 80) comingObjInterval = 60.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 50.0f;
			}
			else if ((int)comboNum == 6)
			{
				if (tempRandomBearInterval < 30) comingObjInterval = 80.0f;

				else if (tempRandomBearInterval < 50) comingObjInterval = 70.0f;

				else if (tempRandomBearInterval < 70) comingObjInterval = 60.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 50.0f;
			}
			else if ((int)comboNum == 7)
			{
				if (tempRandomBearInterval < 20) comingObjInterval = 80.0f;

				else if (tempRandomBearInterval < 40) comingObjInterval = 70.0f;

				else if (tempRandomBearInterval < 60) comingObjInterval = 60.0f;

				else if (tempRandomBearInterval < 80) comingObjInterval = 50.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 40.0f;
			}
			else if ((int)comboNum == 8)
			{
				if (tempRandomBearInterval < 10) comingObjInterval = 80.0f;

				else if (tempRandomBearInterval < 30) comingObjInterval = 70.0f;

				else if (tempRandomBearInterval < 50) comingObjInterval = 60.0f;

				else if (tempRandomBearInterval < 70) comingObjInterval = 50.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 40.0f;
			}
			else if ((int)comboNum == 9)
			{
				if (tempRandomBearInterval < 20) comingObjInterval = 70.0f;

				else if (tempRandomBearInterval < 50) comingObjInterval = 60.0f;

				else if (tempRandomBearInterval < 70) comingObjInterval = 50.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 40.0f;
			}
			else if ((int)comboNum == 10)
			{
				if (tempRandomBearInterval < 10) comingObjInterval = 70.0f;

				else if (tempRandomBearInterval < 30) comingObjInterval = 60.0f;

				else if (tempRandomBearInterval < 60) comingObjInterval = 50.0f;

				else if (tempRandomBearInterval < 90) comingObjInterval = 40.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 30.0f;
			}
			else if ((int)comboNum >= 11 && (int)comboNum < 31)
			{
				if (tempRandomBearInterval < 10) comingObjInterval = 80.0f;

				else if (tempRandomBearInterval < 30) comingObjInterval = 70.0f;

				else if (tempRandomBearInterval < 60) comingObjInterval = 60.0f;

				else if (tempRandomBearInterval < 85) comingObjInterval = 50.0f;

				else if (tempRandomBearInterval < 95) comingObjInterval = 40.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 30.0f;
			}
			else if ((int)comboNum >= 31 && (int)comboNum < 51)
			{
				if (tempRandomBearInterval < 50) comingObjInterval = 50.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 40.0f;
			}
			else if ((int)comboNum >= 51 && (int)comboNum < 71)
			{
				if (tempRandomBearInterval < 10) comingObjInterval = 70.0f;

				else if (tempRandomBearInterval < 30) comingObjInterval = 60.0f;

				else if (tempRandomBearInterval < 60) comingObjInterval = 50.0f;

				else if (tempRandomBearInterval < 85) comingObjInterval = 40.0f;

				else if (tempRandomBearInterval < 95) comingObjInterval = 30.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 20.0f;
			}
			else if ((int)comboNum >= 71 && (int)comboNum < 91)
			{
				comingObjInterval = 40.0f;
			}
			else if ((int)comboNum >= 91 && (int)comboNum < 111)
			{
				if (tempRandomBearInterval < 10) comingObjInterval = 60.0f;

				else if (tempRandomBearInterval < 30) comingObjInterval = 50.0f;

				else if (tempRandomBearInterval < 60) comingObjInterval = 40.0f;

				else if (tempRandomBearInterval < 85) comingObjInterval = 30.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 20.0f;
			}
			else if ((int)comboNum >= 111 && (int)comboNum < 131)
			{
				if (tempRandomBearInterval < 50) comingObjInterval = 50.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 40.0f;
			}
			else if ((int)comboNum >= 131 && (int)comboNum < 151)
			{
				if (tempRandomBearInterval < 10) comingObjInterval = 60.0f;

				else if (tempRandomBearInterval < 30) comingObjInterval = 50.0f;

				else if (tempRandomBearInterval < 60) comingObjInterval = 40.0f;

				else if (tempRandomBearInterval < 85) comingObjInterval = 30.0f;

				else if (tempRandomBearInterval < 95) comingObjInterval = 20.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 10.0f;
			}
			else if ((int)comboNum >= 151 && (int)comboNum < 171)
			{
				if (tempRandomBearInterval < 50) comingObjInterval = 40.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 30.0f;
			}
			else if ((int)comboNum >= 171 && (int)comboNum < 191)
			{
				if (tempRandomBearInterval < 10) comingObjInterval = 60.0f;

				else if (tempRandomBearInterval < 30) comingObjInterval = 50.0f;

				else if (tempRandomBearInterval < 60) comingObjInterval = 40.0f;

				else if (tempRandomBearInterval < 85) comingObjInterval = 30.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 20.0f;
			}
			else if ((int)comboNum >= 191 && (int)comboNum < 201)
			{
				if (tempRandomBearInterval < 50) comingObjInterval = 40.0f;

				else if (tempRandomBearInterval < 75) comingObjInterval = 30.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 20.0f;
			}
			else if ((int)comboNum >= 201 && (int)comboNum < 221)
			{
				if (tempRandomBearInterval < 10) comingObjInterval = 60.0f;

				else if (tempRandomBearInterval < 30) comingObjInterval = 50.0f;

				else if (tempRandomBearInterval < 60) comingObjInterval = 40.0f;

				else if (tempRandomBearInterval < 85) comingObjInterval = 30.0f;

				else if (tempRandomBearInterval < 95) comingObjInterval = 20.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 10.0f;
			}
			else if ((int)comboNum >= 221)
			{
				if (tempRandomBearInterval < 25) comingObjInterval = 40.0f;

				else if (tempRandomBearInterval < 50) comingObjInterval = 30.0f;

				else if (tempRandomBearInterval < 95) comingObjInterval = 20.0f;

				else if (tempRandomBearInterval < 100) comingObjInterval = 10.0f;
			}
			//콤보별 Bubble 거리를 조절하는 Value 세팅
			for (int i = 0; i < comboBubbleMoreDist.Length; i++)
			{
				if ((int)_UD.I.myExpLv < comboBubbleMoreDist[i].limitedLv)
				{
					comingObjInterval += comboBubbleMoreDist[i].moreDistance;
					break;
				}
			}
		}
	}
	#endregion

	#region Input And Move

	private void GetOtherInput()
	{
		// Escape or A toggles pause through ClickBackBtn on the frame of the press.
		if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.A))
		{
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.A))
			{
				BgmManager.Instance.UI_Btn();
				ClickBackBtn();
				return;
			}
		}

		// In the tutorial, a press on a wait-for-tap step resumes play and advances the text. By
		// default Unity also reports the first touch as mouse button 0.
		if (tutoNeedTouch && !isPause)
		{
			if (tutoProcMentIndex >= tutoNeedAction.Length)
			{
				tutoProcMentIndex = tutoNeedAction.Length - 1;
			}

			if (_GD.I.ingameTutoTotal)
			{
				if (tutoNeedAction[tutoProcMentIndex] != 1)
				{
					return;
				}
			}

			if (Input.GetMouseButtonDown(0))
			{
				gameStage = GAME_STAGE.INGAME_GO;
				pauseBtnCollider.SetActive(false);

				GetTutoNextAction();

				tutoNeedTouch = false;
				tutoAnyTouchGo.SetActive(false);
			}
		}
	}

	/// <summary>
	/// One lane move per touch. Began records the start x, and the first Moved frame more than
	/// swipeThreshold pixels from that start moves one lane and locks the swipe until the touch
	/// ends.
	/// </summary>
	private void GetTouchInput()
	{
		if (Input.touchCount <= 0 || crash == CRASH.CRASHING)
		{
			return;
		}

		if (!validInputRect.Contains(Input.GetTouch(0).position))
		{
			return;
		}

		if (Input.GetTouch(0).phase == TouchPhase.Began)
		{
			swipeState = SWIPE_STATE.BEGAN;

			firstPos = Input.GetTouch(0).position.x;
		}
		else if ((Input.GetTouch(0).phase == TouchPhase.Ended) && swipeState == SWIPE_STATE.MOVE)
		{
			swipeState = SWIPE_STATE.ENDED;
		}
		else if ((Input.GetTouch(0).phase == TouchPhase.Moved) && (swipeState == SWIPE_STATE.BEGAN))
		{
			Touch firstTouch = Input.GetTouch(0);

			//딜타 픽셀에 대한 기준을 처음 터치했던 pos로 변경.
			deltaPos = firstTouch.position.x - firstPos;
			if (Mathf.Abs(deltaPos) > swipeThreshold)
			{
				swipeState = SWIPE_STATE.MOVE;
				if (deltaPos > 0f)
				{
					LineMoveRight();
				}
				else
				{
					LineMoveLeft();
				}

				BgmManager.Instance.CharMotion();
			}
		}
	}

	private DOUBLETAB doubleTab;

	/// <summary>
	/// Mouse version of the swipe for the editor, with DOUBLETAB as the lock.
	/// </summary>
	private void GetMouseInput_noRay()
	{
		if (!validInputRect.Contains(Input.mousePosition) || crash == CRASH.CRASHING)
		{
			return;
		}

		if (Input.GetMouseButtonDown(0))
		{
			firstPos = Input.mousePosition.x;

			doubleTab = DOUBLETAB.CLICK;
		}
		else if (Input.GetMouseButtonUp(0) && doubleTab == DOUBLETAB.DOUBLE_READY)
		{
			doubleTab = DOUBLETAB.NONE;
		}
		else if (Input.GetMouseButton(0) && doubleTab == DOUBLETAB.CLICK)
		{
			//딜타 픽셀에 대한 기준을 처음 터치했던 pos로 변경.
			deltaPos = Input.mousePosition.x - firstPos;

			if (Mathf.Abs(deltaPos) > swipeThreshold)
			{
				doubleTab = DOUBLETAB.DOUBLE_READY;
				if (deltaPos > 0f)
				{
					LineMoveRight();
				}
				else
				{
					LineMoveLeft();
				}

				BgmManager.Instance.CharMotion();
			}
		}
	}

	/// <summary>
	/// Blocked during the tutorial. Refused when leftPos + characterCount already reaches
	/// lineNumMax, that is, when the group touches the right edge.
	/// </summary>
	public void LineMoveRight()
	{
		if (_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0)
		{
			return;
		}

		if (leftPos + (int)characterCount >= (int)lineNumMax)
		{
			return;
		}

		// Scans right to left so each character moves into a slot that is already vacated; shields
		// and dust follow.
		for (int i = (int)lineNumMax - 2; i >= 0; i--)
		{
			if (lineObjs[i] != null)
			{
				lineObjs[i + 1] = lineObjs[i];
				lineObjs[i] = null;

				if (shieldState == USEITEM_STATE.USING)
				{
					shieldTrans[i + 1] = shieldTrans[i];
					shieldTrans[i] = null;
				}
				if ((int)playerState < (int)PLAYER_STATE.FEVER)
				{
					walkDusts[i].gameObject.SetActive(false);
					walkDusts[i + 1].gameObject.SetActive(true);
				}
				else if (useFeverDust_Test)
				{
					runDusts[i].gameObject.SetActive(false);
					runDusts[i + 1].gameObject.SetActive(true);
				}
			}
		}
		leftPos++;

		if (!skillActive[(int)CHAR_LIST.TIKI])
		{
			PlayAni("rm");
		}
		targetPos = playerController.position.x + 1f * playerLineInterval;
		eLineMove = LINE_MOVE.RIGHT;
	}

	/// <summary>
	/// During the tutorial, allowed only when a left swipe is awaited. Refused when the group
	/// already starts at lineNumStart.
	/// </summary>
	public void LineMoveLeft()
	{
		if (_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0 && !tutoNeedSlide)
		{
			return;
		}
		if (leftPos <= (int)lineNumStart)
		{
			return;
		}

		// Scans left to right so each character moves into a slot that is already vacated.
		for (int i = (int)lineNumStart; i < (int)lineNumMax - 1; i++)
		{
			if (lineObjs[i + 1] != null)
			{
				lineObjs[i] = lineObjs[i + 1];
				lineObjs[i + 1] = null;

				if (shieldState == USEITEM_STATE.USING)
				{
					shieldTrans[i] = shieldTrans[i + 1];
					shieldTrans[i + 1] = null;
				}

				if ((int)playerState < (int)PLAYER_STATE.FEVER)
				{
					walkDusts[i].gameObject.SetActive(true);
					walkDusts[i + 1].gameObject.SetActive(false);
				}
				else if (useFeverDust_Test)
				{
					runDusts[i].gameObject.SetActive(true);
					runDusts[i + 1].gameObject.SetActive(false);
				}
			}
		}

		leftPos--;
		// Completing an awaited slide resumes play and advances the tutorial.
		if (tutoNeedSlide)
		{
			gameStage = GAME_STAGE.INGAME_GO;
			pauseBtnCollider.SetActive(false);

			GetTutoNextAction();

			tutoNeedSlide = false;
			tutoSlideGo.SetActive(false);
		}

		if (!skillActive[(int)CHAR_LIST.TIKI])
		{
			PlayAni("lm");
		}
		targetPos = playerController.position.x + -1f * playerLineInterval;
		eLineMove = LINE_MOVE.LEFT;
	}

	/// <summary>
	/// timeScale 0.1 for 0.15 scaled seconds, about 1.5 real seconds, because WaitForSeconds uses
	/// scaled time. SlowTimeShortly works the same way for about 1.2 real seconds.
	/// </summary>
	private IEnumerator SlowTime()
	{
		Time.timeScale = 0.1f;
		yield return new WaitForSeconds(0.15f);
		Time.timeScale = 1.0f;
	}

	private IEnumerator SlowTimeShortly()
	{
		Time.timeScale = 0.1f;
		yield return new WaitForSeconds(0.12f);
		Time.timeScale = 1.0f;
	}
	#endregion

	#region TouchGuide

	/// <summary>
	/// leftPos is the leftmost filled slot, and moves treat the group as filled from there.
	/// targetPos is the x a slide eases toward.
	/// </summary>
	int leftPos;
	float targetPos;
	/// <summary>
	/// Pixels of horizontal travel before a press counts as a swipe.
	/// </summary>
	float swipeThreshold = 10.0f;

	float bearRotAngleY = 0f;

	private LINE_MOVE eLineMove = LINE_MOVE.NONE;
	private BEAR_ROT bearRot = BEAR_ROT.NONE;
	float sideDeltaSpeed = 10f;
	private float firstPos, deltaPos;

	/// <summary>
	/// True while the player's level is below skillTouchGuideFreeLv.
	/// </summary>
	private bool CheckLimitLvSkillTouchGuide()
	{
		if ((int)_UD.I.myExpLv < _GD.I.skillTouchGuideFreeLv)
		{
			return true;
		}

		return false;
	}

	public Transform[] skillIcons;
	/// <summary>
	/// Indexed by character: skillActiveReady means the button is lit and the skill can fire;
	/// skillActive means it is running. Both are sized in ResetItemValue.
	/// </summary>
	bool[] skillActiveReady;
	public bool[] skillActive;

	/// <summary>
	/// Always hides the skill hint first. It shows the hint for btnNum only when guideOn is set and
	/// the button has stacks, play is running, playerState is WALK or earlier, TIKI is not flying,
	/// the tutorial is done, the color hint is hidden, and the player is below the free level.
	/// </summary>
	private void GetSkillTouchGuideInfo(int btnNum, bool guideOn)
	{
		skillTouchGuideParent.SetActive(false);

		if (btnNum < ingameUiManager.btnStackNum.Length)
		{
			if (ingameUiManager.btnStackNum[btnNum] <= 0)
				return;
		}



		if (!guideOn)
		{
			return;
		}

		if (gameStage != GAME_STAGE.INGAME_GO)
		{
			return;
		}

		if ((int)playerState > (int)PLAYER_STATE.WALK)
		{
			return;
		}

		if (2 < skillActive.Length)
		{
			if (skillActive[(int)CHAR_LIST.TIKI])
			{
				return;
			}
		}

		if (_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0)
			return;

		if (touchGuideParent.activeSelf)
			return;

		if (!CheckLimitLvSkillTouchGuide())
			return;

		for (int i = 0; i < skillTouchGuideGo.Length; i++)
		{
			if (i == btnNum)
			{
				skillTouchGuideGo[i].SetActive(true);
			}
			else
			{
				skillTouchGuideGo[i].SetActive(false);
			}
		}
		skillTouchGuideParent.SetActive(true);
	}

	private bool isBlinkTap = false;

	private bool isBlinkFever = false;

	/// <summary>
	/// For players below freeLimitLv with a combo primed or running, it marks each button whose
	/// color is missing from the coming row. If the current color is missing, the skill hint shows
	/// instead; otherwise any missing color starts the blinking color hint and warning. Other
	/// players get the hints hidden.
	/// </summary>
	private void GetTouchGuideInfo()
	{
		if (isBlink)
		{
			isBlink = false;
			touchGuideParent.SetActive(false);
			watchoutFSM.Fsm.Event("WARNINGHIDE");
		}

		if ((int)playerState > (int)PLAYER_STATE.WALK)
		{
			return;
		}

		if (gameStage != GAME_STAGE.INGAME_GO)
		{
			return;
		}

		if (2 < skillActive.Length)
		{
			if (skillActive[(int)CHAR_LIST.TIKI])
			{
				return;
			}
		}

		if (_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0)
			return;

		isBlinkTap = false;

		// Gogo bomb holds the hint back for its 7 s.
		if ((int)_UD.I.myExpLv < _GD.I.freeLimitLv && !onGogoBomb)
		{
			if (isReadyCombo || (int)comboStep > 0)
			{
				for (int i = 0; i < needTouchNums.Length; i++)
				{
					needTouchNums[i] = 1;
				}

				for (int i = 0; i < (int)lineNumMax + (int)lineNumStart; i++)
				{
					if (comingBearInfo.bears[i] == null) continue;
					if (i < comingBearInfo.myColors.Length)
					if ((int)comingBearInfo.myColors[i] < _GD.I.charBtnPosNum.Length)
					if (_GD.I.charBtnPosNum[(int)comingBearInfo.myColors[i]] < needTouchNums.Length)
					{
						needTouchNums[_GD.I.charBtnPosNum[(int)comingBearInfo.myColors[i]]] = 0;
					}
				}

				for (int i = 0; i < needTouchNums.Length; i++)
				{
					if (needTouchNums[i] == 1)
					{
						touchGuide[i].SetActive(true);
						if (!isBlinkTap)
						{
							isBlinkTap = true;
						}
					}
					else
					{
						touchGuide[i].SetActive(false);
					}
				}

				// The bounds checks keep the color and button indexes inside their arrays.
				if ((int)currSelectChar < _GD.I.charBtnPosNum.Length)
				if (_GD.I.charBtnPosNum[(int)currSelectChar] < needTouchNums.Length)
				if (needTouchNums[_GD.I.charBtnPosNum[(int)currSelectChar]] == 1)
				{
					if (isBlinkTap)
					{
						isBlinkTap = false;
					}

					int btnNum = _GD.I.charBtnPosNum[(int)currSelectChar];

					GetSkillTouchGuideInfo(btnNum, true);
				}

				if (isBlinkTap)
				{
					if (!isBlink)
					{

						isBlink = true;
						touchGuideParent.SetActive(true);
						watchoutFSM.Fsm.Event("WARNING");

						skillTouchGuideParent.SetActive(false);
					}
				}
			}
		}
		else
		{
			if (isBlink)
			{
				isBlink = false;
				touchGuideParent.SetActive(false);
				watchoutFSM.Fsm.Event("WARNINGHIDE");
			}
		}
	}

	public PlayMakerFSM faultFSM;
	public PlayMakerFSM watchoutFSM;
	#endregion

	#region Informaoffs

	/// <summary>
	/// Runs once per tick and moves the coming row through the crash states by comparing the
	/// player's z with the coin line and the row. It also builds a map block when the player gets
	/// near the end and removes old blocks.
	/// </summary>
	private void CrashEvent()
	{
		// AFTER: takes the next coin z and row, becomes READY, starts a pending fever or raises a
		// shield, then refreshes the skill state and hints.
		if (crash == CRASH.AFTER)
		{
			if (!hasComingCoinPos)
				GetComingCoinPos();
			GetComingLineInfo();

			crash = CRASH.READY;

			if (feverReady && (int)playerState < (int)PLAYER_STATE.LULU_FLY)
			{
				feverReady = false;
				ClickBtnGogoFever();
			}

			else if ((int)shield > 0)
			{
				ClickBtnShield();
			}

			if (gameStage == GAME_STAGE.INGAME_GO)
			{
				CheckSkillReady((int)currSelectChar);
				if (touchGuide_Test)
				{
					GetTouchGuideInfo();
				}
			}
		}

		else if (crash == CRASH.READY && (playerController.position.z + 1.0f) > comingCoinPos && hasComingCoinPos)

		{
			// Coin line passed, within 1: counts a combo without the crash sound and starts a
			// pending fever. Skipped while TIKI flies.
			crash = CRASH.COIN_CRASH;
			hasComingCoinPos = false;


			if (skillActive[(int)CHAR_LIST.TIKI])
			{
				return;
			}

			CheckCombo(false);

			if (feverReady && (int)playerState < (int)PLAYER_STATE.LULU_FLY)
			{
				feverReady = false;
				ClickBtnGogoFever();
			}
		}

		else if ((crash == CRASH.COIN_CRASH || crash == CRASH.READY)
			&& (playerController.position.z + 2.0f) > comingBearInfo.bearNumPosZ)
		{
			// Within 2 of the row. From BEFORE through CRASHING, ClickButton refuses input.
			crash = CRASH.BEFORE;
		}

		else if (crash == CRASH.BEFORE && (playerController.position.z + 1f) > comingBearInfo.bearNumPosZ)
		{
			// Within 1: resolves the hit unless flying, rerolls the gap, builds one replacement
			// row, then waits.
			crash = CRASH.CRASHING;

			Debug.Log("+++++++++++++++++++++++++++ crashing");
			if (!skillActive[(int)CHAR_LIST.TIKI])
			{
				// Fever and gogo bomb skip combo counting here; CheckLineColorInFever counts the
				// fever combo itself.
				if (playerState != PLAYER_STATE.FEVER && playerState != PLAYER_STATE.GOGO_BOBM)
				{
					CheckLineColor();

					CheckCombo(true);
					playerMove.SetMoveValue();
				}
				else
				{
					CheckLineColor();

					CheckSkillReady((int)currSelectChar);
				}
			}

			if ((int)playerState < (int)PLAYER_STATE.LULU_FLY)
			{
				ChangeComingBearInterval();
			}

			if (_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0)
			{
				CreateComingBubbleTuto(1);
			}
			else
			{
				CreateComingBubble(false);
			}

			crash = CRASH.AFTER_WAIT;
			Debug.Log("+++++++++++++++++++++++++++ wait");
		}
		else if (crash == CRASH.AFTER_WAIT && (playerController.position.z - 2.0f) > comingBearInfo.bearNumPosZ)
		{

			// 2 past the row: leftover non-coin bubbles return to the pool after 1 s.
			for (int i = (int)lineNumStart; i < (int)lineNumMax; i++)
			{
				if (comingBearInfo.bears[i] != null && comingBearInfo.myColors[i] != CHAR_LIST.GOGO)
				{
					ObjPoolDespawn(comingBearInfo.bears[i], 1.0f);
				}
			}

			crash = CRASH.AFTER;
		}

		if (playerController.position.z > (lastMapPosVector.z - planeIntervals[2]))
		{
			CreateComingMap(false);
		}

		CheckInVisibleObject();
	}

	public Vector3 mLastCoinPos;

	private float comingObjInterval;

	/// <summary>
	/// Lane range of the row being built, which can differ from the live range near a checkpoint.
	/// </summary>
	public int templineNumStart;
	public int templineNumMax;

	/// <summary>
	/// Takes one coin z from coinQueue; with none queued the coin check stays off for this row.
	/// </summary>
	private void GetComingCoinPos()
	{
		if (coinQueue.Count > 0)
		{
			hasComingCoinPos = true;
			comingCoinPos = (float)coinQueue.Dequeue();
		}
		else
		{
			hasComingCoinPos = false;
		}
	}

	float tempIntervalSmall;
	int randomBtnNum = 0;
	int tempNeedColor = 0;
	int tempNeedSelectColor = 0;


	private Transform tempSpawnedComingObj;
	public float lastComingObjPos;
	private float lastComingBubblePos;

	private SWIPE_STATE swipeState;

	private bool isBlink;

	private bool hasComingCoinPos;

	private void GetComingLineInfo()
	{
		comingBearInfo = ((BearLineInfo)lineInfoQueue.Dequeue());
	}

	/// <summary>
	/// Set by the first full-row hit, by TOGETHER, or when a combo starts. A combo counts only from
	/// the next full-row hit on.
	/// </summary>
	bool isReadyCombo = false;
	int prevCount = 0;
	int currBearCount = 0;

	/// <summary>
	/// Lane-count change the next checkpoint applies: positive widens, negative narrows, 0 leaves
	/// the range.
	/// </summary>
	private int keepMap;

	/// <summary>
	/// True during a speed skill so newly spawned characters also get the skill particle.
	/// </summary>
	bool IsCreateDust = false;

	/// <summary>
	/// Seconds of timer freeze left; ShowTime stops counting while this is above 0.
	/// </summary>
	float popoTimeStop = 0f;

	private bool mumuChangeCoin = false;
	public float comingCoinPos;

	/// <summary>
	/// Resolves the coming row against the lanes. Gogo states pass through everything and fever
	/// counts a combo. Otherwise a bubble of the current color in a filled lane costs that
	/// character, unless shielded, immune or SHUSHU at speed, and other colors pass. Matching
	/// bubbles in empty lanes beside the group then join it.
	/// </summary>
	public void CheckLineColor()
	{
		if (playerState == PLAYER_STATE.PASS_GOGO || playerState == PLAYER_STATE.WILD_GOGO)
		{
			//grouping(같은 색상)이 player와 crash했을 때
			//player에게 같은 색상 index(ex 1 2 3) ex 같은 색상이 4개일때
			CheckLineColorInGogo();
		}
		else
		{
			if (playerState == PLAYER_STATE.FEVER)
			{
				//grouping(같은 색상)이 player와 crash했을 때
				//player에게 같은 색상 index(ex 1 2 3) ex 같은 색상이 4개일때
				CheckLineColorInFever();
				return;
			}

			if (_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0)
			{
				if (tutoProcMentIndex < tutoNeedAction.Length)
				{
					if (tutoNeedAction[tutoProcMentIndex] == 4)
					{
						if (tutoNeedCrash)
						{
							tutoNeedCrash = false;
						}
					}
				}
			}

			bool onAddShield = false;

			//grouping(같은 색상)이 player와 crash했을 때
			//player에게 다른 색상 index(ex 1) vs 같은 색상 index(ex 1 2 3) ex 같은 색상이 4개일때
			prevCount = 0;
			// Baseline count before any loss, compared afterwards in CheckAfterCrash.
			int remainCount = prevCount = CheckBearCount();
			for (int i = leftPos; i < (int)lineNumMax; i++)
			{
				if (lineObjs[i] == null)
				{
					continue;
				}

				//동일 한 색상
				if (comingBearInfo.myColors[i] == currSelectChar && shieldState != USEITEM_STATE.USING)
				{
					// A same-color hit with no shield. Crash immunity, or SHUSHU at speed, lets
					// the bubble pass with no loss.
					if ((currSelectChar == CHAR_LIST.SHUSHU && playerMove.isToto) || isImmuneCrash)
					{
						StartCoroutine(CreatePassBubbleEffect(i, comingBearInfo.bears[i].transform, (int)comingBearInfo.myColors[i]));
						comingBearInfo.bears[i] = null;
					}
					else
					{
						// The pool name is kept before the bubble is released, because
						// DespawnPlayerInfo spawns a bubble of that pool at the lost character.
						string originObjName = comingBearInfo.bears[i].name;

						StartCoroutine(CreateCrashBubbleEffect(i, comingBearInfo.bears[i].transform, (int)comingBearInfo.myColors[i]));
						comingBearInfo.bears[i] = null;


						DespawnPlayerInfo(i, true, originObjName);

						// Losing the left edge moves leftPos in and lowers remainCount, so the
						// right-side scan starts just past what is left.
						if (i == leftPos)
						{
							prevLeftPos = i;
							remainCount--;
							leftPos++;
						}
						else
						{
							prevRightPos = i;
						}
					}
				}
				else
				{
					// A coin lane ends the whole check, including growth and CheckAfterCrash.
					if (comingBearInfo.myColors[i] == CHAR_LIST.GOGO)
					{
						return;
					}

					if (currSelectChar == CHAR_LIST.SHUSHU && playerMove.isToto)
					{
						//Shushu Ultimate Skill, While Speed up, holding Crash-Obj.
					}
					else if (shieldState == USEITEM_STATE.USING && comingBearInfo.myColors[i] == currSelectChar)
					{
						// A same-color bubble under a shield passes, and one charge is spent
						// below.
						onAddShield = true;
					}

					//다른 색상
					StartCoroutine(CreatePassBubbleEffect(i, comingBearInfo.bears[i].transform, (int)comingBearInfo.myColors[i]));
					comingBearInfo.bears[i] = null;
				}
			}

			currBearCount = CheckBearCount();

			// Check Game Over
			if (currBearCount <= 0)
			{
				// Game over was already handled inside CheckBearCount.
				return;
			}

			if (shieldState == USEITEM_STATE.USING && onAddShield)
			{
				DespawnShieldAll();
				shieldState = USEITEM_STATE.AFTER_USE;

				BgmManager.Instance.UseShield();

				shield--;
				itemUI.shieldBtnLabel.text = shield + "";

				if ((int)shield <= 0)
				{
					itemUI.shieldBtn.SetActive(false);
					itemUI.itemBtnGrid.sorted = true;
					itemUI.itemBtnGrid.Reposition();
				}

				StartCoroutine(itemUI.ShowIcon(spawnPools, ITEM_STATE.SHIELD));
			}

			GetLeftPos();

			// Grows left only if the left edge survived: each same-color bubble in the empty slots
			// just left of the group joins it, stopping at the first other color.
			if (prevLeftPos == -1) // 이전 left Pos가 있는지 없는지
			{
				for (int i = leftPos - 1;
					i > (int)lineNumStart - 1; i--)
				{
					if (comingBearInfo.myColors[i] == currSelectChar)
					{
						DespawnComingLineInfo(i, 0);
						SpawnFriend(i);
						if (shieldState == USEITEM_STATE.USING)
						{
							StartCoroutine(SpawnShield(i, false));
						}
					}
					else
					{
						break;
					}
				}
			}

			// Grows right from the slot after the group: a matching lane joins when the lane
			// before it holds a character and it lies right of the last lost slot. The first
			// non-matching lane stops the scan.
			for (int i = leftPos + remainCount;
				i < (int)lineNumMax; i++)
			{
				if (lineObjs[i - 1] == null)
				{
					continue;
				}

				if (comingBearInfo.myColors[i] == currSelectChar && prevRightPos < i)
				{
					DespawnComingLineInfo(i, 0);
					SpawnFriend(i);
					if (shieldState == USEITEM_STATE.USING)
					{
						StartCoroutine(SpawnShield(i, false));
					}
				}
				else
				{
					break;
				}
			}

			CheckAfterCrash();
		}
	}

	PlayMakerFSM currFeverbarFSM;

	public int feverUsedNum;

	/// <summary>
	/// Closes gaps first, then compares the count with prevCount. A gain, or an unchanged row that
	/// is not full, plays the add sound. A loss below full resets the combo, double and triple
	/// marks, priming and skill particles, and either empties fever progress back to phase 0
	/// (feverToZero) or takes one step per lost character.
	/// </summary>
	private void CheckAfterCrash()
	{
		prevLeftPos = -1;
		prevRightPos = -1;

		currBearCount = CheckBearCount();
		GetLeftPos();

		PlayerLineMoveWithoutAni();

		if (currBearCount > prevCount)
		{
			BgmManager.Instance.AddChar((int)currSelectChar);
		}
		else if (currBearCount == prevCount
			&& currBearCount < ((int)lineNumMax - (int)lineNumStart))
		{
			BgmManager.Instance.AddChar((int)currSelectChar);
		}
		else if (currBearCount < ((int)lineNumMax - (int)lineNumStart))
		{
			if (skill_doubleCombo)
			{
				skill_tripleCombo = false;
				skill_doubleCombo = false;
			}

			BgmManager.Instance.LostChar();

			if (touchGuide_Test && (int)_UD.I.myExpLv < _GD.I.freeLimitLv)
			{
				if (isReadyCombo || (int)comboStep > 0)
				{
					StartCoroutine(FaultEffect());
				}
			}

			isReadyCombo = false;
			SkillCooltimeOff();
			if ((int)comboNum > (int)comboTotalNum)
			{
				comboTotalNum = comboNum;
			}
			comboSpeed = 0;
			comboNum = 0;
			maxComboLabel.text = comboNum.ToString();
			maxComboFSM.Fsm.Event("BOUNCE");

			if (feverToZero)
			{
				comboStep = 0;
				currFeverbarFSM.gameObject.SetActive(false);
				feverPhase = 0;
				currFeverbarFSM = feverbarFSM[(int)feverPhase];
				currFeverbarFSM.gameObject.SetActive(true);
			}
			else
			{
				//Set minus
				comboStep -= (prevCount - currBearCount);
				// For example, comboStep 5 with two characters lost becomes 3, never below 0.
				if ((int)comboStep <= 0)
				{
					comboStep = 0;
				}
			}
		}

		if (mumuChangeCoin)
		{
			mumuChangeCoin = false;
		}
	}

	IEnumerator FaultEffect()
	{
		yield return new WaitForSeconds(0.5f);

		faultFSM.Fsm.Event("FAULT");

		yield return new WaitForSeconds(1.3f);

		faultFSM.Fsm.Event("FAULTHIDE");
	}

	/// <summary>
	/// Per-lane score for a combo hit, taken from comboScoreMini by tens of comboNum and clamped to
	/// the last entry; for example, comboNum 27 reads index 2.
	/// </summary>
	private int MoreComboScoreMini()
	{
		int num = (int)comboNum / 10 >= _GD.I.comboScoreMini.Length ? _GD.I.comboScoreMini.Length - 1 : (int)comboNum / 10;

		return (int)_GD.I.comboScoreMini[num];
	}

	private void MoreComboScore()
	{
		if ((int)comboNum < 10)
		{
			playerMove.score += 1000;
		}
		else if ((int)comboNum < 20)
		{
			playerMove.score += 2000;
		}
		else if ((int)comboNum < 30)
		{
			playerMove.score += 5000;
		}
		else if ((int)comboNum < 40)
		{
			playerMove.score += 10000;
		}
		else if ((int)comboNum < 50)
		{
			playerMove.score += 20000;
		}
		else if ((int)comboNum < 60)
		{
			playerMove.score += 30000;
		}
		else if ((int)comboNum < 70)
		{
			playerMove.score += 40000;
		}
		else if ((int)comboNum < 80)
		{
			playerMove.score += 50000;
		}
		else if ((int)comboNum < 90)
		{
			playerMove.score += 70000;
		}
		else
		{
			playerMove.score += 100000;
		}
	}

	/// <summary>
	/// Shows the HUDs of the given lanes for 0.5 s.
	/// </summary>
	private IEnumerator deactive_HUDafterDelay(int start, int end)
	{
		for (int i = start; i < end; i++)
		{
			scoreHud[i].gameObject.SetActive(true);
		}
		yield return new WaitForSeconds(0.5f);
		for (int i = start; i < end; i++)
		{
			scoreHud[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Each fever row adds 1 to the combo, scores every active lane, and drains one step from the
	/// bar, 1/(feverMax + itemMoreFever) of it; for example, 8 + 2 drains 0.1. At 0 steps fever
	/// ends through CheckFeverTime after 0.1 s.
	/// </summary>
	private void CheckLineColorInFever()
	{
		comboNum++;
		maxComboLabel.text = comboNum + "";
		maxComboFSM.Fsm.Event("BOUNCE");

		int hudScore = MoreComboScoreMini();

		for (int i = (int)lineNumStart; i < (int)lineNumMax; i++)
		{
			playerMove.score += hudScore;

			scoreHud[i].Add(hudScore, scoreHudColor, 0f);
		}



		StartCoroutine(deactive_HUDafterDelay((int)lineNumStart, (int)lineNumMax));

		if (doubleComboGo.activeSelf)
		{
			doubleComboGo.SetActive(false);
		}

		//effect
		comboPopupLabel.text = comboNum + "";
		comboPopupFSM.Fsm.Event("COMBO");

		comboStep--;

		currFeverbarFSM.Fsm.Variables.GetFsmFloat("addValue").Value = -1.0f / (feverOption[(int)feverPhase].feverMax + (int)itemMoreFever);
		currFeverbarFSM.Fsm.Event("ADD FEVER");

		if ((int)comboStep == 0)
		{
			playerState = PLAYER_STATE.WALK;
			StartCoroutine(CheckFeverTime(0.1f));
		}
	}

	/// <summary>
	/// Every filled lane lets its bubble pass. In wild gogo each row lowers wildGogoMax, and the
	/// phase ends at 0.
	/// </summary>
	private void CheckLineColorInGogo()
	{
		for (int i = leftPos; i < (int)lineNumMax; i++)
		{
			if (lineObjs[i] == null)
			{
				continue;
			}

			if (comingBearInfo.myColors[i] == CHAR_LIST.GOGO)
			{
				continue;
			}

			StartCoroutine(CreatePassBubbleEffect(i,
						   comingBearInfo.bears[i].transform,
						   (int)comingBearInfo.myColors[i]));

			comingBearInfo.bears[i] = null;
		}

		if (playerState == PLAYER_STATE.WILD_GOGO)
		{
			wildGogoMax--;

			if (wildGogoMax <= 0)
			{
				StartCoroutine(WildGogoEnd());
			}
		}
	}

	/// <summary>
	/// Only a full row counts, and the first full row only primes isReadyCombo. After that, each
	/// hit adds tempDuduComboNum (1, or 2 or 3 from a double or triple skill) to comboStep and
	/// comboNum and fills the bar by that share of needComboMax. Reaching the target shows the
	/// fever mark, sets comboStep to the fever length and sets feverReady.
	/// </summary>
	private void CheckCombo(bool crashBubble)
	{
		if ((int)characterCount == (int)lineNumMax - (int)lineNumStart)
		{
			if ((int)playerState < (int)PLAYER_STATE.LULU_FLY)
			{
				if (!isReadyCombo)
				{
					isReadyCombo = true;
					return;
				}
				else
				{
					if (skill_doubleCombo)
					{
						if (skill_tripleCombo)
						{
							skill_tripleCombo = false;
							tempDuduComboNum = 3;
							doubleComboSprite.spriteName = "TripleCombo_Mark";
						}
						else
						{
							tempDuduComboNum = 2;
							doubleComboSprite.spriteName = "DoubleCombo_Mark";
						}
						skill_doubleCombo = false;
						doubleComboSprite.MakePixelPerfect();
						doubleComboGo.SetActive(true);
					}
					else
					{
						tempDuduComboNum = 1;
						doubleComboGo.SetActive(false);
					}
					comboStep += tempDuduComboNum;
					comboSpeed++;

					// In the early tutorial the target is 2 and each combo fills half the bar.
					bool isTutoPerfectByText = _GD.I.ingameTutoTotalComplete == 0 && tutoProcPhase < 10;
					bool isTutoPerfectByComboMax = (isTutoPerfectByText) ? (int)comboStep == 2 : (int)comboStep >= feverOption[(int)feverPhase].needComboMax;

					if (isTutoPerfectByComboMax)
					{
						Active_Marks(animation_Fever, FEVER_DELAY);
						// On overshoot only the part needed to fill the bar is added: target 10,
						// step 8 plus 3 gives 11, so 2 is added and 2/10 fills it.
						if ((int)tempDuduComboNum > 1 && (int)comboStep > feverOption[(int)feverPhase].needComboMax)
						{
							tempDuduComboNum = tempDuduComboNum - ((int)comboStep - feverOption[(int)feverPhase].needComboMax);
						}

						if (_GD.I.ingameTutoTotalComplete == 0 && tutoProcPhase < 10)
						{
							currFeverbarFSM.Fsm.Variables.GetFsmFloat("addValue").Value = (float)tempDuduComboNum / 2.0f;
						}
						else
						{
							currFeverbarFSM.Fsm.Variables.GetFsmFloat("addValue").Value = (float)tempDuduComboNum / (float)feverOption[(int)feverPhase].needComboMax;
						}
						currFeverbarFSM.Fsm.Event("ADD FEVER");
						// From here comboStep counts fever rows.
						comboStep = feverOption[(int)feverPhase].feverMax + (int)itemMoreFever;
						feverReady = true;
					}
					else
					{
						if (_GD.I.ingameTutoTotalComplete == 0 && tutoProcPhase < 10)
						{
							currFeverbarFSM.Fsm.Variables.GetFsmFloat("addValue").Value = (float)tempDuduComboNum / 2.0f;
						}
						else
						{
							currFeverbarFSM.Fsm.Variables.GetFsmFloat("addValue").Value = (float)tempDuduComboNum / (float)feverOption[(int)feverPhase].needComboMax;
						}
						currFeverbarFSM.Fsm.Event("ADD FEVER");
					}

				}
			}
			else
			{
				// From LULU_FLY onward in enum order, a full row adds 1 to comboNum without
				// touching fever.
				tempDuduComboNum = 1;
			}
			comboNum += tempDuduComboNum;
			maxComboLabel.text = comboNum + "";
			maxComboFSM.Fsm.Event("BOUNCE");

			// hud score
			int hudScore = MoreComboScoreMini();
			// Every active lane scores, so wider rows score more.
			for (int i = (int)lineNumStart; i < (int)lineNumMax; i++)
			{
				playerMove.score += hudScore;

				scoreHud[i].Add("+" + hudScore, scoreHudColor, 0f);
			}
			StartCoroutine(deactive_HUDafterDelay((int)lineNumStart, (int)lineNumMax));

			if (crashBubble)
			{
				if (feverReady)
				{
					BgmManager.Instance.FeverReady((int)currSelectChar);
				}
				else
				{
					BgmManager.Instance.Combo((int)currSelectChar);
				}
			}

			//effect
			comboPopupLabel.text = comboNum + "";
			comboPopupFSM.Fsm.Event("COMBO");
		}
		else if (skill_doubleCombo)
		{
			skill_tripleCombo = false;
			skill_doubleCombo = false;
		}

		CheckSkillReady((int)currSelectChar);
	}

	ObscuredInt tempDuduComboNum = 1;

	private IEnumerator TurnoffRunDust(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);

		for (int i = (int)lineNumStart; i < (int)lineNumMax; i++)
		{
			runDusts[i].gameObject.SetActive(false);
			walkDusts[i].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Fever dust only under lanes that hold a character.
	/// </summary>
	private void FeverDust(bool onDust)
	{
		for (int i = 0; i < feverDust.Length; i++)
		{
			feverDust[i].SetActive(lineObjs[i] == null ? false : onDust);
		}
	}

	/// <summary>
	/// false clears both trails on every lane. true lights run dust in fever or wild gogo, or walk
	/// dust otherwise, on filled lanes only, and does not switch the other kind off.
	/// </summary>
	private void TailOrNotTail(bool onDust)
	{
		for (int i = 0; i < walkDusts.Length; i++)
		{
			if (lineObjs[i] == null || !onDust)
			{
				runDusts[i].gameObject.SetActive(false);
				walkDusts[i].gameObject.SetActive(false);
			}
			else if (playerState == PLAYER_STATE.FEVER || playerState == PLAYER_STATE.WILD_GOGO)
			{
				runDusts[i].gameObject.SetActive(onDust);
			}
			else
			{
				walkDusts[i].gameObject.SetActive(onDust);
			}
		}
	}

	/// <summary>
	/// Walk dust only, and never in fever or wild gogo.
	/// </summary>
	private void TailOrNotTailOne(int lineNum, bool haveTail)
	{
		if (playerState != PLAYER_STATE.FEVER && playerState != PLAYER_STATE.WILD_GOGO)
		{
			walkDusts[lineNum].gameObject.SetActive(haveTail);
		}
	}

	/// <summary>
	/// Fever visuals and speed: an optional straight curve, slow motion, a spin unless the last
	/// color was GOGO, fever dust, and the fever background in place of the first four theme
	/// backgrounds.
	/// </summary>
	private void Fever()
	{
		if ((int)itemMoreFever > 0)
		{
			gridFeverGo.SetActive(true);
		}

		if (feverCurvStraight)
		{
			float offX = 0 * sideRatioCurve;
			float offY = 0 * updownRatioCurve;
			curveShaderManager.SetShaderOffset(new Vector2(offX, offY));
		}

		StartCoroutine(SlowTime());


		if (lastSelectChar != CHAR_LIST.GOGO)
		{
			bearRotAngleY = 0f;

			bearRot = BEAR_ROT.ROTTING;
		}

		playerMove.SetMoveValue();

		feverBlur.SetActive(true);

		FeverDust(true);

		backgroundFeverPlane.SetActive(true);

		for (int i = 0; i < 4; i++)
		{
			if (backgroundPlane[i].activeSelf)
			{
				backgroundPlane[i].SetActive(false);
			}

			if (flingFx_Test)
			{
				if (flingFx[i].activeSelf)
				{
					flingFx[i].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Ends fever. It swaps currSelectChar and lastSelectChar, moves to the next fever phase
	/// (wrapping after the last) with its bar, and restores the background, music, segment speed
	/// and curve.
	/// </summary>
	private IEnumerator CheckFeverTime(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);

		int tempColor = (int)lastSelectChar;
		lastSelectChar = currSelectChar;
		currSelectChar = (CHAR_LIST)tempColor;

		currFeverbarFSM.gameObject.SetActive(false);

		if ((int)feverPhase >= feverOption.Length - 1)
		{
			feverPhase = 0;
		}
		else
		{
			feverPhase++;
		}
		currFeverbarFSM = feverbarFSM[(int)feverPhase];
		currFeverbarFSM.gameObject.SetActive(true);

		feverBlur.SetActive(false);

		FeverDust(false);

		if (tutoNeedCrash)
		{
			if (_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0)
			{
				tutoNeedCrash = false;
			}
		}

		backgroundFeverPlane.SetActive(false);
		backgroundPlane[currMapIndex].SetActive(true);

		if (flingFx_Test)
		{
			flingFx[currMapIndex].SetActive(true);
		}

		BgmManager.Instance.BgmPlay((int)bgmIndex, 1f);
		playerMove.SetDefaultSpeedByMap(anyMapRealIndex);
		StartCoroutine(SlowTimeShortly());

		if (mapCurveIndex < mapCurves.Length)
			if (feverCurvStraight)
			{
				float offX = (int)mapCurves[mapCurveIndex].side * sideRatioCurve;
				float offY = (int)mapCurves[mapCurveIndex].updown * updownRatioCurve;
				curveShaderManager.SetShaderOffset(new Vector2(offX, offY));
			}
	}

	private bool isImmuneCrash = false;

	/// <summary>
	/// After 0.4 s it replaces every lane with the color from before wild gogo, at the saved count
	/// or full when 0, re-raises shields, spins and returns to WALK.
	/// </summary>
	private IEnumerator WildGogoEnd()
	{
		itemUI.wildGogoBtn.SetActive(false);

		yield return new WaitForSeconds(0.4f);

		feverBlur.SetActive(false);

		for (int i = (int)lineNumStart; i < (int)lineNumMax; i++)
		{
			if (lineObjs[i] != null)
			{
				DespawnPlayerInfo(i, false, "none");
			}
		}

		//WildGogo를 실행할 당시의 마리수에 바로 생성하지 못할 경우 0, Default로는 당시 마리수로 생성
		CreatePlayer(numBeforeWildGogo == 0 ? (int)lineNumMax - (int)lineNumStart : numBeforeWildGogo, true);

		CheckSkillReady((int)currSelectChar);

		if ((int)shield > 0)
		{
			ClickBtnShield();
		}

		GetLeftPos();

		CheckBearCount();

		bearRotAngleY = 0f;

		bearRot = BEAR_ROT.ROTTING;

		StartCoroutine(SlowTime());

		playerState = PLAYER_STATE.WALK;
	}

	/// <summary>
	/// Starts fever only when isFeverPhase is set and auto start allows it. The coming row and
	/// every queued row become coins.
	/// </summary>
	public void ClickBtnGogoFever()
	{
		if (isBlinkFever)
		{
			isBlinkFever = false;
		}
		bool isAutoStart = false;

		if (feverAutoStart)
		{
			isAutoStart = true;
		}
		else
		{
			isAutoStart = (int)feverPhase == 3;
		}

		if (isFeverPhase && isAutoStart)
		{
			SkillCooltimeOff();
			BgmManager.Instance.BgmPlay(3, 1f);
			TailOrNotTail(false);
			feverUsedNum++;
			playerState = PLAYER_STATE.FEVER;
			ReplaceCoinComingBubble();
			ReplaceCoinAllBubble();
			Fever();
		}
	}

	/// <summary>
	/// Runs the speed boost for time seconds. If SkillOff already cancelled the boost, isToto is
	/// false and the end step is skipped.
	/// </summary>
	private IEnumerator ApplyTotoSpeed(int charNum, float time)
	{
		IsCreateDust = true;

		playerMove.ApplyTotoSpeed(true);
		totoSpeedBlur.SetActive(true);

		yield return new WaitForSeconds(time);

		DespawnSkillEffect();
		if (playerMove.isToto) // toto가 아닐시, Skill currCount 동기화 문제 해결
		{
			totoSpeedBlur.SetActive(false);
			playerMove.ApplyTotoSpeed(false);
			SkillOverProc(charNum);
		}

		IsCreateDust = false;
	}

	/// <summary>
	/// Freezes the timer for time seconds. A second use while one is running only resets the
	/// remaining time, so one CheckPopoTime chain runs. The skill flag is cleared at once, so the
	/// button can light again.
	/// </summary>
	private void ApplyPopoTimestop(int charNum, float time)
	{

		for (int i = (int)lineNumStart; i < (int)lineNumMax; i++)
		{
			if (lineObjs[i] == null)
				continue;
			// Switched off before on so the effect restarts.
			if (popoHudEffect[i].activeSelf)
			{
				popoHudEffect[i].SetActive(false);
			}
			popoHudEffect[i].SetActive(true);

		}

		popoStopPlayMaker.Fsm.Event("StartEffect");

		if (popoTimeStop <= 0.0f)
		{
			popoTimeStop = time;
			StartCoroutine(CheckPopoTime(charNum));
		}
		else
		{
			popoTimeStop = time;
		}

		skillActive[charNum] = false;
	}

	private IEnumerator PopoHudEffectOff()
	{
		yield return new WaitForSeconds(1.0f);

		for (int i = (int)lineNumStart; i < (int)lineNumMax; i++)
		{
			popoHudEffect[i].SetActive(false);
		}
	}

	/// <summary>
	/// Counts down in 0.1 s scaled steps; 2 s takes 20 steps.
	/// </summary>
	private IEnumerator CheckPopoTime(int charNum)
	{
		yield return new WaitForSeconds(0.1f);

		popoTimeStop -= 0.1f;

		if (popoTimeStop > 0.0f)
		{
			StartCoroutine(CheckPopoTime(charNum));
		}
		else
		{
			popoTimeStop = 0.0f;
			DespawnSkillEffect();
			popoStopPlayMaker.Fsm.Event("EndEffect");
		}
	}

	/// <summary>
	/// Marks mumuChangeCoin, which CheckAfterCrash clears.
	/// </summary>
	private void ApplyMumuCoinBubble(int charNum)
	{
		mumuChangeCoin = true;
		skillActive[charNum] = false;

		// The coming row turns to coins now unless the state is READY with a coin line still ahead
		// of the row; in that case only target markers show at the coin line.
		if (crash == CRASH.BEFORE || crash == CRASH.COIN_CRASH || (crash == CRASH.READY && hasComingCoinPos ? comingCoinPos > comingBearInfo.bearNumPosZ : true))
		{
			ReplaceCoinComingBubble();
		}
		else
		{
			for (int i = (int)lineNumStart; i < (int)lineNumMax; i++)
			{
				Transform tempTarget = null;

				if (mumuCoinShotTarget != null && comingBearInfo.bears[i] != null)
				{
					Vector3 tempVec = new Vector3(comingBearInfo.bears[i].transform.position.x,
												comingBearInfo.bears[i].transform.position.y, comingCoinPos);
					tempTarget = spawnPools.spawnPoolParticle.Spawn(mumuCoinShotTarget,
																tempVec, Quaternion.identity);
					spawnPools.spawnPoolParticle.Despawn(tempTarget, 2.0f);
				}


			}
		}
	}

	bool skill_doubleCombo = false;
	bool skill_tripleCombo = false;

	/// <summary>
	/// Arms a double combo, or a triple for comboValue 3, for the next full-row hit in CheckCombo.
	/// Markers go on the row's bubbles, or at the coin line in front of each character when a coin
	/// comes first; the condition matches ApplyMumuCoinBubble.
	/// </summary>
	private void ApplyDuduCombo(int charNum, int comboValue)
	{
		skill_doubleCombo = true;
		skill_tripleCombo = false;
		Transform shotTarget = null;

		switch (comboValue)
		{
			case 2:
				shotTarget = duduDoubleShot;
				break;
			case 3:
				skill_tripleCombo = true;
				shotTarget = leonTripleShot;
				break;
			default:
				shotTarget = duduDoubleShot;
				break;
		}

		skillActive[charNum] = false;

		Vector3 temp = Vector3.zero;
		Transform tempTarget = null;

		if (crash == CRASH.BEFORE || crash == CRASH.COIN_CRASH || (crash == CRASH.READY && hasComingCoinPos ? comingCoinPos > comingBearInfo.bearNumPosZ : true))
		{
			for (int i = 0; i < maxLineCount; i++)
			{
				if (comingBearInfo.bears[i] == null)
				{
					continue;
				}

				if ((int)playerState < (int)PLAYER_STATE.FEVER)
				{
					temp = comingBearInfo.bears[i].transform.position;
					tempTarget = spawnPools.spawnPoolParticle.Spawn(shotTarget, temp, Quaternion.identity);
					spawnPools.spawnPoolParticle.Despawn(tempTarget, 2.0f);
				}
			}
		}
		else
		{
			for (int i = 0; i < maxLineCount; i++)
			{
				if (lineObjs[i] == null)
					continue;

				temp = new Vector3(lineObjs[i].transform.position.x, lineObjs[i].transform.position.y, comingCoinPos);
				tempTarget = spawnPools.spawnPoolParticle.Spawn(shotTarget, temp, Quaternion.identity);
				spawnPools.spawnPoolParticle.Despawn(tempTarget, 2.0f);
			}
		}
	}

	/// <summary>
	/// Marks the skill running, adds its particles and takes one stack from the button.
	/// </summary>
	private void SkillStartProc(int charNum, int btnNum)
	{

		skillActiveReady[charNum] = false;
		skillActive[charNum] = true;
		CreateSkillEffect();

		ingameUiManager.CalcuBtnStack(btnNum);
	}

	/// <summary>
	/// Ends the skill only if it is still running, so later calls return early. PULLIE and MACKY
	/// keep their particles.
	/// </summary>
	private void SkillOverProc(int charNum)
	{
		if (!skillActive[charNum])
		{
			return;
		}
		skillActive[charNum] = false;

		if (tutoNeedCrash)
		{
			tutoNeedCrash = false;
			tempPosAfterSkill = playerController.position.z;
		}
		if (charNum == (int)CHAR_LIST.PULLIE || charNum == (int)CHAR_LIST.MACKY)
		{

		}
		else
		{
			DespawnSkillEffect();
		}
		CheckSkillReady(charNum);
	}

	/// <summary>
	/// Flies for the luluLvStat seconds of TIKI's level. When that is longer than
	/// exceptLuluBubbleTime, luluFlyDown is clear until the last 2.5 s; for example, 6 s gives 3.5
	/// s of normal rows, then 2.5 s without TIKI bubbles. It lands only if the skill is still
	/// running.
	/// </summary>
	private IEnumerator ApplyLuluFly()
	{
		PlayAni("fly");
		AttachFlyTail();
		playerMove.ApplyLuluFly(true);
		luluSpeedBlur.SetActive(true);
		// A row full before flying gets one empty lane refilled after landing.
		fullBeforeFly = ((int)characterCount == (int)realGameLevel);
		BgmManager.Instance.BgmPlay(2, 1f);

		luluFlyDown = true;

		if ((float)_GD.I.luluLvStat[(int)_UD.I.myCharLv[(int)CHAR_LIST.TIKI]] > exceptLuluBubbleTime)
		{
			luluFlyDown = false;
			yield return new WaitForSeconds((float)_GD.I.luluLvStat[(int)_UD.I.myCharLv[(int)CHAR_LIST.TIKI]] - exceptLuluBubbleTime);
			luluFlyDown = true;

			yield return new WaitForSeconds(exceptLuluBubbleTime);
		}
		else
		{
			yield return new WaitForSeconds((float)_GD.I.luluLvStat[(int)_UD.I.myCharLv[(int)CHAR_LIST.TIKI]]);
		}

		if (skillActive[(int)CHAR_LIST.TIKI])
		{
			ApplyLuluGround();
			DetachFlyTail();
		}
	}

	private void ApplyLuluGround()
	{
		if (!skillActive[(int)CHAR_LIST.TIKI])
		{
			return;
		}
		PlayAni("walk");
		luluSpeedBlur.SetActive(false);
		DespawnSkillEffect();
		playerMove.ApplyLuluFly(false);

		if (tutoNeedCrash)
		{
			tutoNeedCrash = false;
			tempPosAfterSkill = playerController.position.z;
		}
		BgmManager.Instance.BgmPlay((int)bgmIndex, 1f);
	}

	/// <summary>
	/// Respawns characters after landing and fills one lane if the row was full before. Shields
	/// hidden by the flight come back, and 0.5 s of crash immunity follows.
	/// </summary>
	public void AddLuluAfterLuluFlying()
	{
		for (int i = (int)lineNumStart; i < (int)lineNumMax; i++)
		{
			if (lineObjs[i] != null)
			{
				skillActive[(int)CHAR_LIST.TIKI] = false;
				DespawnPlayerInfo(i, false, "none");
				SpawnFriend(i);
			}
			else if (fullBeforeFly)
			{
				SpawnFriend(i);
				fullBeforeFly = false;
			}
		}

		GetLeftPos();

		if (shieldState == USEITEM_STATE.LULU_HIDE)
		{
			shieldState = USEITEM_STATE.USING;
			SpawnShieldAll();
		}

		StartCoroutine(ImmuneCrash(0.5f, (int)CHAR_LIST.TIKI));
		skillActive[(int)CHAR_LIST.TIKI] = false;
		CheckSkillReady((int)CHAR_LIST.TIKI);
	}

	private IEnumerator ImmuneCrash(float time, int charNum)
	{
		isImmuneCrash = true;
		yield return new WaitForSeconds(time);
		SkillOverProc(charNum);
		isImmuneCrash = false;
	}

	/// <summary>
	/// Spawns a tail behind each filled lane. The index recorded for DespawnFlyTailInDropLine is
	/// set only if the first lane of the range is filled.
	/// </summary>
	private void AttachFlyTail()
	{
		for (int i = (int)lineNumStart; i < (int)lineNumMax; i++)
		{
			if (lineObjs[i] == null)
				continue;

			Transform tail = spawnPools.spawnPoolParticle.Spawn(parrotFlyTail,
				new Vector3(lineObjs[i].transform.position.x + luluTailOffset.x,
							playerController.position.y + luluTailOffset.y,
							playerController.position.z + luluTailOffset.z),
													Quaternion.Euler(new Vector3(0f, 180f, 0f)));

			tail.parent = playerController;

			if (i == (int)lineNumStart)
			{
				tempFlyTailIndex = i;
			}

			tempFlyTails[i] = tail;
		}
	}

	Transform[] tempFlyTails = new Transform[maxLineCount];
	private int tempFlyTailIndex;
	private bool fullBeforeFly;

	private void DetachFlyTail()
	{
		for (int i = 0; i < tempFlyTails.Length; i++)
		{
			if (tempFlyTails[i] != null)
			{
				tempFlyTails[i].parent = poolParticleTrans;
				spawnPools.spawnPoolParticle.Despawn(tempFlyTails[i]);
				tempFlyTails[i] = null;
			}
		}
	}

	private IEnumerator DespawnFlyTail(Transform tail, float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		if (tail.gameObject.activeSelf)
		{
			tail.parent = poolParticleTrans;
			spawnPools.spawnPoolParticle.Despawn(tail);
		}
	}

	private void DespawnFlyTailInDropLine()
	{
		if (!tempFlyTails[tempFlyTailIndex].gameObject.activeSelf)
		{
			return;
		}

		tempFlyTails[tempFlyTailIndex].parent = poolParticleTrans;
		spawnPools.spawnPoolParticle.Despawn(tempFlyTails[tempFlyTailIndex]);
	}

	/// <summary>
	/// Freezes for pipiFreezeTime: the FREEZE stage stops ShowTime, which runs only in INGAME_GO,
	/// and freeze effects last as long.
	/// </summary>
	private IEnumerator ApplyPipiFreeze()
	{
		gameStage = GAME_STAGE.FREEZE;

		TailOrNotTail(false);

		freezePanel.SetActive(true);

		if (touchGuide[2].activeSelf)
		{
			touchGuide[2].SetActive(false);
		}

		for (int i = 0; i < lineObjs.Length; i++)
		{
			if (lineObjs[i] != null)
			{
				Transform tObj = lineObjs[i].transform;
				Transform spawnT = spawnPools.spawnPoolParticle.Spawn(pipiFreezeEffect, tObj.position, Quaternion.Euler(new Vector3(270f, 0f, 0f)));
				spawnPools.spawnPoolParticle.Despawn(spawnT, pipiFreezeTime);
			}
		}

		yield return new WaitForSeconds(pipiFreezeTime);

		EndFreeze();
	}

	public float pipiFreezeTime = 1.5f;

	/// <summary>
	/// Acts only if still frozen, so after a color switch has already ended the freeze this does
	/// nothing.
	/// </summary>
	private void EndFreeze()
	{
		if (gameStage != GAME_STAGE.FREEZE)
		{
			return;
		}
		gameStage = GAME_STAGE.INGAME_GO;
		DespawnSkillEffect();
		freezePanel.SetActive(false);
		skillActive[(int)currSelectChar] = false;

		TailOrNotTail(true);
		if (currSelectChar == CHAR_LIST.PEPE || currSelectChar == CHAR_LIST.MELON)
		{
			CheckSkillReady((int)currSelectChar);
		}
	}

	private IEnumerator ApplyPipiCooltime()
	{
		yield return new WaitForSeconds(3f);
		isPipiCooltime = false;
		SkillOverProc((int)CHAR_LIST.PEPE);
	}

	/// <summary>
	/// Fills every active lane with the current color; newly filled lanes get smoke and a delayed
	/// shield. leftPos and the count are then set directly.
	/// </summary>
	private void ApplyKikiToFive(int charNum)
	{
		for (int i = (int)lineNumStart; i < (int)lineNumMax; i++)
		{
			if (lineObjs[i] != null)
			{
				DespawnPlayerInfo(i, false, "none");
				SpawnFriend(i);
			}
			else
			{
				SpawnFriend(i);

				Transform tempSpawn = spawnPools.spawnPoolParticle.Spawn(kikiSmokeEffect, lineObjs[i].transform.position, Quaternion.identity);
				spawnPools.spawnPoolParticle.Despawn(tempSpawn, 1.0f);

				if (shieldState == USEITEM_STATE.USING)
				{
					StartCoroutine(SpawnShield(i, true));
				}
			}
		}
		leftPos = (int)lineNumStart;
		characterCount = (int)lineNumMax - (int)lineNumStart;
		playerMove.SetMoveValue();
		SkillOverProc(charNum);
	}

	public void GetCoin(Vector3 pos)
	{
		coinCount += (int)_GD.I.coinUnit;
		BgmManager.Instance.CoinPlay();
	}

	/// <summary>
	/// Refused while TIKI flies, a shield is already up, play is not running, or playerState lies
	/// strictly between WALK and GOGO_BOBM in enum order.
	/// </summary>
	public void ClickBtnShield()
	{
		if (skillActive[(int)CHAR_LIST.TIKI] || shieldState == USEITEM_STATE.USING ||
			gameStage != GAME_STAGE.INGAME_GO
				|| ((int)playerState > (int)PLAYER_STATE.WALK && (int)playerState < (int)PLAYER_STATE.GOGO_BOBM))
		{
			return;
		}
		shieldState = USEITEM_STATE.USING;
		BgmManager.Instance.StartShield();
		SpawnShieldAll();
	}

	private void DespawnShieldAll()
	{
		for (int i = 0; i < shieldTrans.Length; i++)
		{
			DespawnShield(i);
		}
	}

	private void DespawnShield(int lineNum)
	{
		if (shieldTrans[lineNum] == null)
			return;

		if (shieldTrans[lineNum].parent != null)
		{
			shieldTrans[lineNum].parent = poolParticleTrans;
		}
		spawnPools.spawnPoolParticle.Despawn(shieldTrans[lineNum]);
		shieldTrans[lineNum] = null;
	}

	/// <summary>
	/// Per-lane shield, moved with its character on lane moves.
	/// </summary>
	Transform[] shieldTrans = new Transform[maxLineCount];

	private void SpawnShieldAll()
	{
		for (int i = 0; i < maxLineCount; i++)
		{
			if (lineObjs[i] == null)
				continue;
			StartCoroutine(SpawnShield(i, false));
		}
	}

	/// <summary>
	/// Adds a shield only if charges remain and the lane has none yet.
	/// </summary>
	private IEnumerator SpawnShield(int lineNum, bool needDelay)
	{
		yield return new WaitForSeconds(needDelay ? 0.5f : 0f);
		if ((int)shield > 0 && shieldTrans[lineNum] == null)
		{
			Transform tempTrans = lineObjs[lineNum].transform;
			Transform transShield = spawnPools.spawnPoolParticle.Spawn(shieldEffect, tempTrans.position, Quaternion.identity);
			transShield.parent = playerController;
			shieldTrans[lineNum] = transShield;
		}
	}

	/// <summary>
	/// Charges jewels only when the paid button is the active one. It adds 10 s and resumes play
	/// 0.5 s later.
	/// </summary>
	public void ClickMorePlayOKBtn()
	{
		if (morePlayBtnGo.activeSelf)
		{
			if ((int)_UD.I.myJewel < 5)
			{
				SetJewelShop();

				needJewelPopupGo.SetActive(true);
				return;
			}
			_UD.I.myJewel -= _GD.I.morePlayPrice;
			GameMaster.Instance.RequestBuyItem("i08", 1, 0, _GD.I.morePlayPrice);
			topViewJewelLabel.text = _UD.I.myJewel.ToString();
		}
		morePlayGo.SetActive(false);
		fogGo.SetActive(false);
		topViewGo.SetActive(false);

		Timeup(10.0f);

		StartCoroutine(MorePlayDelay());
	}

	private IEnumerator MorePlayDelay()
	{
		yield return new WaitForSeconds(0.5f);
		gameStage = GAME_STAGE.INGAME_GO;
		pauseBtnCollider.SetActive(false);
	}

	public void ClickMorePlayCancelBtn()
	{
		morePlayGo.SetActive(false);
		fogGo.SetActive(false);
		topViewGo.SetActive(false);

		InGameOver(false);
	}

	/// <summary>
	/// At the last level it shows MAX; otherwise the percent of that level's exp, for example 450
	/// of 600 gives 75 %.
	/// </summary>
	private void SetTopView()
	{
		topViewJewelLabel.text = _UD.I.myJewel.ToString("n0");
		topViewCoinLabel.text = _UD.I.myCoin.ToString("n0");
		topViewExpLvLabel.text = _UD.I.myExpLv.ToString("n0");

		if ((int)_UD.I.myExpLv == _GD.I.expArray.Length)
		{
			topViewExpLabel.text = "MAX";
			topViewExpBar.value = 0f;
		}
		else
		{
			float expPercent = ((float)_UD.I.myExp / (float)_GD.I.expArray[(int)_UD.I.myExpLv]) * 100.0f;

			topViewExpLabel.text = (int)expPercent + " %";
			topViewExpBar.value = (float)_UD.I.myExp / (float)_GD.I.expArray[(int)_UD.I.myExpLv];
		}
	}

	private IEnumerator ShowSkillIcon(int skillNum)
	{
		Transform spawnIcon = spawnPools.spawnPoolParticle.Spawn(skillIcons[skillNum], skillIconPos, Quaternion.identity);
		yield return new WaitForSeconds(1.0f);
		spawnPools.spawnPoolParticle.Despawn(spawnIcon);
	}

	/// <summary>
	/// Seed z for row placement; lastComingObjPos is kept at 10 or more.
	/// </summary>
	public float firstBearPos = -20f;

	private Vector3 newColorCharPos = Vector3.zero;

	/// <summary>
	/// Respawns each filled lane in the new color and costume at the same lane position.
	/// </summary>
	private void ReplaceAgroupObjs()
	{
		for (int i = (int)lineNumStart; i < (int)lineNumMax; i++)
		{
			if (lineObjs[i] != null)
			{
				DespawnPlayerInfo(i, false, "none");
				newColorCharPos.x = playerLineInterval * (i - (maxLineCount / 2));
				newColorCharPos.z = playerController.position.z;
				newColorCharPos += oddOffset;

				Transform tPlayer = null;

				for (int j = 0; j < uiBtnNumMax; j++)
				{
					if (_GD.I.run_startingMember[j] == (int)currSelectChar)
					{
						int costumeNumber = _GD.I.run_startingCostume[j];
						tPlayer = spawnPools.spawnPoolObject.Spawn(playerObjInfo[(int)currSelectChar].obj[costumeNumber], newColorCharPos,
																			 Quaternion.identity);
						break;
					}
				}

				tPlayer.parent = playerController;



				lineObjs[i] = tPlayer.gameObject;
			}
		}
	}

	#region skills

	public bool feverToZero = true;

	private void SkillCooltimeOff()
	{
		DespawnSkillEffect();
	}

	private bool isPipiCooltime = false;
	public USEITEM_STATE shieldState = USEITEM_STATE.NONE;

	/// <summary>
	/// Lights colorNum's button when it has stacks, its skill is not running or already lit, and it
	/// is the current color. DODO also needs a full row, and MACKY a row that is not full.
	/// </summary>
	private void CheckSkillReady(int colorNum)
	{
		Debug.Log("================================ checkReady : " + currSelectChar.ToString());

		if (ingameUiManager.btnStackNum[_GD.I.charBtnPosNum[colorNum]] <= 0)
		{
			return;
		}

		if (skillActive[colorNum])
		{
			return;
		}

		if (currSelectChar == CHAR_LIST.DODO)
		{
			if ((int)characterCount < (int)lineNumMax - (int)lineNumStart)
			{
				return;
			}
		}

		if (currSelectChar == CHAR_LIST.MACKY)
		{
			if ((int)characterCount == (int)lineNumMax - (int)lineNumStart)
			{
				return;
			}
		}

		if (skillActiveReady[colorNum])
		{
			return;
		}

		if (colorNum != (int)currSelectChar)
		{
			return;
		}

		btnSkillFSM[_GD.I.charBtnPosNum[colorNum]].Fsm.Event("SKILL ON");
		GetSkillTouchGuideInfo(_GD.I.charBtnPosNum[colorNum], true);
		skillActiveReady[colorNum] = true;
	}

	public void SkillOff(int charNum)
	{
		if (skillActiveReady[charNum])
		{
			skillActiveReady[charNum] = false;
		}

		if (skillActive[charNum])
		{
			skillActive[charNum] = false;
		}

		if (playerMove.isToto)
		{
			totoSpeedBlur.SetActive(false);
			playerMove.ApplyTotoSpeed(false);
		}

		DespawnSkillEffect();
	}

	/// <summary>
	/// Same cleanup as SkillOff(int), for every character.
	/// </summary>
	private void SkillOff()
	{
		for (int i = 0; i < _GD.I.CHAR_COUNT; i++)
		{
			if (skillActiveReady[i])
			{
				skillActiveReady[i] = false;
			}

			if (skillActive[i])
			{
				skillActive[i] = false;
			}

			if (playerMove.isToto)
			{
				totoSpeedBlur.SetActive(false);
				playerMove.ApplyTotoSpeed(false);
			}
		}

		DespawnSkillEffect();
	}

	public PlayMakerFSM[] btnSkillFSM;

	private string[] currBtnName = new string[5] { CHAR_LIST.NONE.ToString(), CHAR_LIST.NONE.ToString(), CHAR_LIST.NONE.ToString(), CHAR_LIST.NONE.ToString(), CHAR_LIST.NONE.ToString() };
	private int[] currentColor = new int[5] { (int)CHAR_LIST.NONE, (int)CHAR_LIST.NONE, (int)CHAR_LIST.NONE, (int)CHAR_LIST.NONE, (int)CHAR_LIST.NONE };

	/// <summary>
	/// A tap on the current color fires its skill; a tap on another color switches to it. Refused
	/// when time is up, past WALK, while TIKI flies, outside INGAME_GO and FREEZE, while paused, or
	/// right at a row (BEFORE or CRASHING). In the tutorial only button 0 on a change-color step is
	/// accepted.
	/// </summary>
	public void ClickButton(int charNum)
	{
		if ((float)currTime <= 0.0f)
		{
			return;
		}

		if ((int)playerState > (int)PLAYER_STATE.WALK)
		{
			return;
		}

		if (skillActive[(int)CHAR_LIST.TIKI])
		{
			return;
		}

		if ((gameStage != GAME_STAGE.INGAME_GO && gameStage != GAME_STAGE.FREEZE) || isPause || crash == CRASH.BEFORE || crash == CRASH.CRASHING)
		{
			return;
		}

		if (_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0)
		{
			if (tutoNeedChangeChar && charNum == 0)
			{
				Debug.LogError("CLICK_INDEX_" + charNum);
				gameStage = GAME_STAGE.INGAME_GO;
				GetTutoNextAction();
				tutoNeedChangeChar = false;
				tutoTapParentGo.SetActive(false);
			}
			else
			{
				return;
			}
		}

		int btnNum = _GD.I.charBtnPosNum[charNum];
		int color = charNum;

		// The skill path needs stacks, a lit button and no crash immunity.
		if ((int)lastSelectChar == color)
		{
			if (ingameUiManager.btnStackNum[_GD.I.charBtnPosNum[charNum]] <= 0)
			{
				return;
			}

			if (!skillActiveReady[color] || isImmuneCrash)
			{
				return;
			}

			btnSkillFSM[btnNum].Fsm.Event("SKILL OFF");

			GetSkillTouchGuideInfo(btnNum, false);
			BgmManager.Instance.SkillPlay(color);
			SkillStartProc(color, btnNum);
			// Each character starts one or two effect routines with fixed durations.
			switch (lastSelectChar)
			{
				case CHAR_LIST.HAPPY:
					StartCoroutine(ApplyTotoSpeed((int)CHAR_LIST.HAPPY, 2f));
					break;
				case CHAR_LIST.PULLIE:
					ApplyMumuCoinBubble((int)CHAR_LIST.PULLIE);
					break;
				case CHAR_LIST.TIKI:
					StartCoroutine(ApplyLuluFly());
					break;
				case CHAR_LIST.SAMMIE:
					ApplyPopoTimestop((int)CHAR_LIST.SAMMIE, 2f);
					break;
				case CHAR_LIST.DODO:
					ApplyDuduCombo((int)CHAR_LIST.DODO, 2);
					break;
				case CHAR_LIST.COOKIE:
					StartCoroutine(ApplyTotoSpeed((int)CHAR_LIST.COOKIE, 2.0f));
					ApplyPopoTimestop((int)CHAR_LIST.COOKIE, 2f);
					break;
				case CHAR_LIST.PINKY:
					StartCoroutine(ApplyTotoSpeed((int)CHAR_LIST.PINKY, 2f));
					ApplyMumuCoinBubble((int)CHAR_LIST.PINKY);
					break;
				case CHAR_LIST.TOADY:
					ApplyDuduCombo((int)CHAR_LIST.TOADY, 2);
					ApplyPopoTimestop((int)CHAR_LIST.TOADY, 2f);
					break;
				case CHAR_LIST.BOING:
					StartCoroutine(ApplyTotoSpeed((int)CHAR_LIST.BOING, 2f));
					ApplyDuduCombo((int)CHAR_LIST.BOING, 2);
					break;
				case CHAR_LIST.KOBE:
					ApplyPopoTimestop((int)CHAR_LIST.KOBE, 2f);
					ApplyMumuCoinBubble((int)CHAR_LIST.KOBE);
					break;
				case CHAR_LIST.SHUSHU:
					StartCoroutine(ApplyTotoSpeed((int)CHAR_LIST.SHUSHU, 2f));
					StartCoroutine(ImmuneCrash(2f, (int)CHAR_LIST.SHUSHU));
					break;
				case CHAR_LIST.NINA:
					ApplyDuduCombo((int)CHAR_LIST.NINA, 2);
					ApplyMumuCoinBubble((int)CHAR_LIST.NINA);
					break;
				case CHAR_LIST.MELON:
					ApplyMumuCoinBubble((int)CHAR_LIST.MELON);
					StartCoroutine(ApplyPipiFreeze());
					break;
				case CHAR_LIST.HODI:
					ApplyPopoTimestop((int)CHAR_LIST.HODI, 3f);
					break;
				case CHAR_LIST.LEON:
					ApplyDuduCombo((int)CHAR_LIST.LEON, 3);
					break;
				case CHAR_LIST.MACKY:
					ApplyKikiToFive((int)CHAR_LIST.MACKY);
					break;
				case CHAR_LIST.PEPE:
					StartCoroutine(ApplyPipiFreeze());
					break;
				case CHAR_LIST.DELPHY:
					ApplyPopoTimestop(((int)CHAR_LIST.DELPHY), 2f);
					break;
				case CHAR_LIST.CORY:
					StartCoroutine(ImmuneCrash(2f, (int)CHAR_LIST.CORY));
					break;
				case CHAR_LIST.SHARKIE:
					ApplyDuduCombo((int)CHAR_LIST.SHARKIE, 2);
					StartCoroutine(ImmuneCrash(2f, (int)CHAR_LIST.SHARKIE));
					break;
				case CHAR_LIST.OWLY:
					ApplyPopoTimestop((int)CHAR_LIST.OWLY, 2f);
					StartCoroutine(ImmuneCrash(2f, (int)CHAR_LIST.OWLY));
					break;
				case CHAR_LIST.COCO:
					ApplyDuduCombo((int)CHAR_LIST.COCO, 2);
					ApplyMumuCoinBubble((int)CHAR_LIST.COCO);
					break;
			}
		}
		else
		{
			currSelectChar = (CHAR_LIST)color;

			BgmManager.Instance.ButtonPlay(color);


			// Switching away ends a freeze, except when switching to PEPE.
			if (gameStage == GAME_STAGE.FREEZE)
			{
				if (currSelectChar != CHAR_LIST.PEPE)
				{
					EndFreeze();
				}
			}

			ReplaceAgroupObjs();

			if (lastSelectChar != CHAR_LIST.GOGO)
			{
				bearRotAngleY = 0f;

				bearRot = BEAR_ROT.ROTTING;

				PlayAni("walk");
			}

			// The previous color's skill stops on a switch.
			SkillOff((int)lastSelectChar);

			btnSkillFSM[_GD.I.charBtnPosNum[(int)lastSelectChar]].Fsm.Event("SKILL OFF");

			GetSkillTouchGuideInfo(btnNum, false);

			ingameUiManager.ChangeSkillBar(color);

			CheckSkillReady(color);

			if (touchGuide_Test)
			{
				GetTouchGuideInfo();
			}

			lastSelectChar = currSelectChar;
		}
	}

	#endregion

	#region OtherForUI

	/// <summary>
	/// Toggles pause and the trails. Unpausing also hides the menu and fog.
	/// </summary>
	public void ClickPauseButton()
	{
		if (gameStage == GAME_STAGE.GAMEOVER)
			return;
		isPause = !isPause;
		TailOrNotTail(!isPause);

		if (isPause)
		{
			if (!pauseMenuPanel.activeSelf)
			{
				pauseMenuPanel.SetActive(true);
			}
			pausePlayMake.Fsm.Event("Pause");
		}
		else
		{
			if (pauseMenuPanel.activeSelf)
			{
				pauseMenuPanel.SetActive(false);
				fogGo.SetActive(false);
			}
		}
	}

	void ClickBackBtn()
	{
		if (gameStage != GAME_STAGE.GAMEOVER)
		{
			ClickPauseButton();
		}
	}

	public void ClickMainmenuBtn()
	{
		_GD.I.ingamePauseMainmenu = true;
		InGameOver(true);
	}


	/// <summary>
	/// Going to the background pauses and records the time with GetCurrTs. On return, an absence of
	/// at least backgroundTimeLimit despawns everything and loads ToastScene; otherwise the pause
	/// menu shows.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			if (!isPause)
			{
				isPause = true;
				TailOrNotTail(!isPause);
				_GD.I.inBackgroundApp = true;
				_GD.I.backgroundTimeTick = _GD.I.GetCurrTs();
			}
		}
		else
		{
			if (_GD.I.inBackgroundApp)
			{
				_GD.I.inBackgroundApp = false;

				if (Mathf.Abs(_GD.I.GetCurrTs() - _GD.I.backgroundTimeTick) >= _GD.I.backgroundTimeLimit)
				{
					Despawn_AllObjects();
					Application.LoadLevel("ToastScene");
				}
			}

			if (isPause)
			{
				if (!pauseMenuPanel.activeSelf)
				{
					pauseMenuPanel.SetActive(true);
				}
				pausePlayMake.Fsm.Event("Pause");
			}
		}
	}



	public GameObject pauseBtnCollider;

	public GameObject loadingTipPanel;
	public UILabel loadingTipLabel;

	public GameObject freezePanel;
	public UITexture freezeTexture;

	public GameObject goEndingFogPanel;

	public PlayMakerFSM timeOffPlayMaker;

	private ObscuredFloat currTime;
	public UISlider timeProgressBar;
	public UILabel timeLabel;

	/// <summary>
	/// Counts down in scaled time only in INGAME_GO, outside fever and time stop, capped at
	/// timeMax. Entering the warning band starts the warnings once. At 0 the run ends, unless TIKI
	/// flies or fever runs, in which case the check repeats next frame.
	/// </summary>
	private void ShowTime()
	{
		if (_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0)
			return;

		if (isPause)
			return;

		if (gameStage != GAME_STAGE.INGAME_GO)
			return;

		if ((float)currTime > 0f)
		{
			if (playerState != PLAYER_STATE.FEVER && popoTimeStop <= 0.0f)
			{
				currTime -= Time.deltaTime;
				if ((float)currTime >= timeMax)
				{
					currTime = timeMax;
				}

				timeProgressBar.value = ((float)currTime / timeMax);
				timeLabel.text = ((int)((float)currTime)).ToString();
			}
		}

		if ((float)currTime > 0.0f
			&& (float)currTime <= timelessUnit && !timesUp)
		{
			BgmManager.Instance.TimeOffSound(true);
			timesUp = true;
			StartCoroutine(TimeoffScale());
			StartCoroutine(TimeoffWarning());
			bigWarning.SetActive(true);
			timeoffFSM.Fsm.Event("HURRY");
		}

		if ((float)currTime <= 0.0f)
		{
			if (skillActive[(int)CHAR_LIST.TIKI])
			{
				return;
			}
			if (playerState == PLAYER_STATE.FEVER)
			{
				return;
			}
			gameStage = GAME_STAGE.GAMEOVER;
			TailOrNotTail(false);

			timesUp = false;

			// Players at or above freeLimitLv scoring between 85 % of their best and the best
			// itself may get one more-play offer; with a best of 100000 that means 85001 to 99999.
			if ((int)_UD.I.myExpLv >= _GD.I.freeLimitLv)
			{
				int tempMyBestScore = (int)_UD.I.localUserData.hsp_bestScore;
				bool isSecondRange = ((int)playerMove.score > (tempMyBestScore * 0.85f)) && ((int)playerMove.score < tempMyBestScore) ? true : false;

				if (isSecondRange && !isSecondMorePlay)
				{
					if (UnityEngine.Random.Range(0, 100) < (int)_GD.I.ACTIVE_ITEM_MOREPLAY)
					{
						//morePlay popup
						SetTopView();
						if (UnityEngine.Random.Range(0, 100) < (int)_GD.I.FREE_ITEM_MOREPLAY)
						{
							morePlayFreeBtnGo.SetActive(true);
							morePlayBtnGo.SetActive(false);
						}
						else
						{
							morePlayFreeBtnGo.SetActive(false);
							morePlayBtnGo.SetActive(true);
						}
						isSecondMorePlay = true;
						morePlayGo.SetActive(true);
					}
					else
					{
						InGameOver(false);
					}
				}
				else
				{
					InGameOver(false);
				}
			}
			else
			{
				InGameOver(false);
			}
		}
	}

	public GameObject bigWarning;
	public GameObject timeoffWarning;
	public PlayMakerFSM timeoffFSM;

	/// <summary>
	/// Repeats every second while the timer is in the warning band.
	/// </summary>
	private IEnumerator TimeoffScale()
	{
		timeOffPlayMaker.Fsm.Event("TimeScale");
		yield return new WaitForSeconds(1f);

		if ((float)currTime > 0.0f
			&& (float)currTime <= timelessUnit)
		{
			StartCoroutine(TimeoffScale());
		}
	}

	/// <summary>
	/// Toggles the warning every 0.2 s while in the band, then hides everything.
	/// </summary>
	private IEnumerator TimeoffWarning()
	{
		timeoffWarning.SetActive(!timeoffWarning.activeSelf);
		yield return new WaitForSeconds(0.2f);

		if ((float)currTime > 0.0f
			&& (float)currTime <= timelessUnit)
		{
			StartCoroutine(TimeoffWarning());
		}
		else
		{
			timeoffWarning.SetActive(false);
			bigWarning.SetActive(false);
			timeoffFSM.Fsm.Event("HIDE");
		}
	}

	public float timelessUnit = 20f;

	public PlayMakerFSM popoStopPlayMaker;

	public GameObject[] flingFx;
	public bool flingFx_Test;

	public UILabel meterLabel;

	public UILabel newScoreLabel;

	public PlayMakerFSM scoreScaleUp;


	public GameObject topViewGo;
	public UILabel topViewJewelLabel;
	public UILabel topViewCoinLabel;
	public UILabel topViewExpLvLabel;
	public UILabel topViewExpLabel;
	public UIProgressBar topViewExpBar;

	public float timeMax = 60.0f;

	/// <summary>
	/// Adding time above timelessUnit stops the warning sound and lets the warning start again
	/// later.
	/// </summary>
	private void Timeup(float bonusTime)
	{
		currTime += bonusTime;

		if (timesUp && (float)currTime > timelessUnit)
		{
			BgmManager.Instance.TimeOffSound(false);
			timesUp = false;
		}

		Active_Marks(animation_TimePlus, TIME_PLUS_DELAY);

	}

	private void Active_Marks(GameObject obj, float delay)
	{
		StartCoroutine(Routine_Marks(obj, delay));
	}

	private IEnumerator Routine_Marks(GameObject obj, float delay)
	{
		obj.SetActive(true);
		yield return new WaitForSeconds(delay);
		obj.SetActive(false);
	}

	/// <summary>
	/// Runs every tick. Checkpoint logic fires once the meter passes 20 before nextCheckMeter, at
	/// 981 for 1000, after which nextCheckMeter moves on by checkPointMeter.
	/// </summary>
	private void ShowScore()
	{
		newScoreLabel.text = playerMove.score.ToString("n0");
		meterLabel.text = playerMove.meter.ToString("n0") + "m";

		if ((int)playerMove.meter > nextCheckMeter - 20f)
		{
			Debug.Log("+++++ checkBearcount : " + characterCount);
			mapCurveIndex++;
			if (mapCurveIndex < mapCurves.Length)
			{
				// The curve stays flat during fever when feverCurvStraight is set.
				if (feverCurvStraight && playerState != PLAYER_STATE.FEVER || !feverCurvStraight)
				{
					float offX = (int)mapCurves[mapCurveIndex].side * sideRatioCurve;
					float offY = (int)mapCurves[mapCurveIndex].updown * updownRatioCurve;
					curveShaderManager.SetShaderOffset(new Vector2(offX, offY));
				}
			}

			// Theme swap when changeMapNum % changeMapNumMax is 1: only currMapIndex's background
			// and effect stay on.
			if (changeMapNum % changeMapNumMax == 1)
			{
				for (int i = 0; i < 4; i++)
				{
					backgroundPlane[i].SetActive((currMapIndex == i));

					if (flingFx_Test)
					{
						flingFx[i].SetActive((currMapIndex == i));
					}
				}

				seasonBgmIndex = currMapIndex;

				BgmManager.Instance.SeasonBgmPlay((int)seasonBgmIndex, true);
			}


			StartCoroutine(CheckPointAlarm(nextCheckMeter));

			//플레이어 레벨변경 처리
			realGameLevel = currGameLevel;

			// Pass gogo ends at the first checkpoint and restores the earlier color on every lane.
			if (playerState == PLAYER_STATE.PASS_GOGO)
			{
				playerState = PLAYER_STATE.WALK;
				feverBlur.SetActive(false);
				prevPassGogoColor = currSelectChar;
				AddCharWith();

				SetIngameItem(true);

				if ((int)shield > 0)
				{
					ClickBtnShield();
				}

				GetLeftPos();
				CheckBearCount();
				bearRotAngleY = 0f;
				bearRot = BEAR_ROT.ROTTING;
				StartCoroutine(SlowTime());
			}

			if (keepMap != 0)
			{
				ChangelineNumMaxRuntime();
			}

			CheckBearCount();

			GetLeftPos();

			nextCheckMeter += checkPointMeter;
			checkLoad = false;

			comboSpeed = 0;

			if (anyMapRealIndex < anyMapsAt1000M.Count - 1)
			{
				anyMapRealIndex++;
			}

			// States from FEVER through PASS_GOGO in enum order keep their own speed.
			if ((int)playerState < (int)PLAYER_STATE.FEVER || (int)playerState > (int)PLAYER_STATE.PASS_GOGO)
			{
				playerMove.SetDefaultSpeedByMap(anyMapRealIndex);
			}
		}
	}

	int tempTimeUpIndex = 0;

	/// <summary>
	/// Time bonus by checkpoint: 1000 gives 10 s and 2000 gives 9 s, down to 1 s from 10000 on,
	/// plus itemPlusTime.
	/// </summary>
	private IEnumerator CheckPointAlarm(int meter)
	{
		float nextCheckPoint = meter;
		tempTimeUpIndex = (int)((nextCheckPoint / 1000) - 1);
		if (tempTimeUpIndex >= timeUpArray.Length)
		{
			tempTimeUpIndex = timeUpArray.Length - 1;
		}

		Timeup(timeUpArray[tempTimeUpIndex] + itemPlusTime);

		if (itemPlusTime > 0f)
		{
			StartCoroutine(itemUI.ShowIcon(spawnPools, ITEM_STATE.CHECK_TIMEUP));
		}

		yield return new WaitForSeconds(2.0f);
	}

	public float[] timeUpArray = new float[11] { 10f, 9f, 8f, 7f, 6f, 5f, 4f, 3f, 2f, 1f, 1f };

	public PlayMakerFSM maxComboFSM;
	public UILabel maxComboLabel;

	#endregion
	#endregion


	public PlayMakerFSM[] feverbarFSM;

	//루찌 투명화
	float exceptLuluBubbleTime = 2.5f;

	private bool luluFlyDown = true;

	#region BubbleCombo Variable
	private int[] puzzleColorLinePos;
	#endregion

	#region UI Popup Variable

	[SerializeField]
	private GameObject[] obj_AdditiveJewel;

	[SerializeField]
	private UILabel[] label_PurchaseJewel;

	[SerializeField]
	private UILabel[] label_AdditiveJewel;

	private string purchaseID = string.Empty;
	private int purchaseIndex = 0;

	#endregion

	/// <summary>
	/// On success Request_BuyJewel credits the jewels. A failure code other than 524296 shows the
	/// error popup, whose OK quits the app.
	/// </summary>
	private class Purchase_CB : HSPPayment.HSPPurchaseCB
	{
		public void OnPurchase(HSPResult result)
		{
			if (result.IsSuccess())
			{
				Instance.Request_BuyJewel();
			}
			else
			{
				int resultCode = result.GetCode();

				//CANCEL 이 아닌 경우 강제 종료,
				if (resultCode != 524296)
				{
					_GD.I.GS_ErrorCB.Invoke(_IDM.I.getString("msg_HSPError"), resultCode, () => Application.Quit());
				}
			}
		}
	}
	

	/// <summary>
	/// Labels each of the five packs with its quantity and, when discountSet[0] is above 0, the
	/// bonus share of it; for example, 100 jewels at 20 shows +20.
	/// </summary>
	public void SetJewelShop()
	{
		float temp_discount = float.Parse(_GD.I.discountSet[0].ToString());
		bool isEvent = (temp_discount > 0) ? true : false;

		for (int i = 0; i < 5; i++)
		{
			float temp_jewel = float.Parse(_GD.I.jewelBuyQty[i].ToString());

			float temp_jewel_add = temp_jewel * (temp_discount / 100f);

			obj_AdditiveJewel[i].SetActive(isEvent);

			label_PurchaseJewel[i].text = "+" + ((int)temp_jewel).ToString();

			label_AdditiveJewel[i].text = "+" + ((int)temp_jewel_add).ToString();
		}
	}

	/// <summary>
	/// Each buy button sets the store product ID and pack index that BuyJewel and Request_BuyJewel
	/// read.
	/// </summary>
	public void ClickBuyJewel1Btn()
	{
		purchaseID = "YOUR_PRODUCT_ID_001";
		purchaseIndex = 0;
		BuyJewel();
	}

	public void ClickBuyJewel2Btn()
	{
		purchaseID = "YOUR_PRODUCT_ID_002";
		purchaseIndex = 1;
		BuyJewel();
	}

	public void ClickBuyJewel3Btn()
	{
		purchaseID = "YOUR_PRODUCT_ID_003";
		purchaseIndex = 2;
		BuyJewel();
	}

	public void ClickBuyJewel4Btn()
	{
		purchaseID = "YOUR_PRODUCT_ID_004";
		purchaseIndex = 3;
		BuyJewel();
	}

	public void ClickBuyJewel5Btn()
	{
		purchaseID = "YOUR_PRODUCT_ID_005";
		purchaseIndex = 4;
		BuyJewel();
	}

	/// <summary>
	/// Starts the store purchase; the jewel total is computed again in Request_BuyJewel after
	/// success.
	/// </summary>
	public void BuyJewel()
	{
		float temp_discount = float.Parse(_GD.I.discountSet[0].ToString());

		float temp_jewel = float.Parse(_GD.I.jewelBuyQty[purchaseIndex].ToString());

		float temp_jewel_add_01 = temp_jewel * (temp_discount / 100);

		float temp_jewel_final = temp_jewel + temp_jewel_add_01;

		int iTemp = (int)temp_jewel_final;

		string tempJewelName = "js" + (purchaseIndex + 1);
		string tempReceipt =  iTemp + "|" + tempJewelName;

		HSPPayment.Purchase(purchaseID, new Purchase_CB());
	}

	/// <summary>
	/// Credits base plus bonus, truncated; for example, 100 with 15 gives 115. On failure it
	/// retries until tryCount reaches 5, then stores the pending delivery through _LD.I and shows
	/// an error whose OK quits.
	/// </summary>
	private void Request_BuyJewel(int tryCount = 0)
	{
		float temp_discount = float.Parse(_GD.I.discountSet[0].ToString());

		float temp_jewel = float.Parse(_GD.I.jewelBuyQty[purchaseIndex].ToString());

		float temp_jewel_add_01 = temp_jewel * (temp_discount / 100);

		float temp_jewel_final = temp_jewel + temp_jewel_add_01;

		int iTemp = (int)temp_jewel_final;

		int realPrice = iTemp;
		string name = "js" + (purchaseIndex + 1);
		TorretiaNetManager.Callback successCB = (net) =>
		{
			if (net.isSuccess)
			{
				Check_AdxPurchaseEvent();
				_UD.I.myJewel += realPrice;

				topViewJewelLabel.text = _UD.I.myJewel.ToString();
			}
			else
			{
				if (tryCount < 5)
				{
					Request_BuyJewel(tryCount + 1);
				}
				else
				{
					_LD.I.SetString_DeliveryData(realPrice + "/" + name);
					_GD.I.GS_ErrorCB.Invoke(_IDM.I.getString("msg_GSError"), (int)net.resultCode, () => Application.Quit());
				}
			}
		};

		GameMaster.Instance.RequestBuyJewel(realPrice, name, successCB);
	}

	/// <summary>
	/// Reports a fixed price string for pack indexes 1 to 5.
	/// </summary>
	private void Check_AdxPurchaseEvent()
	{
		int index = purchaseIndex + 1;

		switch (index)
		{
			case 1:
				PluginManager.SendAdXSaleEvent("0.99", "USD");
				break;
			case 2:
				PluginManager.SendAdXSaleEvent("2.99", "USD");
				break;
			case 3:
				PluginManager.SendAdXSaleEvent("9.99", "USD");
				break;
			case 4:
				PluginManager.SendAdXSaleEvent("21.99", "USD");
				break;
			case 5:
				PluginManager.SendAdXSaleEvent("38.99", "USD");
				break;
		}
	}

	#region Utilities
	/// <summary>
	/// Empties the row queue, puts the next block back at -20 and the gap at its base, and seeds
	/// row positions when isFeverColor_Test is set.
	/// </summary>
	private void RemoveBearLineInfo()
	{
		lineInfoQueue.Clear();

		lastMapPosVector.z = -20.0f;

		comingObjInterval = bearNumInterval;

		if (isFeverColor_Test)
		{
			lastComingObjPos = (firstBearPos < 10f) ? 10f : firstBearPos;
			lastComingBubblePos = firstBearPos;
			moreInterval = 0.0f;
		}
	}
	#endregion

	#region Item
	public ItemUI itemUI;

	private void SetIngameItem(bool closeBtn)
	{
		if (!closeBtn)
		{
			itemUI.wildGogoBtn.SetActive(false);
			itemUI.gogoBombBtn.SetActive(false);
		}
		else
		{
			itemUI.wildGogoBtn.SetActive(_GD.I.equipItem[(int)ITEM_STATE.WILD_GOGO] > 0);
			itemUI.gogoBombBtn.SetActive(_GD.I.equipItem[(int)ITEM_STATE.GOGO_BOMB] > 0);
		}
	}

	/// <summary>
	/// Seven lane slots, null when empty; the active ones lie in the lineNumStart to lineNumMax
	/// range.
	/// </summary>
	public UnityEngine.GameObject[] lineObjs;

	/// <summary>
	/// Many guards compare playerState by enum order, so reordering PLAYER_STATE changes which
	/// actions are allowed.
	/// </summary>
	public PLAYER_STATE playerState;

	/// <summary>
	/// Resets coins and skill flags and applies the equipped items; the tutorial hides the item
	/// buttons.
	/// </summary>
	private void ResetItemValue()
	{
		coinCount = 0;
		skillActiveReady = new bool[_GD.I.CHAR_COUNT];
		skillActive = new bool[_GD.I.CHAR_COUNT];

		for (int i = 0; i < _GD.I.CHAR_COUNT; i++)
		{
			skillActiveReady[i] = false;
			skillActive[i] = false;
		}

		if (_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0)
		{
			SetIngameItem(false);
		}
		else
		{
			itemUI.paintBubbleBtn.SetActive(_GD.I.equipItem[(int)ITEM_STATE.PAINT_BUBBLE] > 0);

			if (_GD.I.equipItem[(int)ITEM_STATE.FEVER_PLUS] > 0)
			{
				itemMoreFever = itemUI.moreFever;
				itemUI.feverPlusBtn.SetActive(true);
			}
			else
			{
				itemMoreFever = 0;
				itemUI.feverPlusBtn.SetActive(false);
			}

			if (_GD.I.equipItem[(int)ITEM_STATE.SHIELD] > 0)
			{
				shield = itemUI.useShieldMax;
				itemUI.shieldBtn.SetActive(true);
				itemUI.shieldBtnLabel.text = shield.ToString();
			}
			else
			{
				itemUI.shieldBtn.SetActive(false);
			}
			itemUI.itemBtnGrid.sorted = true;
			itemUI.itemBtnGrid.Reposition();
		}
	}

	/// <summary>
	/// crash starts at AFTER, so the first tick dequeues the first row.
	/// </summary>
	private void ResetPlayerValue()
	{
		eLineMove = LINE_MOVE.NONE;
		playerController.position = Vector3.zero;
		cameraMove.Reset();

		targetPos = 0f;

		bearRotAngleY = 0f;

		bearRot = BEAR_ROT.NONE;

		skillTouchGuideParent.SetActive(false);

		isBlink = false;

		touchGuideParent.SetActive(false);

		isBlinkFever = false;

		comboNum = 0;

		comboTotalNum = 0;

		comboStep = 0;

		feverReady = false;

		comboSpeed = 0;

		isReadyCombo = false;

		crash = CRASH.AFTER;

		prevLeftPos = -1;

		prevRightPos = -1;
	}

	private UnityEngine.Vector3 oddOffset = Vector3.zero;
	private UnityEngine.Vector3 oddOffsetLocal = Vector3.zero;
	/// <summary>
	/// Applies the current curve at once, sets the parity offset, resets both schedule indexes,
	/// hides the backgrounds and resets the shuffle pool to 0 through 4.
	/// </summary>
	private void ResetMapValue()
	{
		realGameLevel = currGameLevel = gameLevel;

		float offX = (int)mapCurves[mapCurveIndex].side * sideRatioCurve;
		float offY = (int)mapCurves[mapCurveIndex].updown * updownRatioCurve;
		curveShaderManager.SetShaderOffsetOnce(new Vector2(offX, offY));

		SetOddPos();

		fxParent.position = new Vector3(oddOffset.x, fxParent.position.y, fxParent.position.z);

		anyMapIndex = 0;
		anyMapRealIndex = 0;

		for (int i = 0; i < 4; i++)
		{
			backgroundPlane[i].SetActive(false);

			if (flingFx_Test)
			{
				flingFx[i].SetActive(false);
			}
		}

		for (int i = 0; i < uiBtnNumMax; i++)
		{
			comingObjShufflePool[i] = i;
		}
	}

	/// <summary>
	/// Costumes of these six characters add seconds to timeMax. The tutorial starts at 20 s, other
	/// runs at the full time.
	/// </summary>
	private void ResetUIValue()
	{
		int costumeBonusTime = 0;

		int slot;
		int tempStartingMember;
		int tempStartingCostume;

		for (slot = 0; slot < uiBtnNumMax; slot++)
		{
			tempStartingMember = _GD.I.run_startingMember[slot];
			tempStartingCostume = _GD.I.run_startingCostume[slot];
			if (tempStartingCostume > 0)
			{
				switch (tempStartingMember)
				{
					case (int)CHAR_LIST.SAMMIE:
						costumeBonusTime += (int)_GD.I.C_Info[tempStartingMember].cos_Stat[tempStartingCostume];
						break;

					case (int)CHAR_LIST.BOING:
						costumeBonusTime += (int)_GD.I.C_Info[tempStartingMember].cos_Stat[tempStartingCostume];
						break;

					case (int)CHAR_LIST.MELON:
						costumeBonusTime += (int)_GD.I.C_Info[tempStartingMember].cos_Stat[tempStartingCostume];
						break;

					case (int)CHAR_LIST.HODI:
						costumeBonusTime += (int)_GD.I.C_Info[tempStartingMember].cos_Stat[tempStartingCostume];
						break;

					case (int)CHAR_LIST.DELPHY:
						costumeBonusTime += (int)_GD.I.C_Info[tempStartingMember].cos_Stat[tempStartingCostume];
						break;

					case (int)CHAR_LIST.OWLY:
						costumeBonusTime += (int)_GD.I.C_Info[tempStartingMember].cos_Stat[tempStartingCostume];
						break;
				}
			}
		}

		timeMax += costumeBonusTime;

		if (_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0)
		{
			currTime = 20.0f;
		}
		else
		{
			currTime = timeMax;
		}

		timeProgressBar.value = ((float)currTime / timeMax);
		timeLabel.text = ((int)((float)currTime)).ToString();
		timesUp = false;

		if (_GD.I.equipItem[(int)ITEM_STATE.CHECK_TIMEUP] > 0)
		{
			itemPlusTime = itemUI.timePlus;
		}
		else
		{
			itemPlusTime = 0f;
		}

		feverPhase = 0;
		currFeverbarFSM = feverbarFSM[(int)feverPhase];
		currFeverbarFSM.gameObject.SetActive(true);
		feverUsedNum = 0;

		playerMove.ResetValue();

		nextCheckMeter = checkPointMeter;
		newScoreLabel.text = playerMove.score.ToString("n0");
		meterLabel.text = playerMove.meter.ToString("n0") + "m";

		isPause = false;
	}

	/// <summary>
	/// Picks one of two run tracks and plays its intro.
	/// </summary>
	private void ResetSoundValue()
	{
		bgmIndex = UnityEngine.Random.Range(0, 2);

		BgmManager.Instance.IntroPlay((int)bgmIndex);
	}

	#endregion
}
