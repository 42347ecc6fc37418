/*
 * Battle button for one soldier type. Each frame it enables itself and turns the price green when
 * intMoney covers the build price, and otherwise disables itself and turns the price red. It
 * shares the bob selection slot on the owning BattleUI with other order buttons: a click selects
 * it and asks BattleManager to build, a second click cancels, and clicking another button moves
 * the selection. finish clears the highlight and turns the collider off, and nothing in this class
 * turns it back on.
 */
using UnityEngine;

public class SoldierButton : UIButton,BattleOrderButton
{
    [HideInInspector]
    public BattleSoldier m_soldierConfig;

    public UISprite xuanzhong;
    public UIAvatar avatar;
    
    public BattleUI bui;
    
    public string prefabStr
    {
        get;
        private set;
    }

    void Awake()
    {
		avatar=transform.FindChild("avatar").GetComponent<UIAvatar>();
		xuanzhong=transform.FindChild("xuanzhong").GetComponent<UISprite>();
	}
	
	void Start ()
    {
		SetState(State.Normal, false);
		bui=transform.parent.parent.gameObject.GetComponent<BattleUI>();
	}

    void Update()
    {
        // Checked for null because Update can run before setButton has stored a config.
        if (BattleManager.getInstance() != null && m_soldierConfig != null)
        {
            if (BattleManager.getInstance().intMoney >= m_soldierConfig.buildPrice)
            {
                isEnabled = true;
                transform.FindChild("price").GetComponent<UILabel>().color = Color.green;
            }
            else
            {
                isEnabled = false;
                transform.FindChild("price").GetComponent<UILabel>().color = Color.red;
            }
        }
    }

    public void setButton(BattleSoldier sc)
    {
        m_soldierConfig = sc;
        // The price starts red until the first Update compares it with the player's money.
        transform.FindChild("price").GetComponent<UILabel>().text = m_soldierConfig.buildPrice.ToString();
        transform.FindChild("price").GetComponent<UILabel>().color = Color.red;
        prefabStr = sc.prefab;
        avatar.normalSprite = prefabStr;
    }

    public static SoldierButton create(int index,GameObject parent,
    BattleSoldier sc)
    {
        SoldierButton skill = UIUtil.createComponentUI("SoldierButton", parent, false) as SoldierButton;
        int width = skill.GetComponent<UIWidget>().width;
        // Lays buttons out leftward from -50. With a width of 80, index 2 is placed at -50 + (-90
        // × 2) = -230.
        skill.transform.localPosition = new Vector3(-50+(-10-width)*index, 0, 0);
        skill.setButton(sc);
        return skill;
        
    }
    
    protected override void OnClick()
    {
        // This check reads currentMoney, while Update's enabled state reads intMoney.
        if (BattleManager.getInstance().currentMoney < m_soldierConfig.buildPrice)
        {
            return;
        }
        base.OnClick();

        if (bui.bob == null)
        {
            bui.bob = this;
            begin();
        }
        else
        {
            // Clicking the selected button again cancels the pending order in BattleManager and
            // leaves nothing selected.
            if (bui.bob == this)
            {
                cancel();
                BattleManager.getInstance().cancelBattleOrder();
                bui.bob = null;
            }
            else
            {
                bui.bob.cancel();
                bui.bob = this;
                begin();
            }
        }
        
    }

    protected override void OnHover(bool isOver)
    {
       
    }

    public void toggleOnChange()
    {
        
       
    }

    protected override void OnDragOut()
    {
        
    }

    protected override void OnDragOver()
    {
        
    }

    protected override void OnPress(bool isPressed)
    {
		if ( !isPressed ) {
			SetState(State.Normal, false);
		} else {
			SetState(State.Pressed, false);
		}
		// Passes the press to the avatar, so its sprite reacts along with the button state.
		avatar.OnPress (isPressed);
    }

    public  void cancel()
    {
        xuanzhong.enabled = false;
    }

    public void finish()
    {
        xuanzhong.enabled = false;
        GetComponent<BoxCollider>().enabled = false;
    }

    public void begin()
    {
        BattleManager.getInstance().clickBuildSoldier(m_soldierConfig);

        xuanzhong.enabled = true;
    }

}
