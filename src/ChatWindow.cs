/*
 * Shows the chat messages of one channel at a time and sends new ones. OnEnable marks messages
 * that have no row as unshown and rebuilds from GameManager.msgList. refresh adds at most one new
 * row per call and pushes refreshTimer to its limit, so Update calls refresh again on the next
 * frame and a batch of messages is added one per frame. Rows are kept in chatMsgMap, keyed by
 * creation time, and stacked downward from the last row added. chatWindowOpened follows this
 * component's enabled state and is read by ChatWidget.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChatWindow : MonoBehaviour
{
    public UIScrollView scrollView;
    public UISprite playerAvatar;
    public UILabel playerNameLabel;
    public UILabel playerLevelLabel;

    // Channel labels
    public UILabel currChannelLabel;
    public UILabel leftChannelLabel;
    public UILabel rightChannelLabel;

    public UIButton currChannelBtn;
    public UIButton leftChannelBtn;
    public UIButton rightChannelBtn;

    public UIButton chatBtn;
    public UISprite chatBtnRedPoint;

    public UIScrollBar scrollBar;

    public UIInput chatInput;

    public delegate void deleClickSwitchBtn();
    public deleClickSwitchBtn deleClick;

    public UIWidget widget;
    private Dictionary<double, ChatDialogItemBase> chatMsgMap = new Dictionary<double, ChatDialogItemBase>();
    /// <summary>
    /// Frames left before scrolling to the newest row; -1 means no scroll is waiting. At 0, Update
    /// resets the scroll view if scrollNow is still set.
    /// </summary>
    public int repoFrame = 2;

    /// <summary>
    /// listenNow asks Update to reset GameManager's listen settings once. scrollNow marks that the
    /// list should jump to its end, and a drag clears it.
    /// </summary>
    public bool listenNow = false;
    private bool scrollNow = false;

    public ChatChannel currChannel;
    public enum ChatChannel : int { 
        SYSTEM = 0,
        WORLD = 1,
        CAMP = 2,
        GUILD = 3,
    }

    private static readonly float REFRESH_SPACE = 10f;
    private float refreshTimer;
    private ChatDialogItemBase lastCDItem;
    public static bool chatWindowOpened { get; private set; }

    // Use this for initialization
    void Start()
    {
        currChannel = ChatChannel.WORLD;
        chatWindowOpened = true;
	}

    void OnEnable() {
        setPlayerInfo();
        List<ChatMessage> msgList = GameManager.getInstance().msgList;
        foreach (ChatMessage unshow in msgList)
        {
            ChatDialogItemBase cdItem;
            // Messages that already have a row get their time label updated. The rest are marked
            // unshown so that refresh builds rows for them.
            if (chatMsgMap.TryGetValue(unshow.createTime, out cdItem))
            {
                cdItem.refresh(unshow);
            }
            else
            {
                unshow.showed = false;
            }
        }
        refresh(GameManager.getInstance().msgList);
        repoFrame = 2;
        listenNow = true;
        scrollNow = true;
        if (GameManager.getInstance().listenCallback.Contains(listenCallback) == false)
        {
            GameManager.getInstance().listenCallback.Add(listenCallback);
        }
        chatWindowOpened = true;
        changeTitleLabel();
    }

    void OnDisable() {
        chatWindowOpened = false;
        if (GameManager.getInstance().listenCallback.Contains(listenCallback))
        {
            GameManager.getInstance().listenCallback.Remove(listenCallback);
        }
    }

	// Update is called once per frame
	void Update () {

        if (scrollView.isDragging && scrollNow)
        {
            scrollNow = false;
        }

        if (listenNow)
        {
            GameManager.getInstance().listenDelta = 0.001f;
            GameManager.getInstance().waitListenCB = false;
            listenNow = false;
        }

        // Refreshes every REFRESH_SPACE seconds, or on the next frame when refresh or
        // listenCallback has pushed the timer to its limit.
        refreshTimer += Time.deltaTime;
        if (refreshTimer >= REFRESH_SPACE)
        {
            refreshTimer = 0;
            refresh(GameManager.getInstance().msgList);
        }

        if (repoFrame > 0)
        {
            repoFrame--;
        }

        // When refresh adds a row from Update, repoFrame is set to 2 and lowered to 1 in the same
        // frame. The scroll reset therefore runs on the first frame after rows stop arriving.
        if (repoFrame == 0) {
            if (scrollNow)
            {
                scrollView.ResetPosition();
                scrollBar.value = 1f;
            }
            repoFrame = -1;
        }
	}

    /// <summary>
    /// Sorts msgList in place by ascending creation time, so rows are added oldest first and each
    /// one lands below the one before. Messages outside currChannel are skipped, and shown ones get
    /// a time refresh until the first unshown one is reached. Returns whether a row was added.
    /// </summary>
    public bool refresh(List<ChatMessage> msgList)
    {
        int newMsg = 0;
        msgList.Sort(new ChatMsgComparer());
        foreach (ChatMessage msg in msgList)
        {
            if (!showMsgInChannel(msg, currChannel))
            {
                continue;
            }

            if (!msg.showed)
            {
                addNewChatDialogItem(msg);
                msg.showed = true;
                ++newMsg;
                refreshTimer = REFRESH_SPACE; 
                break;
            }else{
                ChatDialogItemBase cdItem;
                if (chatMsgMap.TryGetValue(msg.createTime, out cdItem))
                {
                    cdItem.refresh(msg);
                }
            }
        }

        if (newMsg > 0)
        {
            repoFrame = newMsg + 1;
        }
        return newMsg > 0;
    }

    bool showMsgInChannel(ChatMessage msg, ChatChannel chn) {
        // System messages (channel 0) appear in the world tab. Every other message needs its
        // channel number to match the tab's.
        if (msg.channel == 0 && chn == ChatChannel.WORLD)
        {
            return true;
        }
        return msg.channel == (int)chn;
    }

    /// <summary>
    /// World is always allowed, guild needs an alliance and camp needs a camp. Any other channel,
    /// SYSTEM included, is refused with an empty message.
    /// </summary>
    bool channelAllowed(ChatChannel channel, bool showTip = false)
    {
        bool allow = false;
        string message = string.Empty;
        if (channel == ChatChannel.WORLD)
        {
            allow = true;
        }
        else if (channel == ChatChannel.GUILD)
        {
            allow = DataStore.currentPlayer.alliance == null ? false : true;
            message = StringConstants.JOIN_ALLIANCE_PLEASE;
        }
        else if (channel == ChatChannel.CAMP)
        {
            allow = DataStore.currentPlayer.camp == null ? false : true;
            message = StringConstants.JOIN_CAMP_PLEASE;
        }
        if (!allow && showTip)
        {
            TipUtil.createInfoTip(message);
        }
        return allow;
    }

    public void addNewChatDialogItem(ChatMessage msg)
    {
        ChatDialogItemBase cdItem = null;
        // A message whose createTime matches an existing row gets no new row. A type other than 0
        // (normal) or 2 (system) gets none either.
        if (chatMsgMap.ContainsKey(msg.createTime))
        {
            return;
        }
        if (msg.type == 0)
        {
            cdItem = ChatDialogItemNormal.createItem(msg, widget.gameObject, true);
        }
        else if (msg.type == 2)
        {
            cdItem = ChatDialogItemSystem.createItem(msg, widget.gameObject);
        }
        else {
            return;
        }
        addNewChatDialogItem(cdItem);
    }

    public void addNewChatDialogItem(ChatDialogItemBase cdItem)
    {
        // The row object already exists at this point, so a duplicate key destroys it rather than
        // leaving it under widget.
        if (chatMsgMap.ContainsKey(cdItem.getSendTime()))
        {
            Destroy(cdItem.gameObject);
            return;
        }
        cdItem.transform.localPosition = new Vector3(0, getInsertPosY(), 0);
        lastCDItem = cdItem;

        chatMsgMap.Add(cdItem.getSendTime(), cdItem);
    }

    /// <summary>
    /// The first row goes at y -220 and each later one at the previous row's y minus its height;
    /// for example, -220 with a height of 80 gives -300.
    /// </summary>
    private int getInsertPosY()
    {
        if (lastCDItem == null)
        {
            return -220;
        }

        return (int)lastCDItem.transform.localPosition.y - lastCDItem.getItemHeight();
    }

    public void onClickSendButton(){

        if (!channelAllowed(currChannel, true))
        {
            return;
        }

        // The checks run in order: channel permission, then chatLevel, then empty input. Only text
        // that passes all three is filtered, sent with the channel number as a string, and then
        // cleared from the input.
        if (DataStore.currentPlayer.level < DataStore.gameConfiguration.chatLevel)
        {
            string message = string.Format(StringConstants.CHAT_FUN_AFTER_10_LEVEL, DataStore.gameConfiguration.chatLevel);
            TipUtil.createInfoTip(message);
        }
        else if (String.IsNullOrEmpty(chatInput.value))
        {
            TipUtil.createInfoTip(StringConstants.NO_SEND_EMPTY_CONTENT);
        }
        else
        {
            PlayerAction.talk(((int)currChannel).ToString(), StringConstants.filteChatMessage(chatInput.value), talkCallback);
            chatInput.value = string.Empty;
        }
    }

    public void onClickSwitchBtn()
    {
        if (deleClick != null)
        {
            deleClick();
        }
    }

    public void onClickTabBtnAlly()
    {
        changeChannel(ChatChannel.GUILD);
    }

    public void onClickTabBtnSide()
    {
        changeChannel(ChatChannel.CAMP);
    }

    public void onClickTabBtnWorld()
    {
        changeChannel(ChatChannel.WORLD);
    }

    void changeChannel(ChatChannel channel)
    {
        if (channel == currChannel)
            return;
        if (!channelAllowed(channel, true))
        {
            return;
        }

        this.currChannel = channel;
        List<ChatMessage> msgList = GameManager.getInstance().msgList;
        // Every message is marked unshown so that refresh rebuilds the list for the new channel.
        foreach (ChatMessage msg in msgList)
        {
            msg.showed = false;
        }

        lastCDItem = null;
        // DetachChildren takes the rows out of widget at once, because Destroy only removes them
        // at the end of the frame. With lastCDItem cleared, the rebuilt list starts again at y
        // -220.
        widget.transform.DetachChildren();
        foreach (ChatDialogItemBase cdItem in chatMsgMap.Values)
        {
            Destroy(cdItem.gameObject);
        }
        chatMsgMap.Clear();
        refresh(msgList);

        changeTitleLabel();
        scrollNow = true;
    }

    void changeTitleLabel()
    {
        // The label texts stay fixed. All three labels are reset to normal size, and only the
        // current channel's label is then scaled up to 1.25 over 0.15 s.
        currChannelLabel.text = StringConstants.CHAT_CHANNEL[1];
        leftChannelLabel.text = StringConstants.CHAT_CHANNEL[2];
        rightChannelLabel.text = StringConstants.CHAT_CHANNEL[3];

        UILabel sizeL = null;
        leftChannelLabel.transform.localScale = Vector3.one;
        currChannelLabel.transform.localScale = Vector3.one;
        rightChannelLabel.transform.localScale = Vector3.one; 

        if (currChannel == ChatChannel.WORLD)
        {
            sizeL = currChannelLabel;
        }
        else if (currChannel == ChatChannel.CAMP)
        {
            sizeL = rightChannelLabel;
        }
        else if (currChannel == ChatChannel.GUILD)
        {
            sizeL = leftChannelLabel;
        }
        if (sizeL != null)
        {
            TweenScale.Begin(sizeL.gameObject, 0.15f, Vector3.one * 1.25f);
        }
    }

    /// <summary>
    /// After a send, the next Update resets GameManager's listen settings, and the list jumps to
    /// its end once a new row arrives.
    /// </summary>
    void talkCallback(Result re) {
        listenNow = true;
        scrollNow = true;
    }

    void setPlayerInfo()
    {
        Player player = DataStore.currentPlayer;
        playerAvatar.spriteName = player.prefab;
        playerNameLabel.text = player.name;
        playerLevelLabel.text = player.level.ToString();
    }

    /// <summary>
    /// Registered with GameManager while the window is enabled; pushing the timer to its limit
    /// makes the next Update refresh the list.
    /// </summary>
    public void listenCallback() {
        if (chatWindowOpened)
        {
            refreshTimer = REFRESH_SPACE;
        }
    }

    private class ChatMsgComparer : IComparer<ChatMessage>
    {
        /// <summary>
        /// Orders by ascending createTime. The difference is cut to an int, so times less than 1
        /// apart compare as equal.
        /// </summary>
        public int Compare(ChatMessage x, ChatMessage y)
        {
            return (int)(x.createTime - y.createTime);
        }
    }
}
