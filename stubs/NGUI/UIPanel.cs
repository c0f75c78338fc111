// Replacement for NGUI's UIPanel: keeps its alpha and clip region (centre x,y and size z,w in the panel's
// local space; a zero size clips nothing). IsVisible tells whether a widget's position lies inside it.
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public Vector4 baseClipRegion;

	public override float alpha { get { return mAlpha; } set { mAlpha = value; } }

	public bool IsVisible(UIWidget w)
	{
		if (!w.gameObject.activeInHierarchy) return false;
		if (baseClipRegion.z <= 0 || baseClipRegion.w <= 0) return true;
		Vector3 p = transform.InverseTransformPoint(w.transform.position);
		return System.Math.Abs(p.x - baseClipRegion.x) <= baseClipRegion.z / 2 && System.Math.Abs(p.y - baseClipRegion.y) <= baseClipRegion.w / 2;
	}
}
