/*
 * ShieldOn shows or hides the shield object. ShadowOn swaps the two shadow objects, so exactly one
 * of shadowOn and shadowOff is active.
 */
using UnityEngine;

public class ShadowEffect : MonoBehaviour {
	public GameObject shadowOff;
	public GameObject shadowOn;
	public GameObject shieldOn;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void ShieldOn(bool onShield) {
		if(onShield) {
			shieldOn.SetActive(true);
		}
		else {
			shieldOn.SetActive(false);
		}
	}
	
	public void ShadowOn(bool onShadow) {
		if(onShadow) {
			shadowOff.SetActive(false);
			shadowOn.SetActive(true);
		}
		else {
			shadowOff.SetActive(true);
			shadowOn.SetActive(false);
		}
	}
}
