using UnityEngine;

public class ManageBtn : MonoBehaviour {
	public ButtonControl tempBtn;
	UIPlayAnimation btnPlayAnimation;
	// Use this for initialization
	void Start () {
		// UIPlayAnimation is optional; without it OnClick only disables the button.
		btnPlayAnimation = GetComponent<UIPlayAnimation>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Plays the linked animation through tempBtn, then disables this button so further clicks are
	/// ignored until isEnabled is set again.
	/// </summary>
	void OnClick() {
		if(btnPlayAnimation != null) {
			tempBtn.AnimControl(btnPlayAnimation.target, btnPlayAnimation.clipName);
		}
		gameObject.GetComponent<UIButton>().isEnabled = false;
	}
}
