/*
 * Defines chat row components that the chat window creates from prefabs and stacks in a list. The
 * base class keeps the shown message, reports its creation time (which the window uses as the
 * row's key) and reports a row height. The normal row shows sender name, level badge, avatar, text
 * and elapsed time; the system row shows announcement text and elapsed time. refresh only rewrites
 * the elapsed-time label, so the rest of a row is fixed once it is built.
 */
using System;
using UnityEngine;

public class ChatDialogItemBase : MonoBehaviour
{
    public bool isLocalChat = false;
    public long localTimeStamp = 0;
    protected ChatMessage chatMsg = null;
    
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public virtual int getItemHeight() { return 0; }


    /// <summary>
    /// Returns 0 when no message is set, as for a row built from a local message string.
    /// </summary>
    public virtual double getSendTime() {
        if (chatMsg == null) {
            return 0;
        }
        return chatMsg.createTime;
    }

    public virtual void refresh(ChatMessage msg)
    {

    }
}

public class ChatDialogItemNormal : ChatDialogItemBase
{
    public UILabel senderName;
    public UILabel chatContent;
    public UILabel timeLabel;
    public UISprite senderAvatarSpr;
    public UILabel senderLevelLabel;
    public UISprite senderLevelWidget;

    public UISprite cutLine;

    /// <summary>
    /// The height is how far the cut line sits below the row's origin: a cut line at local y -80
    /// gives 80, which the window subtracts to place the next row.
    /// </summary>
    public override int getItemHeight()
    {
        return (int)-cutLine.transform.localPosition.y;
    }

    /// <summary>
    /// showTime only turns the time label's object on or off; init still fills in its text.
    /// </summary>
    public static ChatDialogItemNormal createItem(ChatMessage msg, GameObject parent, bool showTime = true)
    {
        ChatDialogItemNormal item = UIUtil.createComponentUI("ChatDialogItemNormal", parent) as ChatDialogItemNormal;
        item.init(msg);

        item.timeLabel.gameObject.SetActive(showTime);
        return item;
    }

    void init(ChatMessage msg)
    {
        chatMsg = msg;
        isLocalChat = false;

        if (msg.sender != null)
        {
            senderName.text = msg.sender;
        }
        else
        {
            senderName.text = StringConstants.ANONYMOUS;
        }

        if (msg.talk != null)
        {
            chatContent.text = msg.talk;
        }
        else
        {
            chatContent.text = String.Empty;
        }

        // The label shows time elapsed since the message. The difference between server time and
        // createTime is divided by 1000 before formatting; for example, serverTime 125000 and
        // createTime 5000 pass 120. A createTime of 0 or less leaves the label empty.
        if (msg.createTime > 0)
        {
            string time = StringConstants.getTime((GameManager.getInstance().serverTime - msg.createTime) / 1000, 1);
            timeLabel.text = time + StringConstants.TIME_BEFORE;
        }
        else {
            timeLabel.text = string.Empty;
        }

        // A level of 0 or less hides the whole level badge, not just the number.
        if (msg.senderLevel > 0)
        {
            senderLevelWidget.gameObject.SetActive(true);
            senderLevelLabel.text = msg.senderLevel.ToString();
        }
        else
        {
            senderLevelWidget.gameObject.SetActive(false);
        }

        if (msg.senderPrefab != null)
        {
            senderAvatarSpr.spriteName = msg.senderPrefab;
        }
        else
        {
            senderAvatarSpr.spriteName = "zhushou";
        }
    }

    /// <summary>
    /// Builds a row for text typed by the local player, with no ChatMessage behind it, so
    /// getSendTime returns 0 for it. Only the name and text are filled in.
    /// </summary>
    void init(string loaclMSG, long timeStamp)
    {
        chatMsg = null;
        isLocalChat = true;
        localTimeStamp = timeStamp;

        senderName.text = DataStore.currentPlayer.name;
        chatContent.text = loaclMSG;
    }

    public override void refresh(ChatMessage msg)
    {
        base.refresh(msg);

        // Only a positive createTime updates the label; otherwise the earlier text stays.
        if (msg.createTime > 0) {
            string time = StringConstants.getTime((GameManager.getInstance().serverTime - msg.createTime) / 1000, 1);
            timeLabel.text = time + StringConstants.TIME_BEFORE;
        }
    }
}

public class ChatDialogItemSystem : ChatDialogItemBase
{

    public UILabel chatContent;
    public UILabel timeLabel;

    public UISprite cutLine;

    public static ChatDialogItemSystem createItem(ChatMessage msg, GameObject parent)
    {
        ChatDialogItemSystem item = UIUtil.createComponentUI("ChatDialogItemSystem", parent) as ChatDialogItemSystem;
        item.init(msg);
        return item;
    }

    public override int getItemHeight()
    {
        return (int)-cutLine.transform.localPosition.y;
    }

    void init(ChatMessage msg)
    {
        chatMsg = msg;

        // The shown text comes from parseSystemAnnounce, not from talk directly; talk only decides
        // whether that call is made.
        if (msg.talk != null)
        {
            chatContent.text = msg.parseSystemAnnounce();
        }
        else
        {
            chatContent.text = String.Empty;
        }

        if (msg.createTime > 0)
        {
            string time = StringConstants.getTime((GameManager.getInstance().serverTime - msg.createTime) / 1000, 1);
            timeLabel.text = time + StringConstants.TIME_BEFORE;
        }
        else {
            timeLabel.text = string.Empty;
        }
    }
      
    public override void refresh(ChatMessage msg)
    {
        base.refresh(msg);

        if (msg.createTime > 0)
        {
            string time = StringConstants.getTime((GameManager.getInstance().serverTime - msg.createTime) / 1000, 1);
            timeLabel.text = time + StringConstants.TIME_BEFORE;
        }

    }
}
