/*
 * Start keeps the app running in the background. SetReadyLoad loads the Login scene at once. The
 * LoadNextScene coroutine preloads it but holds activation, checking every 0.1 seconds, until
 * readyNextScene is true.
 */
using UnityEngine;
using System.Collections;

public class ToastManager : MonoBehaviour {
	private bool	readyNextScene = false;
	private string	nextSceneName = "Login";
	
	// Use this for initialization
	void Start () {
		Application.runInBackground = true;
	}
	
	
	IEnumerator LoadNextScene() {
		readyNextScene = false;
		
		AsyncOperation async = Application.LoadLevelAsync(nextSceneName);
		async.allowSceneActivation = false;
		
		while(!readyNextScene) {
			yield return new WaitForSeconds(0.1f);
		}
		
		async.allowSceneActivation = true;
	}
	
	public void SetReadyLoad() {
		Application.LoadLevel(nextSceneName);
	}
}
