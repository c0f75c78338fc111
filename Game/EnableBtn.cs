using UnityEngine;

public class EnableBtn : MonoBehaviour {
	public UIButton targetBtn;
	
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Sets targetBtn.isEnabled back to true, the flag ManageBtn clears on click.
	/// </summary>
	void OnClick () {
		targetBtn.isEnabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
