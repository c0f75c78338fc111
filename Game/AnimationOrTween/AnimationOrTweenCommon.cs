namespace AnimationOrTween
{
	/// <summary>
	/// The sign gives the play direction; Toggle, at 0, flips the current direction.
	/// </summary>
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do with the object once the tween finishes?
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// What to do with the game object once the tween finishes?
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// -1 and 1 match the Direction values Reverse and Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}



}
