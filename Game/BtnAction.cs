using UnityEngine;

public class BtnAction : MonoBehaviour {
	public PanelControl panelControl;
	
	public GameObject activeFog;

	UIPlayAnimation uiBtnPlayAnim;
	// Use this for initialization
	
	void Start () {
		uiBtnPlayAnim = GetComponent<UIPlayAnimation>();
	}
	
	/// <summary>
	/// Without UIPlayAnimation the click does nothing; the fog is recorded as current before it is
	/// shown.
	/// </summary>
	void OnClick () {
		if(uiBtnPlayAnim != null) {
			panelControl.AnimAction(uiBtnPlayAnim.target);
			panelControl.currentFog = activeFog;
			NGUITools.SetActive(activeFog, true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
