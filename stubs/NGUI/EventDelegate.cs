// Replacement for NGUI's EventDelegate: a callback set up in the inspector (a script and the name of
// one of its methods without parameters) or in code, as UIButton.onClick and the onFinished lists hold.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	public void Execute()
	{
		if (mCallback != null) { mCallback(); return; }
		if (!mTarget) return;
		MethodInfo m = StubEngine.FindMethod(mTarget.GetType(), mMethodName, 0);
		if (m == null) { Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName); return; }
		StubEngine.Call(mTarget, m, null);
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}
