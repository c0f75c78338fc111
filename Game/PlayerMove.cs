/*
 * Moves the runner forward along z each frame, but only while the game is in INGAME_GO and not
 * paused. It turns distance into meters and score. SetMoveValue caches the forward speed from the
 * player state, the fly flag, combo speed, fever count, character count and the Toto bonus.
 * Because the speed is cached, every method that changes one of these inputs calls SetMoveValue
 * again.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerMove : MonoBehaviour {
	float currMoveSpeed;
	float speedBonus;
	float showDelta;
	/// <summary>
	/// Combo speed multipliers indexed by fever use count; the first fever weighs most (2 on Easy,
	/// 3 on Normal), and each later one weighs 0.5.
	/// </summary>
	float [] comboDeltaForEasy = {2f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f};
	float [] comboDeltaForNormal = {3f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f};
	/// <summary>
	/// Stays all zeros for any speed mode other than Easy or Normal, so combos then add no speed.
	/// </summary>
	float [] comboDelta = new float[10];
	float deltaMoveSpeed = 3f;
	float defaultSpeed = 28f;
	float comboRunSpeed = 120f;
	float luluFlySpeed = 70f;
	float totoSkillSpeed = 25f;
	
	ObscuredFloat vMeter = 0f;
	ObscuredInt nextCheckMeter = 0;
	
	float flyHeight = 5f;
	float groundHeight = 0f;
	
	public ObscuredInt meter = 0;
	public ObscuredInt score = 0;
	
	
	public bool isToto = false;
	
	bool isLuluFly = false;
	bool isFly;
	
	void Start() {
		switch(_GD.I.run_modeSpeed) {
		case (int)MODE_SPEED.EASY:
			comboDelta = new float[comboDeltaForEasy.Length];
			comboDelta = comboDeltaForEasy;
			break;
		case (int)MODE_SPEED.NORMAL:
			comboDelta = new float[comboDeltaForNormal.Length];
			comboDelta = comboDeltaForNormal;
			break;
		}
	}
	
	void Update() {
		if(GameManager.Instance.gameStage != GAME_STAGE.INGAME_GO || GameManager.Instance.isPause) {
			return;
		}
		
		Move();
	}

	public void ResetValue() {
		isLuluFly = false;
		isToto = false;
		vMeter = 0f;
		meter = 0;
		nextCheckMeter = 0;
		score = 0;
	}
	
	public void SetDefaultSpeedByMap(int mapIndex) {
		defaultSpeed = GameManager.Instance.anyMapsAt1000M[mapIndex].defaultSpeed;
		
		SetMoveValue();
	}
	
	public void SetMoveValue() {
		
		
		// States whose enum values lie from COMBO_RUN to COIN_RUN, inclusive, all use the fixed
		// combo run speed and skip the bonuses below.
		if((int)GameManager.Instance.playerState >= ((int)PLAYER_STATE.COMBO_RUN) && 
			(int)GameManager.Instance.playerState <= ((int)PLAYER_STATE.COIN_RUN))
		{
			currMoveSpeed = comboRunSpeed;
		}
		else if(isFly) {
			currMoveSpeed = luluFlySpeed;
		}
		else {
			speedBonus = 0;
			
			// feverUsedNum is capped at the last table slot, so ten or more fevers all use
			// comboDelta[9].
			int deltaindex = GameManager.Instance.feverUsedNum >= comboDelta.Length ? 
						comboDelta.Length - 1 : GameManager.Instance.feverUsedNum;
			
			speedBonus += (int)GameManager.Instance.comboSpeed * comboDelta[deltaindex];
			
			showDelta = speedBonus;
			
			// Example on Normal with no fever, comboSpeed 2 and 3 characters: 2*3 + (3-1)*3 = 12,
			// so the speed is 28 + 12 = 40, or 65 with Toto.
			speedBonus += ((int)GameManager.Instance.characterCount - 1) * deltaMoveSpeed;
			
			currMoveSpeed = defaultSpeed + speedBonus + (isToto ? totoSkillSpeed : 0);
		}
	}
	
	public void ApplyTotoSpeed(bool apply) {
		isToto = apply;
		SetMoveValue();
	}
	
	public void ApplyLuluFly(bool apply) {
		if(apply) {
			isFly = true;
			isLuluFly = true;
		}
		else {
			// isLuluFly stays true, so Move still brings the runner down before the flight counts
			// as over.
			isFly = false;
		}
		
		SetMoveValue();
	}
	
	void Move() {
		float currHeight = 0.0f;
		if(isLuluFly) {
			
			if(isFly) {
				// Lerp with t = 1 returns the target height, so the runner moves to the flying or
				// ground height in a single frame.
				currHeight = Mathf.Lerp(transform.position.y, flyHeight, 1.0f);
			}
			else {
				currHeight = Mathf.Lerp(transform.position.y, groundHeight, 1.0f);
				
				// The ground height is 0, so the landing ends on the first descending frame and
				// AddLuluAfterLuluFlying is called once.
				if(currHeight == 0) {
					isLuluFly = false;
				}
			}
			
			transform.position = new Vector3( transform.position.x, currHeight, transform.position.z);
			
			if(isLuluFly == false) {
				GameManager.Instance.AddLuluAfterLuluFlying();
			}
		}
		
		
		float frameMoveValue = 0.0f;
		frameMoveValue = Time.deltaTime * currMoveSpeed;
			
		transform.position = new Vector3( transform.position.x, transform.position.y,
			transform.position.z + frameMoveValue);
			
		vMeter += frameMoveValue;
		
		// Only whole units move into meter, and each one is worth 10 score; the fraction stays in
		// vMeter. For example, speed 40 at 0.05 s adds 2.0, giving 2 meters and 20 score.
		int vMeterInt = (int)vMeter;
		
	 	if(vMeterInt > 0) {
	 		score += vMeterInt * 10;
			meter += vMeterInt;
			vMeter -= vMeterInt;
	 	}
		
		// At most one milestone is awarded per frame; the index moves past it so it is never
		// awarded again.
		if(nextCheckMeter < _GD.I.nextMeter.Length && meter > _GD.I.nextMeter[nextCheckMeter]) {
			score += _GD.I.meterScore[nextCheckMeter];
			GameManager.Instance.scoreplusPopupLabel.text = _GD.I.meterScore[nextCheckMeter].ToString("n0");
			GameManager.Instance.scoreplusPopupFSM.Fsm.Event("SCOREPLUS");
			nextCheckMeter++;
		}
	}
}
