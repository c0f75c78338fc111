using UnityEngine;
using System.Collections;

/// <summary>
/// Hides its own GameObject about 0.5 s after it is active. Update only runs while it is active.
/// </summary>
public class TempColControl : MonoBehaviour
{
	bool isWaiting = false;
	
	// Update is called once per frame
	void Update () 
	{
		if (gameObject.activeSelf) {
			if (!isWaiting){
				StartCoroutine (WaitTime());
			}
		}
	}
	
	IEnumerator WaitTime () 
	{
		isWaiting = true;
		yield return new WaitForSeconds (0.5f);
		
		if (gameObject.activeSelf) {
			isWaiting = false;
			gameObject.SetActive (false);
		}
	}

	// Deactivation stops the wait, so the next activation starts it again.
	void OnDisable ()
	{
		isWaiting = false;
	}

}
