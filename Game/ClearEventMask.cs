/*
 * Clears the camera's event mask at start, so no layer receives its mouse events.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ClearEventMask : MonoBehaviour
{
	void Start()
	{
		camera.eventMask = 0;
	}
}
