// Replacement for NGUI's UIWidget: a drawn UI element keeping its colour (alpha in color.a). Nothing is
// drawn; MakePixelPerfect snaps the widget's local position to whole pixels.
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color = new Color(1, 1, 1, 1);

	public override float alpha { get { return color.a; } set { color.a = value; } }

	public void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3((float)System.Math.Round(p.x), (float)System.Math.Round(p.y), p.z);
	}
}
