/*
 * Sends any trigger collider tagged "coin" to GameManager.UnspawnCoin; Start also caches the
 * parent transform and its Animation.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour {
	Transform parentTrans;
	Animation  playerAni;

	void Start() {
		parentTrans = transform.parent;
		playerAni = parentTrans.animation;
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "coin") {
			GameManager.Instance.UnspawnCoin(other.gameObject);
		}
	}
}
