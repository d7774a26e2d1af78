namespace AnimationOrTween
{
	/// <summary>
	/// Used by Tween functionality. It describes the type of interaction that will trigger the event.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Members are numbered from 0 in order; Unity stores enum fields as integers, so only
		/// appending keeps saved values stable.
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
	/// Determines what the tween should do when the trigger conditions are met.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The sign gives the direction: negative is reverse, positive is forward and zero is
		/// neither.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do if the target game object is currently disabled? This enum determines it.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0, so a default-initialized field leaves a disabled target alone.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// When the tween gets disabled, its 'enabled' state is restored to what it was when activated.
	/// If you don't like this behaviour, you can use the options here to override it and leave it forcefully disabled or enabled instead.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Same sign scheme as Direction: -1 disables after a reverse play and 1 disables after a
		/// forward play.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
