using UnityEngine;

/// <summary>
/// Base of the game's screens and popups. UIUtil's popup stack calls onHide on the window that a
/// new popup covers, onReview on the window that is on top again after a removal, and onClose on
/// the window being removed. The base versions do nothing; subclasses override what they need.
/// </summary>
public class FVUI : MonoBehaviour
{
	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	public virtual void onHide()
	{
	}

	public virtual void onReview()
	{
	}

	public virtual void onClose()
	{
	}
}
