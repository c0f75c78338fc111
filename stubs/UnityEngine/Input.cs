// Stand-in for Unity's Input, Touch, TouchPhase and KeyCode (engine not rebuilt): touches, the mouse and
// keys as the driver (StubEngine.Tap/Swipe/PressKey) queued them for the coming frames, one state a frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { A = 97, B = 98, C = 99, V = 118, X = 120, Z = 122, Escape = 27, RightArrow = 275, LeftArrow = 276 }

	public struct Touch
	{
		internal int finger;
		internal Vector2 pos, delta;
		internal float dt;
		internal TouchPhase touchPhase;

		public int fingerId { get { return finger; } }
		public Vector2 position { get { return pos; } }
		public Vector2 deltaPosition { get { return delta; } }
		public float deltaTime { get { return dt; } }
		public TouchPhase phase { get { return touchPhase; } }
	}

	public static class Input
	{
		class FrameInput { public Touch[] touches = new Touch[0]; public KeyCode? key; }

		static readonly Queue<FrameInput> queue = new Queue<FrameInput>();
		static FrameInput now = new FrameInput();
		static Vector3 mouse;
		static bool mouseHeld;

		internal static void Queue(TouchPhase phase, Vector2 position, Vector2 delta)
		{
			Touch t = new Touch { finger = 0, pos = position, delta = delta, dt = StubEngine.FrameTime, touchPhase = phase };
			queue.Enqueue(new FrameInput { touches = new[] { t } });
		}

		internal static void QueueKey(KeyCode key) { queue.Enqueue(new FrameInput { key = key }); }

		internal static void NextFrame()
		{
			now = queue.Count > 0 ? queue.Dequeue() : new FrameInput();
			if (now.touches.Length > 0)
			{
				Touch t = now.touches[0];
				mouse = new Vector3(t.pos.x, t.pos.y, 0);
				mouseHeld = t.touchPhase != TouchPhase.Ended;
			}
		}

		internal static void Reset() { queue.Clear(); now = new FrameInput(); mouse = Vector3.zero; mouseHeld = false; }

		public static int touchCount { get { return now.touches.Length; } }
		public static Touch[] touches { get { return (Touch[])now.touches.Clone(); } }
		public static Touch GetTouch(int index) { return now.touches[index]; }
		public static Vector3 mousePosition { get { return mouse; } }

		static TouchPhase? Phase { get { return now.touches.Length > 0 ? now.touches[0].touchPhase : (TouchPhase?)null; } }
		/// <summary>
		/// Only button 0 is ever reported, and it is driven by the queued touch, unlike Unity's
		/// real mouse buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && Phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Phase == TouchPhase.Ended; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }

		public static bool GetKeyDown(KeyCode key) { return now.key == key; }
		/// <summary>
		/// GetKey is true only on the one frame the key was queued, like GetKeyDown, whereas
		/// Unity's GetKey stays true on every frame the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return now.key == key; }
	}
}
