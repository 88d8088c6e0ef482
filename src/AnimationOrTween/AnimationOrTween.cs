namespace AnimationOrTween
{
	/// <summary>
	/// Defines whether the tween should go forward or backward when activated.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The sign gives the play direction; 0 toggles it.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// When to disable the game object.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Matches the Direction signs: disable after playing that way; 0 never disables.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// What to do when the object gets enabled.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// Possible activation methods.
	/// </summary>

	public enum Trigger
	{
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
