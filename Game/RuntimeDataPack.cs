/*
 * A plain runtime data holder for guide and tutorial flags, background timing, play mode, and the
 * per-run character, costume, item and button arrays.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class RuntimeDataPack {
	public bool activeChangeGuide;
	public bool activeSkillGuide;
	public bool tutorialActive;
	public bool onClickMainmenu;
	public bool showResultPanel;
	
	public bool onBackGround;
	public int onBackGroundTimeTick;
	public int BackGroundTimeLimit = 5;

	public int playModeIndex = (int)PLAY_MODE.COMPETITION;
	public ObscuredInt tutorialStep = (int)TUTORIAL_STEP.NONE;
	
	/// <summary>
	/// Starts in identity order 0 to 4; the other arrays start at all zeros.
	/// </summary>
	public int[] characterIndex = new int[5] { 0, 1, 2, 3, 4 };
	public int[] costumeIndex = new int[5];
	public int[] equipItem = new int[8];
	public int[] charBtnNumber = new int[5];
}
