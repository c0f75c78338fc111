/*
 * AfterMove hides the bottom buttons first, then this panel's own object.
 */
using UnityEngine;

public class PanelActivation : MonoBehaviour {
	public GameObject bottomBtns;
	
	public void AfterMove() {
	
		bottomBtns.SetActive(false);
		gameObject.SetActive(false);
	}
}
