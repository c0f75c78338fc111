// Replacement for the NGUI HUD Text add-on's HUDText: each Add shows the value as a child label in the
// given colour, kept for stayDuration seconds, then faded out over one second and removed.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
	const float FadeTime = 1f;

	class Entry
	{
		public UILabel label;
		public float alpha;
		public float fadeAt;
	}

	[System.NonSerialized] List<Entry> entries = new List<Entry>();

	public void Add(object obj, Color c, float stayDuration)
	{
		GameObject go = new GameObject("HUD " + obj);
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		Entry e = new Entry();
		e.label = go.AddComponent<UILabel>();
		e.label.text = obj.ToString();
		e.label.color = c;
		e.alpha = c.a;
		e.fadeAt = Time.time + stayDuration;
		entries.Add(e);
	}

	void Update()
	{
		foreach (Entry e in entries.ToArray())
		{
			float fade = Time.time - e.fadeAt;
			if (e.label != null && fade < FadeTime)
			{
				if (fade > 0) e.label.alpha = e.alpha * (1f - fade / FadeTime);
				continue;
			}
			if (e.label != null) Destroy(e.label.gameObject);
			entries.Remove(e);
		}
	}
}
