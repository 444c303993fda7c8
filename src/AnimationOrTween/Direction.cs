namespace AnimationOrTween
{
	/// <summary>
	/// Animation direction used for playing.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Signed values, so -1 plays backward and 1 plays forward.
		/// </summary>
		Reverse		= -1,
		Toggle		=  0,
		Forward		=  1,
	}
}
