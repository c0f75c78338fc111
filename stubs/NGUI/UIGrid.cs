// Replacement for NGUI's UIGrid: Reposition lays the active children out on one line, cellWidth apart
// left to right (Horizontal) or cellHeight apart top to bottom (Vertical), in child order or sorted by
// name.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;

	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform t in transform.children)
			if (t.gameObject.activeSelf) list.Add(t);
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < list.Count; i++)
		{
			float z = list[i].localPosition.z;
			list[i].localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * i, 0, z)
				: new Vector3(0, -cellHeight * i, z);
		}
	}
}
