// Replacement for NGUI's UIScrollView: holds the panel it scrolls (found on its object unless set).
// Finger dragging is not simulated, so there is no drag amount to move the content by and the momentum
// is always zero.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	UIPanel mPanel;

	public UIPanel panel
	{
		get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; }
		set { mPanel = value; }
	}

	public Vector3 currentMomentum { get { return Vector3.zero; } }

	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
	}

	public void ResetPosition()
	{
	}
}
