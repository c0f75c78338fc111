// Replacement for 2D Toolkit's tk2dSpriteAnimator: plays a clip (sprite names in order, fps frames a
// second, looping or holding the last frame) by advancing its clock in LateUpdate (virtual: the game's
// tk2dUISpriteAnimator steps it with UI time instead). spriteName is the frame shown now.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string[] clipFrames = new string[0];
	public float fps = 30f;
	public bool loop = true;
	public float clipTime;

	public int CurrentFrame
	{
		get
		{
			if (clipFrames.Length == 0) return 0;
			int f = (int)(clipTime * fps);
			return loop ? f % clipFrames.Length : System.Math.Min(f, clipFrames.Length - 1);
		}
	}

	public string spriteName { get { return clipFrames.Length == 0 ? null : clipFrames[CurrentFrame]; } }

	public virtual void LateUpdate()
	{
		UpdateAnimation(Time.deltaTime);
	}

	public void UpdateAnimation(float deltaTime)
	{
		clipTime += deltaTime;
	}
}
