// Stand-in for Unity's UnityEngine.MonoBehaviour and its coroutines (engine not rebuilt): StartCoroutine
// (by enumerator or method name) runs to the first yield at once, then on each frame after Update until
// what it yielded is done (null: next frame; WaitForSeconds: scaled time; a Coroutine, WWW or
// AsyncOperation: until done; an IEnumerator: run nested). Invoke calls a method after a delay.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return StubEngine.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = StubEngine.FindMethod(GetType(), methodName, 0);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public void Invoke(string methodName, float time) { StubEngine.AddInvoke(this, methodName, time); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object wait;
		internal int waitFrame;
		internal float waitUntil;

		internal bool Ready()
		{
			if (wait == null) return Time.frame >= waitFrame;
			if (wait is WaitForSeconds) return Time.time >= waitUntil;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			if (wait is WWW) return ((WWW)wait).isDone;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			return Time.frame >= waitFrame;
		}

		// Runs until the next yield that has to wait, or to the end.
		internal void Step()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (System.Exception e) { StubEngine.LogException(e); done = true; return; }
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				wait = y is WaitForSeconds || y is Coroutine || y is WWW || y is AsyncOperation ? y : null;
				waitFrame = Time.frame + 1;
				if (y is WaitForSeconds) waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Scene loading started by Application.LoadLevelAsync; progress climbs to 0.9 over a few frames and
	// the scene switches when allowSceneActivation is true.
	public class AsyncOperation : YieldInstruction
	{
		internal string level;
		internal bool activate = true;
		internal float progressValue;
		internal bool doneValue;

		public bool allowSceneActivation { get { return activate; } set { activate = value; } }
		public float progress { get { return progressValue; } }
		internal bool isDone { get { return doneValue; } }
	}
}
