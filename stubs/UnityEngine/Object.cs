// Stand-in for Unity's UnityEngine.Object (engine not rebuilt): names, the destroyed state with Unity's
// null semantics (a destroyed object equals null and is false), Destroy at frame end, DontDestroyOnLoad,
// Instantiate (deep copy of a GameObject with its children and components, references inside the copy
// pointed at the copy) and FindObjectOfType; plus the attributes the scripts carry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null && (object)c.go != null ? c.go.name : objectName; }
			set { Component c = this as Component; if (c != null && (object)c.go != null) c.go.name = value; else objectName = value; }
		}

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { StubEngine.QueueDestroy(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null && obj is Component) go = ((Component)obj).gameObject;
			// Here an object below a root marks its whole root as kept, whereas Unity honours
			// DontDestroyOnLoad only for root GameObjects or components on them and warns
			// otherwise.
			if (go != null) go.transform.Root().gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in StubEngine.Objects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				foreach (Component c in go.components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Clone(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : copy is Component ? ((Component)copy).transform : null;
			if (t != null) { t.position = position; t.rotation = rotation; }
			StubEngine.EndDefer();
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			T copy = (T)Clone(original);
			StubEngine.EndDefer();
			return copy;
		}

		// Copies original (leaves the engine deferring Awake until EndDefer).
		static Object Clone(Object original)
		{
			StubEngine.BeginDefer();
			GameObject srcGo = original as GameObject;
			if (srcGo == null && original is Component) srcGo = ((Component)original).gameObject;
			if (srcGo == null)
			{
				Object o = (Object)memberwiseClone.Invoke(original, null);
				o.name = original.name + "(Clone)";
				return o;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(srcGo, null, map);
			root.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject dst = new GameObject(src.name, false);
			map[src] = dst;
			dst.tag = src.tag;
			dst.activeSelfField = src.activeSelf;
			Transform st = src.transform, dt = dst.transform;
			map[st] = dt;
			if (parent != null) dt.SetParentInternal(parent);
			dt.localPos = st.localPos; dt.localRot = st.localRot; dt.localScl = st.localScl;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour) ((Behaviour)n).enabledField = ((Behaviour)c).enabledField;
				map[c] = n;
				dst.Attach(n);
				StubEngine.Wake(n);
			}
			foreach (Transform child in st.children.ToArray())
				if (!child.gameObject.destroyed) CopyTree(child.gameObject, dt, map);
			return dst;
		}

		static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
		static readonly Assembly stubAssembly = typeof(Object).Assembly;
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		// Unity copies serialized fields: public or [SerializeField], not static/readonly/[NonSerialized]
		// (the stand-ins' own fields are all copied, since they hold what the inspector would).
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && !engineBases.Contains(t) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (t.Assembly != stubAssembly && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map, 0));
				}
		}

		static object Remap(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			if (depth > 8) return v;
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				if (a.Rank == 1) for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
				return a;
			}
			Type type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)v) l.Add(Remap(e, map, depth + 1));
				return l;
			}
			if (type.IsClass && type.IsSerializable && !(v is Delegate))
			{
				// Two fields that hold the same serializable object get one shared copy here,
				// whereas Unity's serializer copies such plain objects inline, so each field gets
				// its own instance.
				if (map.TryGetValue(v, out m)) return m;
				object c = memberwiseClone.Invoke(v, null);
				map[v] = c;
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly) f.SetValue(c, Remap(f.GetValue(v), map, depth + 1));
				return c;
			}
			return v;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
