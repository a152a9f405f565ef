namespace AnimationOrTween
{
	/// <summary>
	/// Type of event that will activate the animation.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Paired True and False members fire only on that state of the event, while the plain
		/// member fires on both.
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

	/// <summary>
	/// Animation direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The sign gives the play direction, and zero flips whichever direction was last used.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1
	}

	/// <summary>
	/// What happens if the target game object is disabled when the animation gets activated.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState
	}

	/// <summary>
	/// What happens after the animation completes.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The sign matches Direction, so a disable condition can be compared against the direction
		/// that just finished playing.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1
	}
}
