/*
 * Builds and runs the in-game bottom bar of character skill buttons. Init stores the GameManager
 * and computes each button's skill stack count, then SetBottomBtn gives each button its sprite,
 * stack label, outline colour and skill-name sprite. It also fills _GD.I.charBtnPosNum, which maps
 * a character index to its button position; the skill bar uses that map to find which button's
 * timer and stack to spend. Button clicks and keyboard shortcuts turn a button position into a
 * character index and pass it to GameManager.ClickButton. While the tutorial condition holds
 * (ingameTutoTotal set and ingameTutoTotalComplete zero), button i stands for character i;
 * otherwise it stands for run_startingMember[i].
 */
using UnityEngine;


public class IngameUiManager : MonoBehaviour {
    private GameManager _gameManager;
    
    public UISprite[] btnSprtie;
    public UISprite[] btnOutlineSprite;
    public UISprite[] btnSkillNameSprite;
    public Color[] charColor;
    public UILabel[] btnStackLabel;
    public TweenScale[] btnScale;
    /// <summary>
    /// Remaining skill stacks, indexed by button position rather than by character; Init rebuilds
    /// it.
    /// </summary>
    public int[] btnStackNum;
    
    [SerializeField] UISprite skillBarIconSprite;
    [SerializeField] UISprite skillBarNameSprite;
    [SerializeField] UILabel skillBarStackLabel;
    [SerializeField] UISprite skillBarOutlineColor;
    [SerializeField] bool skillBarActive;
    /// <summary>
    /// A character index, not a button position; UseSkillBar turns it into a button through
    /// charBtnPosNum.
    /// </summary>
    [SerializeField] int currSkillCharNum;
    /// <summary>
    /// Indexed by button position; each entry counts down in seconds while the bar is active.
    /// </summary>
    [SerializeField] float[] skillBarTime;

    /// <summary>
    /// Must run before the keyboard shortcuts in Update are used, because they call methods on
    /// _gameManager.
    /// </summary>
    public void Init(GameManager gameManager) {
        _gameManager = gameManager;
        InitBtnStackNum();
    }

    private void Update() {
        // Runs before the editor check, so the skill bar keeps ticking even when the keyboard
        // shortcuts are off.
        UseSkillBar();
        if (!PluginManager.Instance.Check_Editor_Play())
            return;

        // The else-if chain handles at most one shortcut per frame, checked in this order, so
        // pressing Z and X together only fires button 0.
        if (Input.GetKey(KeyCode.Z) && Input.GetKeyDown(KeyCode.Z)) {
            ClickButton0();
        }
        else if (Input.GetKey(KeyCode.X) && Input.GetKeyDown(KeyCode.X)){
            ClickButton1();
        }
        else if (Input.GetKey(KeyCode.C) && Input.GetKeyDown(KeyCode.C)){
            ClickButton2();
        }
        else if (Input.GetKey(KeyCode.V) && Input.GetKeyDown(KeyCode.V)){
            ClickButton3();
        }
        else if (Input.GetKey(KeyCode.B) && Input.GetKeyDown(KeyCode.B)){
            ClickButton4();
        }
        else if (Input.GetKey(KeyCode.LeftArrow) && Input.GetKeyDown(KeyCode.LeftArrow)){
            _gameManager.LineMoveLeft();
        }
        else if (Input.GetKey(KeyCode.RightArrow) && Input.GetKeyDown(KeyCode.RightArrow)){
            _gameManager.LineMoveRight();
        }
    }

    private void InitBtnStackNum() {
        // One entry per starting member; SetBottomBtn reads btnStackNum[i] for each sprite slot,
        // so btnSprtie must not be longer than run_startingMember.
        btnStackNum = new int[_GD.I.run_startingMember.Length];
        // An equipped SKILL_PLUS item adds one stack to every button.
        bool usedSkillPlus = _GD.I.equipItem[(int)ITEM_STATE.SKILL_PLUS] > 0 ? true : false;

        for (int i = 0; i < btnStackNum.Length; i++ ) {
            // In the tutorial every button gets exactly one stack, whatever the level, items or
            // costumes.
            if (_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0) {
                btnStackNum[i] = 1;
            }
            else {
                int character_Index = _GD.I.run_startingMember[i];
                int char_Lv = (int)_UD.I.myCharLv[character_Index];
                // Base count comes from the character's skill_Count at its current level; for
                // example, skill_Count 3 with SKILL_PLUS and a costume stat of 2 gives 3 + 1 + 2 =
                // 6 stacks.
                btnStackNum[i] = (int)_GD.I.C_Info[character_Index].skill_Count[char_Lv];  //make base skill stack
                if (usedSkillPlus) {
                    btnStackNum[i]++;   //plus item_effect
                }
                int cos_Amount = 0;
                int costume_Index = _GD.I.run_startingCostume[i];
                // Only RABBIT, BEAR and DOG get a costume bonus; any other character keeps
                // cos_Amount at 0.
                switch (character_Index) {
                    case (int)CHAR_INDEX.RABBIT:
                        cos_Amount += (int)_GD.I.C_Info[character_Index].cos_Stat[costume_Index];
                        break;
                    case (int)CHAR_INDEX.BEAR:
                        cos_Amount += (int)_GD.I.C_Info[character_Index].cos_Stat[costume_Index];
                        break;
                    case (int)CHAR_INDEX.DOG:
                        cos_Amount += (int)_GD.I.C_Info[character_Index].cos_Stat[costume_Index];
                        break;
                }
                btnStackNum[i] += cos_Amount;
            }
        }

        SetBottomBtn();
    }

