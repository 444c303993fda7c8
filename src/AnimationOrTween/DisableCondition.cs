namespace AnimationOrTween
{
	/// <summary>
	/// Whether to disable the object after playing.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Sign matches Direction: disable after playing in that direction.
		/// </summary>
		DisableAfterReverse	= -1,
		DoNotDisable		= 0,
		DisableAfterForward	= 1,
	}
}
