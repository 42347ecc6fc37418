/*
 * Battle button for one hero (a BattleMechServlet). Each frame it fills the hp and mp sprites from
 * the hero's current and maximum values. When the mp fill is full, it shows the ready marker and
 * turns the collider back on. The owning BattleUI's bob field holds the one selected order button,
 * shared with other BattleOrderButton types. Clicking selects this button and starts a skill cast;
 * clicking it again cancels; clicking another button moves the selection. finish marks the skill
 * as used and turns the collider off until mp is full again.
 */
using UnityEngine;

public class HeroButton : UIButton,BattleOrderButton
{
    public UIAvatar avatar;
    public UISprite cd;
    public UISprite xuanzhong;
    public UISprite ready;
    public BattleUI bui;
    private float heroHP;
    private float heroMP;
    private UISprite skillCDSprite;

    private float MaxHP;
    private float MaxMP;
    
    private UISlider sliderHP;
    private UISlider sliderMP;
    public UISprite hp;
    public UISprite mp;

    private BattleMechServlet m_battlehero;

    /// <summary>
    /// Set from create's enable argument. While it is false, clicks are ignored completely.
    /// </summary>
    private bool canClick = false;

    void Awake()
    {
		avatar=transform.FindChild("avatar").GetComponent<UIAvatar>();
		cd=transform.FindChild("cd").GetComponent<UISprite>();
		xuanzhong=transform.FindChild("xuanzhong").GetComponent<UISprite>();
		ready=transform.FindChild("ready").GetComponent<UISprite>();
		mp=transform.FindChild("mp").GetComponent<UISprite>();
		hp=transform.FindChild("hp").GetComponent<UISprite>();
	}
	
	void Start ()
    {
		SetState(State.Normal, false);
		// BattleUI is looked up two levels above this button, so the button must sit at that depth
		// under the battle UI.
		bui=transform.parent.parent.gameObject.GetComponent<BattleUI>();
	}
    void Update()
    {

        // m_battlehero must be set through setHeroButton before the first Update, because nothing
        // here checks it for null.
        hp.fillAmount = m_battlehero.m_hpCurrent / m_battlehero.m_hpMax;
        mp.fillAmount = m_battlehero.m_mpCurrent / m_battlehero.m_mpMax;
        if (mp.fillAmount >= 1)//魔量满级，free
        {
            mp.fillAmount = 1;
            // Acts only on the change from not ready to ready. If finish runs while mp is still
            // full, the next frame turns the marker and collider back on.
            if (ready.enabled == false)
            {
                ready.enabled = true;
                GetComponent<BoxCollider>().enabled=true;
            }
           
        }
        else
        {
            if (ready.enabled == true)
            {
                ready.enabled = false;
            }
        }
	}


    public static HeroButton create(int index,GameObject parent,BattleMechServlet bh,bool enable)
    {
        HeroButton skill = UIUtil.createComponentUI("HeroButton", parent, false) as HeroButton;
        int width = skill.GetComponent<UIWidget>().width;
        skill.setHeroButton(bh);
        skill.canClick = enable;
        return skill;
        
    }
    
    public void setHeroButton(BattleMechServlet bh)
    {
        m_battlehero=bh;
        avatar.normalSprite = bh.getButtonAvatar();
    }
    protected override void OnClick()
    {
        if (!canClick)
        {
            return;
        }
        base.OnClick();

        // bui.bob is null when no order is pending. Then this button becomes the selection and
        // starts its cast.
        if (bui.bob == null)
        {
            bui.bob = this;
            begin();
        }
        else
        {
            // Clicking the selected button again clears its highlight, cancels the pending order
            // in BattleManager and leaves nothing selected.
            if (bui.bob as HeroButton == this)
            {
                cancel();
                BattleManager.getInstance().cancelBattleOrder();
                bui.bob = null;
            }
            else
            {
                // Another button was selected: its highlight is cleared first, then this button
                // takes over and starts its own cast.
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
        // While the cooldown sprite shows any fill, presses leave the visual state unchanged.
        if (cd.fillAmount > 0)
        {
            return;
        }
        else
        {
            if (!isPressed)
            {
                SetState(State.Normal, false);
            }
            else
            {
                SetState(State.Pressed, false);
            }
        }
    }

    public  void cancel()
    {
        xuanzhong.enabled = false;
    }

    public void finish()
    {
        // Sets the cooldown fill, which makes OnPress ignore presses, and clears the ready and
        // selected markers.
        cd.fillAmount = (float)10;
        ready.enabled = false;
        xuanzhong.enabled = false;
        GetComponent<BoxCollider>().enabled = false;
    }

    public void begin()
    {
        // The cast request goes to BattleManager first, then the selection highlight is shown.
        BattleManager.getInstance().clickCastSkill(m_battlehero);

        xuanzhong.enabled = true;
    }
}
