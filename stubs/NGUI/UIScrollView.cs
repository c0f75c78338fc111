// Replacement for NGUI's UIScrollView: holds the panel it scrolls (found on its object unless set) and
// its drag amount (0..1 per axis) and momentum. Finger dragging is not simulated, so the momentum stays
// what ResetPosition leaves: zero.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	UIPanel mPanel;
	Vector2 mDragAmount;
	Vector3 mMomentum;

	public UIPanel panel
	{
		get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; }
		set { mPanel = value; }
	}

	public Vector3 currentMomentum { get { return mMomentum; } }

	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		mDragAmount = new Vector2(x, y);
	}

	public void ResetPosition()
	{
		SetDragAmount(0, 0, false);
		mMomentum = Vector3.zero;
	}
}
