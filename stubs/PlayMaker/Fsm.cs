// Replacement for PlayMaker's HutongGames.PlayMaker.Fsm: keeps, in order, the events sent to the state
// machine, and its variables.
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
	[System.Serializable]
	public class Fsm
	{
		public List<string> sentEvents = new List<string>();
		FsmVariables variables = new FsmVariables();

		public FsmVariables Variables { get { return variables; } }

		public void Event(string fsmEventName)
		{
			sentEvents.Add(fsmEventName);
		}
	}
}
