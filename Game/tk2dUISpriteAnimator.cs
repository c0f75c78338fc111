using UnityEngine;

[AddComponentMenu("2D Toolkit/UI/Core/tk2dUISpriteAnimator")]
public class tk2dUISpriteAnimator : tk2dSpriteAnimator {
	// use LateUpdate to ensure that all changes to UI have been caught
	public override void LateUpdate() {
		// Advances with UI time, so sprite animations keep playing even when the game's timeScale
		// is near zero.
		UpdateAnimation(tk2dUITime.deltaTime);
	}
}
