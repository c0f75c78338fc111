// Stand-in for Unity's trigger contacts (physics engine not rebuilt): once a frame, two active box
// colliders, one of them a trigger, whose boxes (center and size times the object's scale, around its
// world position; rotation ignored) start to overlap send OnTriggerEnter(the other collider) to the
// scripts of both objects. A pair counts again only after it has come apart.
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Triggers
	{
		static readonly HashSet<KeyValuePair<BoxCollider, BoxCollider>> touching = new HashSet<KeyValuePair<BoxCollider, BoxCollider>>();

		internal static void Reset() { touching.Clear(); }

		internal static void Step()
		{
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (GameObject go in StubEngine.Objects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is BoxCollider && !c.destroyed && ((BoxCollider)c).enabled) boxes.Add((BoxCollider)c);
			HashSet<KeyValuePair<BoxCollider, BoxCollider>> now = new HashSet<KeyValuePair<BoxCollider, BoxCollider>>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					if ((!a.isTrigger && !b.isTrigger) || !Overlap(a, b)) continue;
					KeyValuePair<BoxCollider, BoxCollider> pair = new KeyValuePair<BoxCollider, BoxCollider>(a, b);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					a.gameObject.Send("OnTriggerEnter", b, false);
					b.gameObject.Send("OnTriggerEnter", a, false);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 ca = a.transform.TransformPoint(a.center), cb = b.transform.TransformPoint(b.center);
			Vector3 sa = Vector3.Scale(a.size, a.transform.localScale), sb = Vector3.Scale(b.size, b.transform.localScale);
			return System.Math.Abs(ca.x - cb.x) * 2 < sa.x + sb.x
				&& System.Math.Abs(ca.y - cb.y) * 2 < sa.y + sb.y
				&& System.Math.Abs(ca.z - cb.z) * 2 < sa.z + sb.z;
		}
	}
}
