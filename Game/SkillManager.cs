/*
 * Holds a GameManager reference and a current-skill index that starts at -1. The constructor
 * stores the manager and resets the index only when the manager is not null.
 */
using UnityEngine;

public class SkillManager {
	GameManager _gameManager;
	int currSkill = -1;

	public SkillManager(GameManager gameManager) {
		_gameManager = gameManager;
		SetSkillValue();
	}

	private void SetSkillValue() {
		if(_gameManager == null)
			return;

		currSkill = -1;
	}
	
	public void TakeSkill(int charNum) {
	}
	
	public void Speedup() {
	}

	public void FreezingTime() {
	}
	
	public void FreezingRun() {
	}

	public void ChangeToCoin() {
	}
	
	public void Combo(int ratio = 2) {
	}

	public void MirrorImage() {
	}

	public void Fly() {
	}
}
