/*
 * Confirm/cancel popup. Each button handler first runs its callback if one is set, then removes
 * the popup through UIUtil, so the callback runs while the popup still exists.
 */
using UnityEngine;

public class CommonTip : PopFVUI
{
	public GameRoot.VVF _confirmCb;
    public GameRoot.VVF _cancelCb;
	public UILabel confirmLabel;
    public UILabel cancelLabel;

	protected override void Awake ()
	{
		base.Awake ();
	}

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	public void onConfirmButtonClick ()
	{
        if (_confirmCb != null)
        {
            _confirmCb();
        }
        UIUtil.removeUI(this.gameObject);
	}

    public void onCancelButtonClick()
    {
        if (_cancelCb != null)
        {
            _cancelCb();
        }
        UIUtil.removeUI(this.gameObject);
    }
}