    private void SetBottomBtn() {
        for (int i = 0; i < btnSprtie.Length; i++) {
            if (_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0) {
                btnSprtie[i].spriteName = (string)_GD.I.C_Info[i].sprite + "0_Btn";
                btnSprtie[i].MakePixelPerfect();
                // In the tutorial the map is the identity, so character i sits on button i.
                _GD.I.charBtnPosNum[i] = i;
            }
            else {
                btnSprtie[i].spriteName = (string)_GD.I.C_Info[_GD.I.run_startingMember[i]].sprite + "0_Btn";
                btnSprtie[i].MakePixelPerfect();
                // Records which button shows this starting member; UseSkillBar relies on this
                // entry.
                _GD.I.charBtnPosNum[_GD.I.run_startingMember[i]] = i;
            }
            SetBtnStackLabel(i);
            SetBtnOutlineColor(i);
        }
    }

    private void SetBtnOutlineColor(int btnNum) {
        // This first value is used only in the tutorial branch; the other branch reads the colour
        // from the starting member instead.
        int color_Index = (int)_GD.I.C_Info[btnNum].color;
        if (_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0) {
            btnOutlineSprite[btnNum].color = charColor[color_Index];
            btnSkillNameSprite[btnNum].spriteName = "Sk_" + (string)_GD.I.C_Info[btnNum].sprite + "0";
            btnSkillNameSprite[btnNum].MakePixelPerfect();
        }
        else {
            color_Index = (int)_GD.I.C_Info[_GD.I.run_startingMember[btnNum]].color;
            btnOutlineSprite[btnNum].color = charColor[color_Index];
            btnSkillNameSprite[btnNum].spriteName = "Sk_" + (string)_GD.I.C_Info[_GD.I.run_startingMember[btnNum]].sprite + "0";
            btnSkillNameSprite[btnNum].MakePixelPerfect();
        }
    }

    private void SetBtnStackLabel(int btnNum) {
        btnStackLabel[btnNum].text = btnStackNum[btnNum].ToString();
    }

    /// <summary>
    /// Stops a running bar without spending a stack, unlike the timeout in UseSkillBar.
    /// </summary>
    public void ChangeSkillBar(int charNum) {
        skillBarActive = false;
    }

    private void UseSkillBar() {
        if (!skillBarActive)
            return;

        // If character 3 sits on button 1, the bar counts down skillBarTime[1] and later spends
        // from btnStackNum[1].
        int btnNum = _GD.I.charBtnPosNum[currSkillCharNum];
        skillBarTime[btnNum] -= Time.deltaTime;

        if (skillBarTime[btnNum] <= 0) {
            // The bar ends with the one stack it takes.
            skillBarActive = false;
            CalcuBtnStack(btnNum);
        }
    }

    public void CalcuBtnStack(int btnNum) {
        // Never goes below zero: a button already at 0 is decremented to -1 and then clamped back
        // to 0.
        btnStackNum[btnNum]--;
        if (btnStackNum[btnNum] <= 0) {
            btnStackNum[btnNum] = 0;
        }
        SetBtnStackLabel(btnNum);
    }

    /// <summary>
    /// Sends a character index, not a button number, to ClickButton; ClickButton1 to ClickButton4
    /// follow the same rule for their positions.
    /// </summary>
    public void ClickButton0() {
        if(_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0 ) {
            _gameManager.ClickButton(0);
        }
        else {
            _gameManager.ClickButton(_GD.I.run_startingMember[0]);
        }
    }
    public void ClickButton1() {
        if(_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0 ) {
            _gameManager.ClickButton(1);
        }
        else {
            _gameManager.ClickButton(_GD.I.run_startingMember[1]);
        }
    }
    public void ClickButton2() {
        if(_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0 ) {
            _gameManager.ClickButton(2);
        }
        else {
            _gameManager.ClickButton(_GD.I.run_startingMember[2]);
        }
    }
    public void ClickButton3() {
        if(_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0 ) {
            _gameManager.ClickButton(3);
        }
        else {
            _gameManager.ClickButton(_GD.I.run_startingMember[3]);
        }
    }
    public void ClickButton4() {
        if(_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0 ) {
            _gameManager.ClickButton(4);
        }
        else {
            _gameManager.ClickButton(_GD.I.run_startingMember[4]);
        }
    }

    /// <summary>
    /// Targets the last character the GameManager selected, or character 0 during the tutorial.
    /// </summary>
    public void ClickSkillBarBtn() {
        if(_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 0 ) {
            _gameManager.ClickButton(0);
        }
        else {
            _gameManager.ClickButton((int)_gameManager.lastSelectChar);
        }
    }

    /// <summary>
    /// The Gogo fever and shield buttons have no logic here and only forward to the GameManager.
    /// </summary>
    void ClickGogoBtn() {
        _gameManager.ClickBtnGogoFever();
    }

    void ClickShieldBtn() {
        _gameManager.ClickBtnShield();
    }
}
