namespace AnimationOrTween
{
	/// <summary>
	/// Direction to play the tween in.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are -1 and 1, and Toggle is 0.
		/// </summary>
		Reverse		= -1,
		Toggle		= 0,
		Forward		= 1,
	}


	/// <summary>
	/// What to do with a game object after the tween operation is complete.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Uses the same -1/1 values as Direction for reverse and forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}


	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
