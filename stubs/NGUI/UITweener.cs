// Replacement for NGUI's UITweener: the base of the tweens. While enabled it moves its factor from 0 to 1
// over duration seconds of scaled time, eased by method, and samples the tweened value; Once stops at the
// end (disabling itself and running onFinished), Loop starts over.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : UIWidgetContainer
{
	public enum Method { Linear, EaseInOut }
	public enum Style { Once, Loop }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;

	void Update()
	{
		mFactor += duration > 0 ? Time.deltaTime / duration : 1f;
		bool finished = false;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
		}
		else if (mFactor >= 1f)
		{
			mFactor = 1f;
			finished = true;
		}
		OnUpdate(method == Method.EaseInOut ? (1f - (float)System.Math.Cos(mFactor * System.Math.PI)) / 2f : mFactor);
		if (finished)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	/// <summary>Sets the tweened value for the eased factor (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float factor);

	/// <summary>Gets or adds the tween on go and starts it forward from the beginning; the caller then
	/// sets from/to. A zero duration jumps to the end at the first update.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tw = go.GetComponent<T>();
		if (tw == null) tw = go.AddComponent<T>();
		tw.duration = duration;
		tw.mFactor = 0f;
		tw.enabled = true;
		return tw;
	}
}
