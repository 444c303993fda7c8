namespace AnimationOrTween
{
	/// <summary>
	/// Event that triggers playing the animation.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Names the UI event that starts the animation.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
