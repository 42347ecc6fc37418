/*
 * A pop-up with two modes, announcements (mails) and activities (promotions), which share one list
 * and one detail area. Each mode button clears the list, sets isNoticeButtonOnClick and requests
 * its list. The list callback sorts by position, creates a NoticeItem per entry and selects one,
 * which highlights it and requests its detail. The detail callback fills the announcement or the
 * activity container. List callbacks check isNoticeButtonOnClick, so a list reply that arrives
 * after a mode switch is dropped. Start opens in activity mode.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class NoticePanel : PopFVUI {

    private UILabel titleLabel;
    private UIGrid noticeItemList;
    //公告界面容器
    private UIWidget signWidget;
    private UILabel annoInfoLabel;
    //活动界面容器
    private UILabel itemLifeCycleLabel;
    private UILabel noticeTitle;
    private UILabel noticeInfo;
    private UILabel noticeTips;
    private UIButton qiandaoButton;
    //动态切换区域
    private UIWidget annoContainer;
    private UIWidget promContainer;
    private UIWidget noticeTipsWidget;

    private UIScrollView itemListScrollView;
    private UIScrollView descScrollView;
    private Promotion firstPromotion;
    private Promotion currentPromotion;
    private UISprite choiceItem;
    private Mail firstMail;

    private NoticeItem firstNoticeItem;

    private UIWidget infoWidget;

    private bool isNoticeButtonOnClick = true;

    // Use this for initialization
    public void Start()
    {
        UIUtil.extendBg("ArenaBG", true, true);
        acticityButtonOnClick();
    }
    void Awake()
    {
        // Every widget is found by a fixed child path under bgRoot, itemListWidget or infoWidget,
        // so the prefab must keep those node names.
        titleLabel = this.transform.FindChild("bgRoot").FindChild("Sprite").FindChild("titleLabel").GetComponent<UILabel>();
        noticeItemList = this.transform.FindChild("itemListWidget").FindChild("Scroll View").FindChild("Grid").GetComponent<UIGrid>();
        signWidget = this.transform.FindChild("infoWidget").FindChild("descriptionWidget").FindChild("Scroll View").FindChild("promWidget").FindChild("signWidget").GetComponent<UIWidget>();
        annoInfoLabel = this.transform.FindChild("infoWidget").FindChild("descriptionWidget").FindChild("Scroll View").FindChild("annoWidget").FindChild("Label").GetComponent<UILabel>();
        itemLifeCycleLabel = this.transform.FindChild("infoWidget").FindChild("descriptionWidget").FindChild("Scroll View").FindChild("promWidget").FindChild("LCBg").FindChild("lcLabel").GetComponent<UILabel>();
        noticeTitle = this.transform.FindChild("infoWidget").FindChild("nameBg").FindChild("nameLabel").GetComponent<UILabel>();
        noticeInfo = this.transform.FindChild("infoWidget").FindChild("descriptionWidget").FindChild("Scroll View").FindChild("promWidget").FindChild("DLBg").FindChild("descLabel").GetComponent<UILabel>();
        noticeTips = this.transform.FindChild("infoWidget").FindChild("descriptionWidget").FindChild("Scroll View").FindChild("promWidget").FindChild("TPBg").FindChild("tipsLabel").GetComponent<UILabel>();
        qiandaoButton = this.transform.FindChild("infoWidget").FindChild("descriptionWidget").FindChild("Scroll View").FindChild("promWidget").FindChild("signWidget").FindChild("qiandaoButton").GetComponent<UIButton>();

        // The sign button inside the activity detail closes this panel and opens SignUI.
        EventDelegate.Add(qiandaoButton.onClick, qianwangButtonOnclick);

        annoContainer = this.transform.FindChild("infoWidget").FindChild("descriptionWidget").FindChild("Scroll View").FindChild("annoWidget").GetComponent<UIWidget>();
        promContainer = this.transform.FindChild("infoWidget").FindChild("descriptionWidget").FindChild("Scroll View").FindChild("promWidget").GetComponent<UIWidget>();
        noticeTipsWidget = this.transform.FindChild("infoWidget").FindChild("descriptionWidget").FindChild("Scroll View").FindChild("promWidget").FindChild("TPBg").GetComponent<UIWidget>();


        itemListScrollView = this.transform.FindChild("itemListWidget").FindChild("Scroll View").GetComponent<UIScrollView>();
        descScrollView = this.transform.FindChild("infoWidget").FindChild("descriptionWidget").FindChild("Scroll View").GetComponent<UIScrollView>();
        infoWidget = this.transform.FindChild("infoWidget").GetComponent<UIWidget>();

    }
    #region 切换按键
    /// <summary>
    /// currentPromotion is cleared only here, so the next activity list falls back to its first
    /// entry by position.
    /// </summary>
    public void noticeButtonOnClick()
    {
        clearNoticeItemList();
        isNoticeButtonOnClick = true;
        currentPromotion = null;
        MailAction.viewAnnoucementList(viewAnnoucementListCallBack);
    }
    public void acticityButtonOnClick()
    {
        clearNoticeItemList();
        isNoticeButtonOnClick = false;
        PromotionAction.viewPromotionList(viewPromotionListCallBack);
    }
    #endregion
    #region 查看公告/活动项
    public void viewAnnoucementListCallBack(Result res = null)
    {
        // An empty or null reply leaves the list empty and the detail area unchanged.
        if (isNoticeButtonOnClick && res != null && res.objects != null && res.objects.Length > 0)
        {
            List<Mail> noticeList = new List<Mail>();
            for (int i = 0; i < res.objects.Length; i++)
            {
                Mail mail = res.objects[i] as Mail;
                //按照position进行排序
                noticeList.Add(mail);
            }
            // MailComparer sorts by ascending position, so positions 3, 1, 2 become 1, 2, 3, and
            // the entry at position 1 is selected.
            noticeList.Sort(new MailComparer());
            firstMail = noticeList[0];
            foreach (Mail mail in noticeList)
            {
                NoticeItem noticeItem = NoticeItem.createNoticeItem(noticeItemList.gameObject, mail);
                noticeItem.onClick = noticeItemButtonOnClick;
                if (mail == firstMail)
                {
                    // Selection goes through the click handler, so the first row is highlighted
                    // and its detail is requested while the list is still being built.
                    noticeItemButtonOnClick(noticeItem.gameObject);
                }
            }
            noticeItemList.Reposition();
            // Both scroll views are reset after Reposition, so the list and the detail start from
            // the top.
            itemListScrollView.ResetPosition();
            descScrollView.ResetPosition();
        }
    }
    public void viewPromotionListCallBack(Result res)
    {
        if (!isNoticeButtonOnClick && res != null && res.objects != null && res.objects.Length > 0)
        {
            List<Promotion> actList = new List<Promotion>();
            for (int i = 0; i < res.objects.Length; i++)
            {
                Promotion promotion = res.objects[i] as Promotion;
                //按照position进行排序
                actList.Add(promotion);
            }
            actList.Sort(new PromotionComparer());
            firstPromotion = actList[0];

            // currentPromotion is null on first open or after the announcement button, so the
            // first promotion is chosen. The match below compares references.
            if (currentPromotion == null)
            {
                currentPromotion = firstPromotion;
            }

            foreach (Promotion item in actList)
            {
                NoticeItem noticeItem = NoticeItem.createNoticeItem(noticeItemList.gameObject, item);
                noticeItem.onClick = noticeItemButtonOnClick;

                if (currentPromotion == item)
                {
                    noticeItemButtonOnClick(noticeItem.gameObject);
                }

            }

            noticeItemList.Reposition();
            itemListScrollView.ResetPosition();
            descScrollView.ResetPosition();
        }
    }
    #endregion
    #region 
    /// <summary>
    /// Destroy is deferred to the end of the frame, so the child count holds during the loop and
    /// every row is removed. New rows are added only when the next list reply arrives.
    /// </summary>
    public void clearNoticeItemList()
    {
        if (noticeItemList.GetChildList().Count > 0)
        {
            for (int i = 0; i < noticeItemList.GetChildList().Count; i++)
            {
                UnityEngine.Object.Destroy(noticeItemList.GetChild(i).gameObject);
            }
        }
    }

    #endregion
    #region 活动按键
    /// <summary>
    /// Only one row stays highlighted, because the previous row's highSprite, kept in choiceItem,
    /// is hidden first. The detail request uses the row's mail label or promotion label, depending
    /// on the current mode.
    /// </summary>
    public void noticeItemButtonOnClick(GameObject noticeItem)
    {
        if (choiceItem != null)
        {
            choiceItem.gameObject.SetActive(false);
        }
        NoticeItem item = noticeItem.GetComponent<NoticeItem>();
        item.highSprite.gameObject.SetActive(true);
        choiceItem = item.highSprite;

        if (isNoticeButtonOnClick)
        {
            MailAction.viewAnnoucement(item.localMail.label, viewAnnoucementCallBack);
        }
        else
        {
            PromotionAction.viewPromotion(item.localPromotion.label, viewAnnoucementCallBack);
        }
    }
    /// <summary>
    /// One callback handles both modes. The reply is read by the mode at the time it arrives, and
    /// a reply whose type does not match that mode is ignored.
    /// </summary>
    public void viewAnnoucementCallBack(Result res = null)
    {
        // objects[0] is read without a length check, so a non-null reply must carry at least one
        // object.
        if (res != null && (isNoticeButtonOnClick ? res.objects[0] is Mail : res.objects[0] is Promotion))
        {
            if (isNoticeButtonOnClick)
            {
                Mail mailDetail = res.objects[0] as Mail;
                titleLabel.text = StringConstants.NOTICE;

                annoContainer.gameObject.SetActive(true);
                promContainer.gameObject.SetActive(false);

                annoInfoLabel.text = replaceSpecialSymbols(mailDetail.content);
                noticeTitle.text = mailDetail.subject;
            }
            else
            {
                titleLabel.text = StringConstants.ACTIVITIES;

                annoContainer.gameObject.SetActive(false);
                promContainer.gameObject.SetActive(true);

                Promotion promotion = res.objects[0] as Promotion;
                noticeTitle.text = promotion.name;
                itemLifeCycleLabel.text = promotion.lifeCycle;
                noticeInfo.text = replaceSpecialSymbols(promotion.description);
                // The tips block is shown only when tips is neither null nor empty.
                if (promotion.tips != null && promotion.tips != string.Empty)
                {
                    noticeTipsWidget.gameObject.SetActive(true);
                    noticeTips.text = replaceSpecialSymbols(promotion.tips);
                }
                else
                {
                    noticeTipsWidget.gameObject.SetActive(false);
                }

                // Promotion types 2, 9 and 10 show the sign widget, whose button opens SignUI.
                if (promotion.type == 2 ||
                    promotion.type == 9 ||
                    promotion.type == 10)
                {
                    signWidget.gameObject.SetActive(true);
                }
                else
                {
                    signWidget.gameObject.SetActive(false);
                }
            }
            descScrollView.ResetPosition();
        }
        // infoWidget is shown even when the reply is null or ignored, still holding its previous
        // text.
        infoWidget.gameObject.SetActive(true);
    }

    public void qianwangButtonOnclick()
    {
        removeUIWithoutTween();
        UIUtil.createComponentUI("SignUI");
    }
    #endregion
    /// <summary>
    /// For example, a stored "Line1\nLine2" with a literal backslash shows on two lines. Null gives
    /// an empty label.
    /// </summary>
    public string replaceSpecialSymbols(string inputStr)
    {
        //将字符串中"\n"转义为回车
        return inputStr != null ? inputStr.Replace(@"\n", "\n") : string.Empty;
    }
}
/// <summary>
/// Both comparers order by ascending position through subtraction: positions 5 and 2 return 3, so 2
/// sorts first.
/// </summary>
internal class PromotionComparer : IComparer<Promotion>
{
    public int Compare(Promotion x, Promotion y)
    {
        return x.position - y.position;
    }
}
internal class MailComparer : IComparer<Mail>
{
    public int Compare(Mail x, Mail y)
    {
        return x.position - y.position;
    }
}
