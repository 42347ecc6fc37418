// Replacement for NGUI's UIButtonColor: a button's visual state (normal, hover, pressed, disabled), whether it is enabled, and the input messages that change the state; no colour is drawn.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	[SerializeField] private State mState = State.Normal;
	// Used only when the object has no collider: then isEnabled is kept here.
	[SerializeField] private bool mDisabled;
	private bool mPressed;
	private bool mHovered;

	/// <summary>The visual state; setting it is SetState(value, false).</summary>
	public State state
	{
		get { return mState; }
		set { SetState(value, false); }
	}

	/// <summary>
	/// Whether the button takes input: the script is enabled and its collider (when it has one) is
	/// enabled. Setting it switches the collider (or, with none, a flag of its own) and sets the state
	/// to Normal or Disabled.
	/// </summary>
	public virtual bool isEnabled
	{
		get
		{
			if (!enabled)
				return false;
			Collider col = GetComponent<Collider>();
			if (col != null)
				return col.enabled;
			return !mDisabled;
		}
		set
		{
			if (isEnabled == value)
				return;
			Collider col = GetComponent<Collider>();
			if (col != null)
				col.enabled = value;
			else
				mDisabled = !value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	/// <summary>Sets the visual state; immediate has no meaning here, as nothing is animated.</summary>
	public virtual void SetState(State state, bool immediate)
	{
		mState = state;
	}

	/// <summary>The click message; the base does nothing (UIButton runs its onClick list).</summary>
	protected virtual void OnClick()
	{
	}

	protected virtual void OnHover(bool isOver)
	{
		mHovered = isOver;
		if (!isEnabled || mPressed)
			return;
		SetState(isOver ? State.Hover : State.Normal, false);
	}

	protected virtual void OnPress(bool isPressed)
	{
		mPressed = isPressed;
		if (!isEnabled)
			return;
		SetState(isPressed ? State.Pressed : (mHovered ? State.Hover : State.Normal), false);
	}

	protected virtual void OnDragOver()
	{
		if (isEnabled && mPressed)
			SetState(State.Pressed, false);
	}

	protected virtual void OnDragOut()
	{
		if (isEnabled)
			SetState(State.Normal, false);
	}
}
