// Replacement for 2D Toolkit's tk2dSpriteAnimator: loops a clip (sprite names in order, fps frames a
// second) by advancing its clock in LateUpdate (virtual: the game's tk2dUISpriteAnimator steps it with UI
// time instead). spriteName is the frame shown now.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string[] clipFrames = new string[0];
	public float fps = 30f;
	public float clipTime;

	public string spriteName { get { return clipFrames.Length == 0 ? null : clipFrames[(int)(clipTime * fps) % clipFrames.Length]; } }

	public virtual void LateUpdate()
	{
		UpdateAnimation(Time.deltaTime);
	}

	public void UpdateAnimation(float deltaTime)
	{
		clipTime += deltaTime;
	}
}
