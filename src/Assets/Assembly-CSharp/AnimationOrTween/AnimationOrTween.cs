using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Primary trigger condition that will initiate the tween.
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

	/// <summary>
	/// Condition for making the game object active or disabling it.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}

	/// <summary>
	/// Condition for disabling the game object.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Values line up with Direction numerically: -1 reverse, 0 none or toggle, 1 forward.
		/// Change both enums together.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// The direction the tween should play or be set to.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
