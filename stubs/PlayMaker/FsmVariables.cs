// Replacement for PlayMaker's HutongGames.PlayMaker.FsmVariables: the state machine's named float
// variables (made on first use).
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
	[System.Serializable]
	public class FsmVariables
	{
		List<FsmFloat> floats = new List<FsmFloat>();

		public FsmFloat GetFsmFloat(string name)
		{
			FsmFloat f = floats.Find(x => x.Name == name);
			if (f == null) { f = new FsmFloat(); f.Name = name; floats.Add(f); }
			return f;
		}
	}
}
