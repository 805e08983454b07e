namespace AnimationOrTween
{
	/// <summary>
	/// Animation event is usually used to specify whether the animation should play forward or play in reverse.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are -1 and 1, each the negation of the other; Toggle is 0.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Specifies the condition under which the animated widget should be disabled.
	/// DoNotDisable = leave it active.
	/// DisableAfterForward = only disable if the direction was set to Forward.
	/// DisableAfterReverse = only disable if the direction was set to Reverse.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Uses the same numbers as Direction, so each condition matches the direction of equal
		/// value.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// The animation needs to know what to do with the widget when it starts playing forward, but just before that happens.
	/// DoNothing = do nothing special, just play the animation.
	/// EnableThenPlay = set the active state's value to 'true', then start playing.
	/// </summary>
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
