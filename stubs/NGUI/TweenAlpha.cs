// Replacement for NGUI's TweenAlpha: tweens the alpha of the widget or panel on its object from `from`
// to `to`.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float f)
	{
		UIRect r = GetComponent<UIRect>();
		if (r != null) r.alpha = from + (to - from) * f;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tw = Begin<TweenAlpha>(go, duration);
		UIRect r = go.GetComponent<UIRect>();
		tw.from = r != null ? r.alpha : 1f;
		tw.to = alpha;
		return tw;
	}
}
