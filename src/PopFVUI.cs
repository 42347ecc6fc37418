/*
 * Base for popups: Start and Update forward to FVUI and can be overridden, and the remove methods
 * close the popup with or without a tween, or close all UI.
 */
using UnityEngine;

public class PopFVUI : FVUI
{
    // Use this for initialization
    protected virtual void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        base.Update();
    }

    public virtual void removeUIWithoutTween()
    {
        UIUtil.removeUI(gameObject, null, false);
    }

    public virtual void removeUIWithTween()
    {
        UIUtil.removeUI(gameObject, null, true);
    }

    public virtual void removeAllUI()
    {
        UIUtil.removeAllUI();
    }
}
