/*
 * Stage button for a stage map. A factory places, sizes and numbers it, and setStatus colours its
 * label. Update keeps the button disabled for NOT_ALLOW and PASSED, and a click passes the
 * zero-based stage order as a string to the callback.
 */
using UnityEngine;

public class YuanZhengStageIcon : MonoBehaviour
{
    public enum IconStatus
    {
        NOT_ALLOW,
        ALLOW,
        PASSED,
    }

    public UILabel stageNameLabel;
    private IconStatus status;
    [HideInInspector]
    public GameRoot.VSF clickFunc;
    public UIDragScrollView uidsv;

    private UIButton btn;
    /// <summary>
    /// Zero-based; the label shows it plus one.
    /// </summary>
    private int stageOrder = -1;
    public static YuanZhengStageIcon addStageIcon(int stageOrder, GameObject parent, Vector2 pos, GameRoot.VSF clickFunc, string iconLabel = "")
    {
        YuanZhengStageIcon loyo = UIUtil.createComponentUI("YuanZhengStageIcon", parent) as YuanZhengStageIcon;
        UISprite face = loyo.GetComponent<UISprite>();
        // Every third stage is drawn larger: orders 2, 5 and 8 get 140 square, others 120.
        face.width = (stageOrder + 1) % 3 == 0 ? 140 : 120;
        face.height = face.width;
        loyo.transform.position = pos;
        loyo.stageOrder = stageOrder;
        loyo.stageNameLabel.text = (stageOrder + 1).ToString();
        loyo.clickFunc = clickFunc;
        return loyo;
    }

    void Update()
    {
        if (btn == null)
        {
            btn = GetComponent<UIButton>();
        }
        // Re-applied every frame while status is NOT_ALLOW or PASSED.
        if (status == YuanZhengStageIcon.IconStatus.NOT_ALLOW || status == YuanZhengStageIcon.IconStatus.PASSED)
        {
            btn.state = UIButtonColor.State.Disabled;
        }
    }

    public void setStatus(IconStatus status)
    {
        this.status = status;
        if (status == YuanZhengStageIcon.IconStatus.ALLOW)
        {
            stageNameLabel.color = Color.white;
        }
        else if (status == YuanZhengStageIcon.IconStatus.NOT_ALLOW)
        {
            stageNameLabel.color = Color.grey;
        }
        else if (status == YuanZhengStageIcon.IconStatus.PASSED)
        {
            stageNameLabel.color = Color.green;
        }
    }

    public void onClick()
    {
        // ALLOW and PASSED both call back with the stage order, so order 4 sends "4" while its
        // label reads 5; NOT_ALLOW does nothing.
        if (status == YuanZhengStageIcon.IconStatus.ALLOW)
        {
            clickFunc(stageOrder.ToString());
        }
        else if (status == YuanZhengStageIcon.IconStatus.NOT_ALLOW)
        {
        }
        else if (status == YuanZhengStageIcon.IconStatus.PASSED)
        {
            clickFunc(stageOrder.ToString());
        }
    }
}
