/*
 * Sets target active to state when called; a null target is skipped.
 */
using UnityEngine;

public class BtnActivate : MonoBehaviour {
	
	public GameObject target;
	public bool state = true;
	
	public void OnActivateTarget() {
		if(target != null) {
			NGUITools.SetActive(target, state);
		}
	}
}
