// Replacement for NGUI's UITweener: the base of the tweens. While enabled it moves its factor from 0 to 1
// (or back when played in reverse) over duration seconds of scaled time, eased by method, and samples the
// tweened value; Once stops at the end (disabling itself and running onFinished), Loop starts over,
// PingPong turns round.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : UIWidgetContainer
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	float mDirection = 1f;

	void Update()
	{
		mFactor += (duration > 0 ? Time.deltaTime / duration : 1f) * mDirection;
		bool finished = false;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
			else if (mFactor < 0f) mFactor += (float)System.Math.Ceiling(-mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -mDirection; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = -mDirection; }
		}
		else if ((mDirection > 0 && mFactor >= 1f) || (mDirection < 0 && mFactor <= 0f))
		{
			mFactor = mDirection > 0 ? 1f : 0f;
			finished = true;
		}
		Sample(mFactor);
		if (finished)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	void Sample(float factor)
	{
		float f = factor;
		if (method == Method.EaseIn) f = 1f - (float)System.Math.Cos(factor * System.Math.PI / 2);
		else if (method == Method.EaseOut) f = (float)System.Math.Sin(factor * System.Math.PI / 2);
		else if (method == Method.EaseInOut) f = (1f - (float)System.Math.Cos(factor * System.Math.PI)) / 2f;
		OnUpdate(f);
	}

	/// <summary>Sets the tweened value for the eased factor (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float factor);

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>Gets or adds the tween on go and starts it forward from the beginning; the caller then
	/// sets from/to. A zero duration jumps to the end at the first update.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tw = go.GetComponent<T>();
		if (tw == null) tw = go.AddComponent<T>();
		tw.duration = duration;
		tw.mFactor = 0f;
		tw.Play(true);
		return tw;
	}
}
