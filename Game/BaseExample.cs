/*
 * Detects single-finger swipes and logs their direction to the console. Update runs
 * SwipeInputTouch every frame. It stores the start position when a lone touch begins. When that
 * touch ends, it turns the start-to-end offset into a unit vector and tests it against four
 * direction bands. With two fingers down it measures the distance between them instead.
 */
using UnityEngine;

public class BaseExample : MonoBehaviour
{
	private float _nowTouchDistance;
	private float _oldTouchDistance;
	/// <summary>
	/// Kept across frames: written on the Began frame and read on a later Ended frame, so one swipe
	/// spans many Update calls.
	/// </summary>
	private Vector2 _firstPressPos = Vector2.zero;
	private Vector2 _secondPressPos = Vector2.zero;
	private Vector2 _currentSwipe = Vector2.zero;

	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{	
		SwipeInputTouch();
	}
	
	private void SwipeInputTouch()
	{
		// Only exactly one touch counts. A finger lifted while a second is still down falls into
		// the two-touch branch and is never classified.
		if(Input.touches.Length == 1) {
			Touch touch = Input.GetTouch(0);

			// touch began 
			if(touch.phase == TouchPhase.Began) {
				_firstPressPos = new Vector2(touch.position.x, touch.position.y);
			}
			
			// touch end
			if(touch.phase == TouchPhase.Ended) {
				_secondPressPos = new Vector2(touch.position.x, touch.position.y);

				_currentSwipe = new Vector3(_secondPressPos.x - _firstPressPos.x, _secondPressPos.y - _firstPressPos.y);
				// Example: press at (100,100) and release at (160,400) give (60,300), which
				// normalizes to about (0.196, 0.981), an up swipe. A tap with no movement leaves
				// (0,0), which fails every strict test below, so nothing is logged.
				_currentSwipe.Normalize();
			
				// up swipe detection
				if (_currentSwipe.y > 0f && _currentSwipe.x > -0.5f && _currentSwipe.x < 0.5f) {
					Debug.Log ("up swipe");
				}
				
				// down swipe detection
				if (_currentSwipe.y < 0f && _currentSwipe.x > -0.5f && _currentSwipe.x < 0.5f) {
					Debug.Log ("down swipe");
				}
				
				// left swipe
				if (_currentSwipe.x < 0f && _currentSwipe.y > -0.5f && _currentSwipe.y < 0.5f) {
					Debug.Log ("left swipe");
				}
				
				// right swipe
				if (_currentSwipe.x > 0f && _currentSwipe.y > -0.5f && _currentSwipe.y < 0.5f) {
					Debug.Log ("right swipe");
				}
			}
		}
		//if there are two touches
		else if (Input.touches.Length == 2) {

			//calculate distance 
			_nowTouchDistance = Vector2.Distance (Input.touches[0].position, Input.touches[1].position);
			
			// update old distance 
			_oldTouchDistance = _nowTouchDistance;
		}
	}
	
	// For debugging in the Unity Editor only
	private void SwipeInputMouse()
	{
		// mouse left click event
		if (Input.GetMouseButtonDown(0)) {
			_firstPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		}
		
		// release left click event
		if (Input.GetMouseButtonUp(0)) {
			_secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			
			_currentSwipe = new Vector2(_secondPressPos.x - _firstPressPos.x, _secondPressPos.y - _firstPressPos.y);
			
			// normalize
			_currentSwipe.Normalize();
			
			// up swipe detection
			if (_currentSwipe.y > 0f && _currentSwipe.x > -0.5f && _currentSwipe.x < 0.5f) {
				Debug.Log ("up swipe");
			}
			
			// down swipe detection
			if (_currentSwipe.y < 0f && _currentSwipe.x > -0.5f && _currentSwipe.x < 0.5f) {
				Debug.Log ("down swipe");
			}
			
			// left swipe
			if (_currentSwipe.x < 0f && _currentSwipe.y > -0.5f && _currentSwipe.y < 0.5f) {
				Debug.Log ("left swipe");
			}
			
			// right swipe
			if (_currentSwipe.x > 0f && _currentSwipe.y > -0.5f && _currentSwipe.y < 0.5f) {
				Debug.Log ("right swipe");
			}
		}
	}
}
