/*
 * Owns the chat window and the red dot on its toggle button that marks unseen messages. Start
 * creates the window, points its switch button back to onClickSwitchBtn, hides it, and registers
 * refreshForNewMessage with GameManager's listen callbacks; OnDestroy removes that callback again.
 * While the window is closed, the red dot is set by comparing messages against
 * GameManager.viewMsgTime, which openChatWindow moves up to the newest message's time. The open
 * state is read from ChatWindow's static flag, which that component sets in OnEnable and
 * OnDisable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChatWidget : MonoBehaviour
{
    public static ChatWidget instance = null;

    private bool newMessage = false;
    private UIButton chatBtn;
    private UISprite chatBtnRedPoint;
    private ChatWindow chatWindow;

    private static readonly float REFRESH_SPACE = 10f;
    private float refreshTimer;

    public bool windowOpened
    {
        get { return ChatWindow.chatWindowOpened; }
    }

    void Start()
    {
        instance = this;
        chatWindow = UIUtil.createComponentUI("ChatWindow", gameObject) as ChatWindow;
        chatBtn = chatWindow.chatBtn;
        chatWindow.deleClick = this.onClickSwitchBtn;
        chatBtnRedPoint = chatWindow.chatBtnRedPoint;
        closeChatWindow(false);
        // The Contains check stops a repeated Start from adding the same callback twice.
        if (GameManager.getInstance().listenCallback.Contains(refreshForNewMessage) == false)
        {
            GameManager.getInstance().listenCallback.Add(refreshForNewMessage);
        }
        GameManager.getInstance().listenDelta = 0.001f;
    }
    void OnDestroy()
    {
        if (GameManager.getInstance().listenCallback.Contains(refreshForNewMessage))
        {
            GameManager.getInstance().listenCallback.Remove(refreshForNewMessage);
        }
    }

    void Update()
    {

        // While the window is open, the red dot is cleared every frame. The window is closed
        // without a tween as soon as another UI is up or a building is selected.
        if (windowOpened)
        {
            newMessage = false;
            if (UIUtil.hasUI())
            {
                closeChatWindow(false);
            }
            else if (ManorManager.getInstance() != null && ManorManager.getInstance().getSelectedBuilding() != null)
            {
                closeChatWindow(false);
            }
        }
        else 
        {
            // While the window is closed, unseen messages are also checked every REFRESH_SPACE
            // (10) seconds, in addition to the GameManager callback.
            refreshTimer += Time.deltaTime;
            if (refreshTimer >= REFRESH_SPACE) {
                refreshForNewMessage();
                refreshTimer = 0;
            }
        }

        if (newMessage)
        {
            chatBtnRedPoint.gameObject.SetActive(true);
        }
        else {
            chatBtnRedPoint.gameObject.SetActive(false);
        }
    }

    void refreshForNewMessage()
    {
        // Once set, newMessage stays true until the window opens. Only messages not yet shown and
        // newer than viewMsgTime count.
        if (!newMessage && !windowOpened)
        {
            foreach (ChatMessage unshow in GameManager.getInstance().msgList)
            {
                if (unshow.showed == false && unshow.createTime > GameManager.getInstance().viewMsgTime)
                {
                    newMessage = true;
                    break;
                }
            }
        }
    }

    public void openChatWindow(bool tween = false)
    {
        if (windowOpened)
            return;

        // Opening is refused while another UI is up. Any selected building is deselected, so that
        // Update does not close the window again straight away.
        if (UIUtil.hasUI())
            return;
        if (ManorManager.getInstance() != null && ManorManager.getInstance().getSelectedBuilding() != null) {
            ManorManager.getInstance().unselectAllBuilding();
        }

        if (tween)
        {
            // Opening moves the window to x 0 and closing moves it to x -430, either as a 0.2 s
            // tween or at once.
            TweenPosition.Begin(chatWindow.gameObject, 0.2f, new Vector3(0, 0, 0));
        }
        else
        {
            chatWindow.transform.localPosition = new Vector3(0, 0, 0);
        }
        
        // Enabling the ChatWindow component runs its OnEnable, which fills the list and sets the
        // shared open flag.
        chatWindow.enabled = true;

         GameManager.getInstance().viewMsgTime = getLastMsgTime();
    }

    public void closeChatWindow(bool tween = false)
    {
        if (!windowOpened)
            return;
        if (tween)
        {
            TweenPosition.Begin(chatWindow.gameObject, 0.2f, new Vector3(-430, 0, 0));
        }
        else
        {
            chatWindow.transform.localPosition = new Vector3(-430, 0, 0);
        }
        
        chatWindow.enabled = false;
    }

    public void onClickSwitchBtn()
    {
        if (windowOpened)
        {
            closeChatWindow(true);
        }
        else
        {
            openChatWindow(true);
        }
    }

    /// <summary>
    /// Returns 0 for an empty message list.
    /// </summary>
    public double getLastMsgTime()
    {
        double lastTime = 0;
        foreach (ChatMessage msg in GameManager.getInstance().msgList)
        {
            if (msg.createTime > lastTime)
            {
                lastTime = msg.createTime;
            }
        }
        return lastTime;
    }
}
