// Stand-in for Unity's UnityEngine.GameObject, Component and Behaviour (engine not rebuilt): the object
// model with names, tags, active state, components (AddComponent by type or type name, honouring
// RequireComponent), GetComponent(s)(InChildren), Find by name or path and SendMessage by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool isAsset;
		internal bool keep;
		Transform transformField;
		string tagField = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			transformField = new Transform();
			Attach(transformField);
			if (!asset) StubEngine.Register(this);
		}

		public Transform transform { get { return transformField; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag here, whereas Unity throws when the tag is not defined
		/// in its tag list.
		/// </summary>
		public string tag { get { return tagField; } set { tagField = value; } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isAsset || !activeSelfField) return false;
				Transform p = transformField.parentField;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			// Calling SetActive on a destroyed object just returns here, whereas Unity throws a
			// MissingReferenceException.
			if (value == activeSelfField || destroyed) return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			StubEngine.ActiveChanged(this, was);
		}

		public static GameObject Find(string name) { return StubEngine.Find(name); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className)
		{
			Type t = StubEngine.FindType(className);
			if (t == null) { Debug.LogError("AddComponent: no component class named '" + className + "'"); return null; }
			return AddComponent(t);
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return transformField;
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.type != null && !r.type.IsAbstract && GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			if (!isAsset) StubEngine.Wake(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		internal Component GetComponent(Type t)
		{
			foreach (Component c in components)
				if (!c.destroyed && t.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> list = new List<T>();
			Collect(this, list, true);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list, bool self) where T : Component
		{
			if (!self && !go.activeSelfField) return;
			foreach (Component c in go.components) if (!c.destroyed && c is T) list.Add((T)c);
			foreach (Transform child in go.transformField.children) Collect(child.gameObject, list, false);
		}

		public void SendMessage(string methodName) { Send(methodName, null, true); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true); }

		// Calls methodName (any access, 0 or 1 parameter) on every script of an active object.
		internal void Send(string methodName, object value, bool requireReceiver)
		{
			bool found = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
				{
					if (c.destroyed || !(c is MonoBehaviour)) continue;
					MethodInfo m = StubEngine.FindMethod(c.GetType(), methodName, 1) ?? StubEngine.FindMethod(c.GetType(), methodName, 0);
					if (m == null) continue;
					found = true;
					StubEngine.Call(c, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
				}
			if (!found && requireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		internal bool enableSent;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (value == enabledField) return;
				enabledField = value;
				StubEngine.EnabledChanged(this);
			}
		}
	}
}
