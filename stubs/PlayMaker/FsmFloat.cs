// Replacement for PlayMaker's HutongGames.PlayMaker.FsmFloat: a named float variable of a state machine.
namespace HutongGames.PlayMaker
{
	[System.Serializable]
	public class FsmFloat
	{
		public string Name;
		public float Value { get; set; }
	}
}
