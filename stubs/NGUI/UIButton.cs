// Replacement for NGUI's UIButton: on a click (OnClick) it runs its onClick handlers. A button takes
// clicks through its collider: isEnabled switches the collider (adding one if the object has none), so a
// disabled button is not clicked at all.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public bool isEnabled
	{
		get { return enabled && ClickCollider().enabled; }
		set { ClickCollider().enabled = value; }
	}

	Collider ClickCollider()
	{
		Collider c = GetComponent<Collider>();
		return c != null ? c : gameObject.AddComponent<BoxCollider>();
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}
