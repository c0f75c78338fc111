// Replacement for PlayMaker's PlayMakerFSM component: the state graphs built in the editor are not here;
// the component holds its Fsm, which keeps the events sent to it and its float variables.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	Fsm fsm = new Fsm();

	public Fsm Fsm { get { return fsm; } }
}
