/*
 * Player profile panel. Start hides the gift bag button when PlatformManager.showVIP is false and
 * calls refresh, which copies the name, level, experience and phone number from
 * DataStore.currentPlayer into the labels. Update keeps the name background in the player's colour
 * every frame, and the colour buttons send a new colour to the manor and to the server.
 */
using UnityEngine;


public class PlayerInfo : PopFVUI
{
    public UILabel playerName;
    public UISprite nameBack;
    public UILabel playerLevel;
    public UISlider expSlider;
    public UILabel playerExp;
    public UILabel phoneNumber;

    void Start()
    {
        if(!PlatformManager.showVIP)
        {
            GameObject go = transform.FindChild("GiftBagButton").gameObject;
            go.SetActive(false);
        }
        refresh();
    }

    public void refresh()
    {
        if (DataStore.currentPlayer != null)
        {
            playerName.text = DataStore.currentPlayer.name;
            playerLevel.text = DataStore.currentPlayer.level + StringConstants.LEVEL;
            // The slider shows exp as a share of the amount for this level, so 150 of 300 gives
            // 0.5; the label truncates both numbers to whole values.
            expSlider.value = (float)DataStore.currentPlayer.exp / (float)DataStore.currentPlayer.expCurrLevel;
            playerExp.text = (int)DataStore.currentPlayer.exp + "/" + (int)DataStore.currentPlayer.expCurrLevel;
            phoneNumber.text = DataStore.currentPlayer.phoneNumber.ToString();
        }

    }
    void Update()
    {
        // The colour is read every frame, so a colour change shows without calling refresh.
        if (DataStore.currentPlayer != null)
        {
            nameBack.color = DataStore.currentPlayer.color;
        }
    }
    public void remove()
    {
        UIUtil.removeUI(gameObject);
    }

    private void changeColor(Color color)
    {
        ManorManager.getInstance().changePlayerColor(color);
        // The server call is made after the manor call, passes the player's intColor as a string
        // and gives no callback.
        PlayerAction.changePlayerColor(DataStore.currentPlayer.intColor.ToString(), null);
    }

    public void changeColorRedClick()
    {
        changeColor(new Color(1, 0, 0));
    }

    public void changeColorGreenClick()
    {
        changeColor(new Color(0, 0.6f, 0.1f));
    }

    public void changeColorOrangeClick()
    {
        changeColor(new Color(1, 0.3f, 0));
    }

    public void changeColorYellowClick()
    {
        changeColor(new Color(1, 0.6f, 0));
    }

    public void changeColorBlueClick()
    {
        changeColor(new Color(0, 0.33f, 1));
    }

    public void changeColorPurpleClick()
    {
        changeColor(new Color(1, 0.3f, 1));
    }

    public void giftBagButton()
    {
        UIUtil.createComponentUI("GiftBagUI", null, true, false, null);
    }

    public void onClickBindingPhoneButton()
    {
        BindingPhoneNumberUI b = (BindingPhoneNumberUI)(UIUtil.createComponentUI("BindingPhoneNumberUI", null, true, false, null));
        if (b != null)
        {
            // The binding dialog gets refresh as its callback, so the phone label can update
            // afterwards.
            b.onClick = this.refresh;
        }
    }
}
