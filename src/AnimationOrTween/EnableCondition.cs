namespace AnimationOrTween
{
	/// <summary>
	/// How a disabled object is handled before playing.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Chooses whether a disabled target is enabled or skipped before playing.
		/// </summary>
		DoNothing		= 0,
		EnableThenPlay	= 1,
		IgnoreDisabledState = 2,
	}
}
