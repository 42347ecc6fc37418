/*
 * One row of the notice list, holding either a mail or a promotion. Awake finds the title, the
 * highlight and two marker sprites by child name. Each create method spawns a row and fills it,
 * and an extension string, when present, chooses which markers appear. Clicks pass the row's
 * object to onClick, and NoticePanel reads localMail or localPromotion back from the row.
 */
using UnityEngine;
using System;

public class NoticeItem : MonoBehaviour
{
    private UILabel noticeInfo;
    public UISprite highSprite;
    private UISprite biaoshi;
    private UISprite redu;
    public Mail localMail;
    public Promotion localPromotion;
    public GameRoot.VOF onClick;

    public void Awake()
    {
        // The child names are fixed: the prefab must contain title, bg, biaoshi_Sprite and
        // redu_Sprite.
        noticeInfo = this.transform.FindChild("title").GetComponent<UILabel>();
        highSprite = this.transform.FindChild("bg").GetComponent<UISprite>();
        biaoshi = this.transform.FindChild("biaoshi_Sprite").GetComponent<UISprite>();
        redu = this.transform.FindChild("redu_Sprite").GetComponent<UISprite>();
    }

    public void OnClick()
    {
        if (onClick != null)
        {
            onClick(this.gameObject);
        }
    }

    public static NoticeItem createNoticeItem(GameObject parent, Mail mail)
    {
        NoticeItem item = UIUtil.createComponentUI("NoticeItem", parent) as NoticeItem;
        item.initMail(mail);
        return item;
    }

    public static NoticeItem createNoticeItem(GameObject parent, Promotion promotion)
    {
        NoticeItem item = UIUtil.createComponentUI("NoticeItem", parent) as NoticeItem;
        item.initPromotion(promotion);
        return item;
    }

    public void initMail(Mail mail)
    {
        localMail = mail;
        refreshMail();
    }

    public void refreshMail()
    {
        if (localMail == null)
        {
            return;
        }
        if (localMail.extension != null)
        {
            dealExtension(localMail.extension);
        }
        noticeInfo.text = localMail.subject;
    }

    public void initPromotion(Promotion promotion)
    {
        localPromotion = promotion;
        refreshPromotion();
    }

    //扩展字段: 第一个数字为类型标识, 之后的数字为热度标识
    public void dealExtension(string ext)
    {
        // The extension is scanned as text. The words "type" and "status" pick the mode, and
        // single digits pick sprites. With both words, the first digit from 0 to 4 becomes the
        // type marker, and each later digit from 0 to 2 sets the status marker, so the last one
        // wins. For example, "type:1,status:2" gives type '1' with huodong03 and status '2'.
        bool hasType = ext.Contains("type");
        bool hasStatus = ext.Contains("status");

        if (hasType && hasStatus)
        {
            bool typePending = true;
            for (int i = 0; i < ext.Length; i++)
            {
                char c = ext[i];
                if (typePending && c >= '0' && c <= '4')
                {
                    typePending = false;
                    showTypeSprite(c, "huodong03");
                }
                else if (!typePending && c >= '0' && c <= '2')
                {
                    showStatusSprite(c);
                }
            }
        }

        // With only "type", just the first 0–4 digit counts, and activities use huodong02 instead
        // of huodong03.
        if (hasType && !hasStatus)
        {
            bool typePending = true;
            for (int i = 0; i < ext.Length; i++)
            {
                char c = ext[i];
                if (typePending && c >= '0' && c <= '4')
                {
                    typePending = false;
                    showTypeSprite(c, "huodong02");
                }
            }
        }

        // With only "status", every 0–2 digit sets the marker, so the last one in the string is
        // what shows.
        if (!hasType && hasStatus)
        {
            for (int i = 0; i < ext.Length; i++)
            {
                char c = ext[i];
                if (c >= '0' && c <= '2')
                {
                    showStatusSprite(c);
                }
            }
        }
    }

    /// <summary>
    /// activitySprite is used only for code '1', so the two modes that call this differ only for
    /// activities.
    /// </summary>
    private void showTypeSprite(char code, string activitySprite)
    {
        biaoshi.gameObject.SetActive(true);
        switch (code)
        {
            case '0':
                biaoshi.spriteName = "gonggao02";
                break;
            case '1':
                biaoshi.spriteName = activitySprite;
                break;
            case '2':
                biaoshi.spriteName = "tuijian01";
                break;
            case '3':
                biaoshi.spriteName = "fuli01";
                break;
            case '4':
                biaoshi.spriteName = "libao01";
                break;
        }
    }

    /// <summary>
    /// redu is made visible before the switch. Callers pass only '0' to '2'.
    /// </summary>
    private void showStatusSprite(char code)
    {
        redu.gameObject.SetActive(true);
        switch (code)
        {
            case '0':
                redu.spriteName = "hot01";
                break;
            case '1':
                redu.spriteName = "new02";
                break;
            case '2':
                redu.spriteName = "xianshi01";
                break;
        }
    }

    /// <summary>
    /// A null promotion name keeps the title's existing text.
    /// </summary>
    public void refreshPromotion()
    {
        if (localPromotion == null)
        {
            return;
        }
        if (localPromotion.extension != null)
        {
            dealExtension(localPromotion.extension);
        }
        if (localPromotion.name != null)
        {
            noticeInfo.text = localPromotion.name;
        }
    }
}
