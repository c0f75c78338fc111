// Replacement for NGUI's UIPlayAnimation (the game's variant with a public OnClick_Event): a click plays
// clipName on the target Animation (first activating the target if enableThenPlay), then runs the
// onFinished handlers; the stand-in's clips take no time, so they end at once.
using System.Collections.Generic;
using UnityEngine;

public class UIPlayAnimation : MonoBehaviour
{
	public Animation target;
	public string clipName;
	public bool enableThenPlay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	void OnClick()
	{
		Play();
	}

	public void OnClick_Event()
	{
		Play();
	}

	void Play()
	{
		if (target == null) return;
		if (!target.gameObject.activeInHierarchy)
		{
			if (!enableThenPlay) return;
			NGUITools.SetActive(target.gameObject, true);
		}
		target.Play(clipName);
		EventDelegate.Execute(onFinished);
	}
}
