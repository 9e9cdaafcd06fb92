using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction
	{
		/// <summary>
		/// The values are signs, so multiplying by a direction flips it and Toggle cancels it.
		/// </summary>
		Reverse	= -1,
		Toggle	= 0,
		Forward	= 1,
	}
}

namespace AnimationOrTween
{
	/// <summary>
	/// Play conditions help make a distinction between animations that should start playing and animations that are stopping.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Matches Direction's values, so a condition can be compared with the direction just
		/// played.
		/// </summary>
		DisableAfterReverse = -1, // if reversed, will set active to false at the end
		DoNotDisable = 0, // do not disable after a reverse event
		DisableAfterForward = 1, // only disable if the animation is played in a forward direction
	}
}

namespace AnimationOrTween
{
	/// <summary>
	/// What to do if the target game object is inactive.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0, // don't do anything if the game object is inactive
		EnableThenPlay = 1, // enable the game object before continuing
	}
}

namespace AnimationOrTween
{
	/// <summary>
	/// What event will cause the tween to occur.
	/// </summary>

	public enum Trigger
	{
		OnClick, // Left-click
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick, // Double left-click
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
