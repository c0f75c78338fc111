using UnityEngine;

public class SkillButton : MonoBehaviour {
	public GameObject foreground;
	
	UISlider slider;
	float coolTime;
	
	public float coolTimeMax = 0.5f;
	// Use this for initialization
	void Start () {
		slider = GetComponent<UISlider>();

		foreground.SetActive(false);
	}

	/// <summary>
	/// Usable once the cooldown is at or below zero (a new button starts there); a successful
	/// check restarts it from coolTimeMax.
	/// </summary>
	public bool IsUseSkill() {
		if(coolTime <= 0) {
			coolTime = coolTimeMax;
			return true;
		} else {
			return false;
		}
	}
	
	public bool isFire() {
		return foreground.activeSelf;
	}
	
	public void Fire(float skillTime) {
		// Replaces coolTimeMax with skillTime, so later resets use that duration. skillTime must
		// not be zero, since Update divides by it.
		coolTime = coolTimeMax = skillTime;

		foreground.SetActive(true);
	}
	public void FireOff() {
		if(foreground.activeSelf) {
			foreground.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(foreground.activeSelf) {
			coolTime -= Time.deltaTime;

			// The slider fills from 0 to 1 as the cooldown runs out: 1.5 s left of 2 s shows 0.25.
			slider.sliderValue = 1 - (coolTime/coolTimeMax);
			
			if(coolTime < 0) {
				foreground.SetActive(false);
			}
		}
	}
}
