/*
 * A chest on the expedition map whose sprite, visibility and click behavior follow one of three
 * statuses set by the map. Only the ALLOW status passes the stage order to the click callback.
 */
using UnityEngine;

public class YuanZhengChestIcon : MonoBehaviour
{
    public UISprite chestSpr;
    public ParticleSystem light;

    /// <summary>
    /// Defaults to NOT_ALLOW until setStatus is first called.
    /// </summary>
    private IconStatus status;
    public UIDragScrollView uidsv;

    [HideInInspector]
    public GameRoot.VSF clickFunc;

    private int stageOrder = -1;
    private UIButton btn;
    private bool firstTime = true;

    public enum IconStatus
    {
        NOT_ALLOW = 0,
        ALLOW = 1,
        GOT = 2,
    }
    
    /// <summary>
    /// The disabled state is reapplied every frame while the chest is NOT_ALLOW; the button is
    /// looked up on first use.
    /// </summary>
    void Update()
    {
        if (btn == null)
        {
            btn = GetComponent<UIButton>();
        }
        if (status == IconStatus.NOT_ALLOW)
        {
            btn.state = UIButtonColor.State.Disabled;
        }

    }

    public static YuanZhengChestIcon addChestIcon(int stageOrder, GameObject parent, Vector2 pos, GameRoot.VSF clickFunc)
    {
        YuanZhengChestIcon icon = UIUtil.createComponentUI("YuanZhengChestIcon", parent) as YuanZhengChestIcon;
        // pos is applied as a world position, with z set to 0.
        icon.transform.position = pos;
        icon.stageOrder = stageOrder;
        icon.clickFunc = clickFunc;
        return icon;
    }

    public void setStatus(IconStatus status)
    {
        if (status == IconStatus.ALLOW)
        {
            chestSpr.spriteName = "yz_baoxiang1";
            chestSpr.enabled = true;
        }
        else if (status == IconStatus.NOT_ALLOW)
        {
            chestSpr.spriteName = "yz_baoxiang1";
            chestSpr.enabled = false;
        }
        else if (status == IconStatus.GOT)
        {
            chestSpr.spriteName = "yz_baoxiang2";
            chestSpr.enabled = true;
            // The particle effect plays only on a change into GOT after the first call, so chests
            // that are already opened show no effect on the initial load.
            if (!firstTime && this.status != status)
            {
                light.Play();
            }
        }

        chestSpr.GetComponent<UIButton>().normalSprite = chestSpr.spriteName;

        this.status = status;
        firstTime = false;
    }

    /// <summary>
    /// Clicks in NOT_ALLOW or GOT do nothing.
    /// </summary>
    public void onClick()
    {
        if (status == IconStatus.ALLOW)
        {
            clickFunc(stageOrder.ToString());
        }
        else if (status == IconStatus.NOT_ALLOW)
        {
            //Do Nothing
        }
        else if (status == IconStatus.GOT)
        {
        }
    }
}
