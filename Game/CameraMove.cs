using UnityEngine;

/// <summary>
/// The in-game camera. Reset puts it back where it stood when the scene started.
/// </summary>
public class CameraMove : MonoBehaviour
{
	Vector3 startPosition;

	void Awake()
	{
		startPosition = transform.localPosition;
	}

	public void Reset()
	{
		transform.localPosition = startPosition;
	}
}
