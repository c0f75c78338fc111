// Stand-in for Unity's UnityEngine.Transform (engine not rebuilt): the parent/child hierarchy and local
// position, rotation and scale, with world position/rotation worked out through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPos = Vector3.zero;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = new Vector3(1, 1, 1);

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Transform parent
		{
			get { return parentField; }
			set
			{
				// Like the engine, the world position and rotation are kept.
				Vector3 p = position; Quaternion r = rotation;
				bool was = gameObject.activeInHierarchy;
				SetParentInternal(value);
				// Only position and rotation are restored; the local scale is left as it was,
				// whereas Unity also adjusts the local scale to keep the world scale.
				position = p; rotation = r;
				StubEngine.ActiveChanged(gameObject, was);
			}
		}

		internal void SetParentInternal(Transform value)
		{
			if (parentField != null) parentField.children.Remove(this);
			parentField = value;
			if (value != null) value.children.Add(this);
		}

		internal Transform Root() { Transform t = this; while (t.parentField != null) t = t.parentField; return t; }

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = Quaternion.Rotate(localRot, Vector3.Scale(localScl, p)) + localPos;
			return parentField == null ? q : parentField.TransformPoint(q);
		}

		internal Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 q = parentField == null ? w : parentField.InverseTransformPoint(w);
			Vector3 r = Quaternion.Rotate(Quaternion.Inverse(localRot), q - localPos);
			return new Vector3(Div(r.x, localScl.x), Div(r.y, localScl.y), Div(r.z, localScl.z));
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public Vector3 position
		{
			get { return parentField == null ? localPos : parentField.TransformPoint(localPos); }
			set { localPos = parentField == null ? value : parentField.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentField == null ? localRot : Quaternion.Mul(parentField.rotation, localRot); }
			set { localRot = parentField == null ? value : Quaternion.Mul(Quaternion.Inverse(parentField.rotation), value); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.EulerAngles(); }
			set { rotation = Quaternion.Euler(value); }
		}

		public int GetChildCount() { return children.Count; }
		/// <summary>
		/// Only a direct child with exactly this name is found, so a path such as "Panel/Label"
		/// gives null here; Unity's Find follows such a path.
		/// </summary>
		public Transform Find(string name) { return children.Find(c => c.name == name); }

		public void Rotate(Vector3 eulerAngles) { localRot = Quaternion.Mul(localRot, Quaternion.Euler(eulerAngles)); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + Quaternion.Rotate(q, position - point);
			rotation = Quaternion.Mul(q, rotation);
		}

		// Path from the root, e.g. "UI Root/Panel/Label".
		internal string Path() { return parentField == null ? name : parentField.Path() + "/" + name; }
	}
}
