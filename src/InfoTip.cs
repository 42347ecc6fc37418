/*
 * Popup tip removed by tapping its background. tcb runs from OnDestroy, so it fires however the
 * tip is destroyed.
 */
using UnityEngine;

public class InfoTip : PopFVUI
{
    public GameRoot.VVF tcb;

    public UISprite bg;

	// Use this for initialization
	public void Start () 
    {
        UIEventListener.Get(bg.gameObject).onClick = cb;
	}

    public void cb(GameObject button = null)
    {
        UIUtil.removeUI(this.gameObject);
    }

    private void OnDestroy()
    {
        if (tcb != null)
            tcb();
    }
}
