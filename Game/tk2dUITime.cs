/*
 * Tracks a UI frame delta that ignores time scale. Init seeds it, and Update must run once per
 * frame to refresh it.
 */
using UnityEngine;

public static class tk2dUITime {
	static double lastRealTime;
	static float _deltaTime = 0.016666668f;
	public static float deltaTime { get { return _deltaTime; } }

	public static void Init() {
		lastRealTime = Time.realtimeSinceStartup;
		_deltaTime = Time.maximumDeltaTime;
	}
	public static void Update() {
		float t = Time.realtimeSinceStartup;
		if (Time.timeScale < 0.001f) {
			// If timescale is too low, calculate deltaTime based on real time
			_deltaTime = Mathf.Min(1.0f/15.0f, (float)(t - lastRealTime));

		}
		else {
			// Dividing out timeScale recovers unscaled time, e.g. 0.008 s at scale 0.5 gives 0.016
			// s.
			_deltaTime = Time.deltaTime / Time.timeScale;
		}
		lastRealTime = t;
	}
}
