/*
 * Immutable touch snapshot built either from explicit values or from a Unity Touch; private
 * setters fix every field at construction.
 */
using UnityEngine;

public struct tk2dUITouch {
	/// <summary>
	/// Chaining to this() zero-initialises the struct, so the auto-property setters can be used
	/// inside the constructor.
	/// </summary>
	public tk2dUITouch(TouchPhase _phase, int _fingerId, Vector2 _position, Vector2 _deltaPosition, float _deltaTime) : this() {
		phase = _phase;
		fingerId = _fingerId;
		position = _position;
		deltaPosition = _deltaPosition;
		deltaTime = _deltaTime;
	}

	public tk2dUITouch(Touch touch) : this() {
		phase = touch.phase;
		fingerId = touch.fingerId;
		position = touch.position;
		deltaPosition = touch.deltaPosition;
		deltaTime = touch.deltaTime;
	}

	public const int MOUSE_POINTER_FINGER_ID = 9999; // something unlikely for standard touch to pick
	public TouchPhase phase { get; private set; }
	public int fingerId { get; private set; }
	public Vector2 position { get; private set; }
	public Vector2 deltaPosition { get; private set; }
	public float deltaTime { get; private set; }

	public override string ToString() {
		return phase.ToString() + "," + fingerId + "," + position + "," + deltaPosition + "," + deltaTime;
	}
}
