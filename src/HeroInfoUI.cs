/*
 * Shows the local player's heroes and soul-stone entries in two grids, plus a detail panel for the
 * selected hero. init creates the fixed icons and asks HeroAction for the hero list.
 * resultCallBack stores the Player, and refresh rebuilds both grids and requests the selected
 * hero, whose reply reaches displayHeroCallBack and then displayHeroInfo. currentHero,
 * currentHeroIcon, localPlayer and canLevelUp are shared across these callbacks, so refresh only
 * draws once localPlayer is set, and levelUp relies on displayHeroInfo having set canLevelUp. The
 * buttons send level-up, breakthrough, pilot and avatar requests, or open the pathway, skill and
 * gold-purchase screens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroInfoUI : PopFVUI
{
    /// <summary>
    /// Optional. When set, its mech is requested again through MechAction.viewMech whenever hero
    /// details are shown or a pilot is appointed.
    /// </summary>
    public WeaponInfo weaponinfo;
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel atkLabel;
	public UILabel defLabel;
	public UILabel hpLabel;
    public UILabel adaptLabel;
	public Transform HeroIconPos;
	public Transform MechPos;
    public Transform SkillIconPos;
	public UIGrid grid;
    public UIGrid grid2;
    public UISprite spriteline;
	public UISlider stoneslider;
	public UILabel stonesliderLabel;
	public UILabel gold;
	public UIButton selectButton;

	private HeroIcon heroIcon;
    private SkillIcon skillIcon;
	private ArmorIcon mechIcon;
	/// <summary>
	/// Set in displayHeroInfo from the level-up requirement with paType 6, and read by levelUp to
	/// choose between the request and the not-enough-money tip.
	/// </summary>
	private bool canLevelUp;
	private Player localPlayer;
	/// <summary>
	/// Hero shown in the detail panel and replaced by each viewHero reply. When it is null, refresh
	/// falls back to the first icon in the filtered list.
	/// </summary>
	public Hero currentHero;
	/// <summary>
	/// Passed to MechAction.appointPilot by selectHero. The select button is only turned on when
	/// this is not the literal text "null".
	/// </summary>
	public string mechId;

	public UISprite rightBG;
	public UISprite rightBG_Stone;

    /// <summary>
    /// Icon that gets the highlight and red point. It is also re-clicked after a gold purchase.
    /// </summary>
    private HeroIcon currentHeroIcon;

	//筛选兵种
	public UILabel mechTypeLabel;
	public UIPopupList popList;

    //技能
    public UILabel skillLabel;
    public UILabel skillLabel2;
    private UIButton levelup1;
    private UIButton levelup2;
    private UILabel skillLelel1Label;
    private UILabel skillLelel2Label;
    private Transform skillWidget;

    private void Awake()
    {
        base.Awake();
		// The filter holds ALLTYPE first, then each HERO_MECH_TYPE entry. Starting on item 0 makes
		// the first refresh show every hero.
		popList.Clear();
		popList.AddItem(StringConstants.ALLTYPE);
		
		foreach(var s in StringConstants.HERO_MECH_TYPE)
			popList.AddItem(s);
		popList.value = popList.items[0];

		// The skill buttons and level labels are found by child name under RightBG/skillWidget.
		// Renaming those objects in the prefab makes these lookups fail with a null reference.
		skillWidget = this.transform.FindChild("RightBG").FindChild("skillWidget");
		levelup1 = skillWidget.FindChild("levelup1").GetComponent<UIButton>();
		EventDelegate.Add(levelup1.onClick, onLevelup1Click);
		levelup2 = skillWidget.FindChild("levelup2").GetComponent<UIButton>();
		EventDelegate.Add(levelup2.onClick, onLevelup2Click);
		skillLelel1Label = skillWidget.FindChild("skilllevel1Label").GetComponent<UILabel>();
		skillLelel2Label = skillWidget.FindChild("skilllevel2Label").GetComponent<UILabel>();
    }

	void Start () 
    {
        base.Start();

		// Paired with delExtendBg in onClose.
		UIUtil.extendBg("ArenaBG", false, true);
		
		init();
	}

    public override void onClose()
    {
        UIUtil.delExtendBg(true);
    }
    public override void onReview()
    {
    }

	void Update () 
    {
		base.Update();
	}

	private void init()
	{
		heroIcon = HeroIcon.CreateHeroIcon(HeroIconPos.gameObject);
        skillIcon = SkillIcon.CreateSkillIcon(SkillIconPos.gameObject);
		mechIcon = ArmorIcon.CreateArmorIcon(MechPos.gameObject, false, true);

		if(mechId != "null")
			selectButton.gameObject.SetActive(true);
		
		// The reply arrives asynchronously in resultCallBack, which stores localPlayer and calls
		// refresh.
		HeroAction.viewHeroList(resultCallBack);
	}

	/// <summary>
	/// A null result keeps the previously stored player, so refresh redraws from the cached data.
	/// </summary>
	public void resultCallBack(Result r = null)
	{
		if (null != r)
		{
			localPlayer = r.objects[0] as Player;
		}

		refresh();
	}

	public void refresh()
	{
		if (null != localPlayer)
		{
			//删除
			for(int i = 0; i < grid.transform.childCount; i++)
			{
				// Destroy is deferred to the end of the frame, so childCount and the indices stay
				// stable while this loop clears the old icons.
				GameObject obj = grid.transform.GetChild(i).gameObject;
				GameObject.Destroy(obj);

				this.grid.repositionNow = true;
			}
			
			for(int i = 0; i < grid2.transform.childCount; i++)
			{
				GameObject obj = grid2.transform.GetChild(i).gameObject;
				GameObject.Destroy(obj);
				
				this.grid2.repositionNow = true;
			}
			
			//武将排序:红将->紫将->蓝将->绿将->白将， 等级从高到低显示
			List<Hero> sortlist = new List<Hero>();
			// Heroes with status 0 are bucketed by config.color 0 to 4, each bucket is sorted by
			// level from high to low, and the buckets are joined from color 4 down to 0. Heroes
			// with status 1 go to mafa instead. Any other status, or a color outside 0 to 4, is
			// left out.
			List<Hero> mafa = new List<Hero>();

            List<Hero> whitelist = new List<Hero>();
			List<Hero> greenlist = new List<Hero>();
			List<Hero> bluelist = new List<Hero>();
			List<Hero> pulist = new List<Hero>();
			List<Hero> redlist = new List<Hero>();
			
			if(localPlayer.heroes == null)
				return;
			
			for(int i = 0; i < localPlayer.heroes.Length; i++)
			{
				if (localPlayer.heroes[i].status == 0)
				{
					if (localPlayer.heroes[i].config.color == 0)
					{
                        whitelist.Add(localPlayer.heroes[i]);
					}
					else if(localPlayer.heroes[i].config.color == 1)
					{
						greenlist.Add(localPlayer.heroes[i]);
					}
					else if(localPlayer.heroes[i].config.color == 2)
					{
						bluelist.Add(localPlayer.heroes[i]);
					}
					else if(localPlayer.heroes[i].config.color == 3)
					{
						pulist.Add(localPlayer.heroes[i]);
					}
					else if(localPlayer.heroes[i].config.color == 4)
					{
						redlist.Add(localPlayer.heroes[i]);
					}
				}
				else if (localPlayer.heroes[i].status == 1)
					mafa.Add(localPlayer.heroes[i]);
			}

            whitelist.Sort(compareByLevel);
			greenlist.Sort(compareByLevel);
			bluelist.Sort(compareByLevel);
			pulist.Sort(compareByLevel);
			redlist.Sort(compareByLevel);
			
			sortlist.AddRange(redlist);
			sortlist.AddRange(pulist);
			sortlist.AddRange(bluelist);
			sortlist.AddRange(greenlist);
            sortlist.AddRange(whitelist);
			
			List<Hero> selectlist = new List<Hero>();
			
			// If popList matches none of these strings, selectlist stays empty and no hero icon is
			// built.
			if(StringConstants.ALLTYPE.Equals(popList.value))
			{
				// This assigns the same list reference, not a copy.
				selectlist = sortlist;
			}
			else if(StringConstants.MECH_TYPE[0].Equals(popList.value))
			{
				selectHeroByMechType(sortlist,selectlist,0);
			}
			else if(StringConstants.MECH_TYPE[1].Equals(popList.value))
			{
				selectHeroByMechType(sortlist,selectlist,1);
			}
			else if(StringConstants.MECH_TYPE[2].Equals(popList.value))
			{
				selectHeroByMechType(sortlist,selectlist,2);
			}	
			else if(StringConstants.MECH_TYPE[3].Equals(popList.value))
			{
				selectHeroByMechType(sortlist,selectlist,3);
			}
			else if(StringConstants.MECH_TYPE[4].Equals(popList.value))
			{
				selectHeroByMechType(sortlist,selectlist,4);
			}
			else if(StringConstants.MECH_TYPE[5].Equals(popList.value))
			{
				selectHeroByMechType(sortlist,selectlist,5);
			}
			
			if(selectlist != null && selectlist.Count > 0)
			{
				for (int i = 0; i < selectlist.Count; i++)
				{
					var heroicon = HeroIcon.CreateHeroIcon(grid.gameObject);
					heroicon.onClick += onclickHeroIcon;
					heroicon.SetHeroIconData(selectlist[i]);
					heroicon.setLocalScale(1.3f,1.3f,1);
					// If currentHero appears anywhere in the list, its icon wins; otherwise the
					// first icon becomes current. For example, a current hero at index 3 overrides
					// the index-0 default.
					if(selectlist[i] == currentHero)
					{
						currentHeroIcon = heroicon;
					}
					else if (i == 0)
					{
						currentHeroIcon = heroicon;
					}
				}
				// With no current hero, the first filtered hero is highlighted and requested.
				// Otherwise the current hero is reloaded, so its details stay in view across
				// filter redraws.
				if(null == currentHero)
				{
					if(null != selectlist[0])
					{
						currentHeroIcon.lightToggle.value = true;
						HeroAction.viewHero(selectlist[0].getStringId(), displayHeroCallBack);
                    }
				}
				else
				{
					currentHeroIcon.lightToggle.value = true;
					HeroAction.viewHero(currentHero.getStringId(), displayHeroCallBack);
				}
			}
			
			//材料排序：按颜色从高到低
			mafa.Sort(compareByColor);
			
			List<Hero> selectlist1 = new List<Hero>();
			
			if(StringConstants.ALLTYPE.Equals(popList.value))
			{
				selectlist1 = mafa;
			}
			else if(StringConstants.MECH_TYPE[0].Equals(popList.value))
			{
				selectHeroByMechType(mafa,selectlist1,0);
			}
			else if(StringConstants.MECH_TYPE[1].Equals(popList.value))
			{
				selectHeroByMechType(mafa,selectlist1,1);
			}
			else if(StringConstants.MECH_TYPE[2].Equals(popList.value))
			{
				selectHeroByMechType(mafa,selectlist1,2);
			}	
			else if(StringConstants.MECH_TYPE[3].Equals(popList.value))
			{
				selectHeroByMechType(mafa,selectlist1,3);
			}
			else if(StringConstants.MECH_TYPE[4].Equals(popList.value))
			{
				selectHeroByMechType(mafa,selectlist1,4);
			}
			else if(StringConstants.MECH_TYPE[5].Equals(popList.value))
			{
				selectHeroByMechType(mafa,selectlist1,5);
			}
			
			if(null != selectlist1)
			{
				for (int i = 0; i < selectlist1.Count; i++)
				{
					var heroicon = HeroIcon.CreateHeroIcon(grid2.gameObject);
					heroicon.onClick += onclickHeroIcon;
					// Marks this as a soul-stone entry, so onclickHeroIcon routes it to the
					// soul-stone view.
					heroicon.heroOrStone = false;
					heroicon.SetHeroIconData(selectlist1[i]);
					heroicon.setLocalScale(1.3f,1.3f,1);
				}
			}	
			
			grid.Reposition();
			// Moves the divider and the second grid below ceil(Count/2) rows of 140 units. Count 5
			// gives 3 rows, or 420, so the line sits 370 and grid2 470 below grid. Count 4 gives
			// 280, placing them 230 and 330 below.
			if (selectlist.Count > 0)
			{
				if (selectlist.Count % 2 == 0)
				{
					spriteline.transform.localPosition = new Vector3(spriteline.transform.localPosition.x, grid.transform.localPosition.y - (selectlist.Count / 2 * 140 - 50), 0);
					grid2.transform.localPosition = new Vector3(grid2.transform.localPosition.x, grid.transform.localPosition.y - (selectlist.Count / 2 * 140 + 50), 0);
				}
				else
				{
					spriteline.transform.localPosition = new Vector3(spriteline.transform.localPosition.x, grid.transform.localPosition.y - ((selectlist.Count / 2 + 1) * 140 - 50), 0);
					grid2.transform.localPosition = new Vector3(grid2.transform.localPosition.x, grid.transform.localPosition.y - ((selectlist.Count / 2 + 1) * 140 + 50), 0);
				}
			}
			grid2.Reposition();
		}
	}

	public void changeheroTypeDisplay()
	{
		// Clearing the selection makes refresh highlight and load the first hero of the new
		// filter.
		currentHero = null;
		refresh();
	}

	/// <summary>
	/// Appends to selectlist each hero whose comma-separated adaptAbilitys contains type; a null
	/// adaptAbilitys matches every type. A hero is added once per matching entry, and int.Parse
	/// throws on a non-numeric entry.
	/// </summary>
	public void selectHeroByMechType(List<Hero> alllist, List<Hero> selectlist, int type)
	{
		for(int i = 0; i < alllist.Count; i++)
		{
			if(alllist[i].config.adaptAbilitys != null)
			{
				string[] aalist = alllist[i].config.adaptAbilitys.Split(',');
				foreach (string heromech in aalist)
				{
					int heromechType = int.Parse(heromech);
					if (heromechType == type)
					{
						selectlist.Add(alllist[i]);
					}
                }
			}
			else
				selectlist.Add(alllist[i]);
		}
	}
	
	public void displayHeroCallBack(Result r = null)
	{
		// A null result keeps the current hero, so the panel is redrawn with the data already
		// held.
		if (null != r)
		{
			currentHero = r.objects[0] as Hero;
		}
		currentHeroIcon.showRedPoint(currentHero);
		displayHeroInfo();
	}
	
	public void doNothingCallBack(Result r = null)
	{
	} 

	public void displayHeroInfo()
	{
        // Refreshes the linked weapon view along with the hero details.
        if (weaponinfo != null)
            MechAction.viewMech(weaponinfo.localMech.getStringId(), weaponinfo.viewCallBack);

		// Every field is reset first, so values the current hero doesn't supply show blank or
		// zero.
		nameLabel.text = string.Empty;
		levelLabel.text = string.Empty;
		stonesliderLabel.text = string.Empty;
		gold.text = "0";
		mechIcon.SetArmorIconData(null);
		atkLabel.text = "0";
		defLabel.text = "0";
		hpLabel.text = "0";
        skillLabel.text = string.Empty;
        skillLabel2.text = string.Empty;
        skillLelel2Label.text = string.Empty;
		
		if (currentHero != null)
		{
			// The second skill button is only usable when the hero's config has exactly 5 stars.
			if (currentHero.config.stars != 5)
			{
				levelup2.enabled = false;
				levelup2.SetState(UIButtonColor.State.Disabled, false);
			}
			else
			{
				levelup2.enabled = true;
				levelup2.SetState(UIButtonColor.State.Normal, false);
			}
			if (currentHero.skillList != null)
			{
				if (currentHero.skillList.Length > 0)
				{
					skillWidget.gameObject.SetActive(true);
				}
				else
				{
					skillWidget.gameObject.SetActive(false);
				}
				// Only the first two skills are shown. Their text comes from the effect's
				// description value, and only when the skill config has a description.
				for (int i = 0; i < currentHero.skillList.Length; i++)
				{
					if (i == 0)
					{
						skillLelel1Label.text = "LV " + currentHero.skillList[i].level;
						if (currentHero.skillList[i].config.getDescription() != null)
						{
							skillLabel.text = currentHero.skillList[i].effect.getEffectValue("description");
						}
					}
					if (i == 1)
					{
						skillLelel2Label.text = "LV " + currentHero.skillList[i].level;
						if (currentHero.skillList[i].config.getDescription() != null)
						{
							skillLabel2.text = currentHero.skillList[i].effect.getEffectValue("description");
						}
					}
				}
			}
			else
				skillWidget.gameObject.SetActive(false);
			nameLabel.text = currentHero.config.name;
			// Name color follows the same color ranks 0 to 4 used for sorting. Any other value
			// keeps the label's previous color.
			if (currentHero.config.color == 0)
			{
				nameLabel.color = new Color(255f/255f,255f/255f,255f/255f);
			}
			else if(currentHero.config.color == 1)
			{
				nameLabel.color = new Color(0f/255f,255f/255f,0f/255f);
			}
			else if(currentHero.config.color == 2)
			{
				nameLabel.color = new Color(0f/255f,255f/255f,255f/255f);
			}
			else if(currentHero.config.color == 3)
			{
				Color purple = new Color(0.92f, 0.12f, 0.84f);
				nameLabel.color = purple;
			}
			else if(currentHero.config.color == 4)
			{
				Color red = new Color(0.92f, 0.28f, 0.02f);
				nameLabel.color = red;
			}
			
			levelLabel.text = currentHero.level.ToString();

            // A cap of -1 marks a hero that can't break through any further. Otherwise the slider
            // shows the stone ratio; for example, 30 of 50 gives "30/50" and 0.6.
            if (currentHero.sSNForBreakThrough != -1)
            {
                stonesliderLabel.text = currentHero.soulStoneNumber.ToString() + "/" + currentHero.sSNForBreakThrough.ToString();
                float str = (float)currentHero.soulStoneNumber;
                float ssn = (float)currentHero.sSNForBreakThrough;
                stoneslider.value = str / ssn;
            }
            else
            {
                stonesliderLabel.text = StringConstants.BEEN_TOPLEVEL;
                stoneslider.value = 1;
            }
		
			// Builds one MECH_TYPE name per line for each index in adaptAbilitys. An index past
			// the end of the array throws.
			if(currentHero.config.adaptAbilitys != null)
			{
				string str = string.Empty;
				string[] aalist = currentHero.config.adaptAbilitys.Split(',');
				foreach (string heromech in aalist)
				{
					int heromechType = int.Parse(heromech);
					str += StringConstants.MECH_TYPE[heromechType] + "\n";
                }
				adaptLabel.text = str;
			}
			else
				adaptLabel.text = StringConstants.ALLTYPE;
			// Each requirement is cast to PlayerAttributeReq. Only the one tagged levelUp with
			// paType 6 drives the gold label and canLevelUp, shown green when the current value
			// meets the required value.
			BaseRequirement[] reqlist = currentHero.config.requirementList;
			if (currentHero.config.requirementList != null)
			{
				for (int i = 0; i < reqlist.Length; i++)
				{
                    PlayerAttributeReq req = (reqlist[i] as PlayerAttributeReq);
					if (req.tip == "levelUp" && req.paType == 6)
					{
						gold.text = req.currentValue.ToString() + "/" + req.value.ToString();
						gold.color = req.currentValue >= req.value ? Color.green : Color.red;
						if (req.currentValue >= req.value)
						{
							canLevelUp = true;
						}
						else
						{
							canLevelUp = false;
						}
					}
				}
			}

            mechIcon.SetArmorIconData(currentHero.mech);
            heroIcon.SetHeroIconData(currentHero);
			
			if (null != currentHero.effectList)
			{
				for (int i = 0; i < currentHero.effectList.Length; i++)
				{
					if (null != currentHero.effectList[i].config)
					{
						// Effect values are fractions shown as a percent with one decimal,
						// truncated. For example, 0.1234 becomes 123.4, then 123, then 12.3,
						// giving "+12.3%". affectedAttribute 0, 1 and 2 fill the attack, defense
						// and HP labels.
						if (currentHero.effectList[i].config.affectedAttribute == 0)
						{
							atkLabel.text = '+' + ((int)(1000 * (currentHero.effectList[i].finalValue)) / 10f).ToString() + "%";
						}
						else if (currentHero.effectList[i].config.affectedAttribute == 1)
						{
							defLabel.text = '+' + ((int)(1000 * (currentHero.effectList[i].finalValue)) / 10f).ToString() + "%";
						}
						else if (currentHero.effectList[i].config.affectedAttribute == 2)
						{
							hpLabel.text = '+' + ((int)(1000 * (currentHero.effectList[i].finalValue)) / 10f).ToString() + "%";
						}
					}
				}
			}
		}
	}

	public void onclickHeroIcon(GameObject gameobj)
	{
        var heroicon = gameobj.GetComponent<HeroIcon>();
        currentHeroIcon = heroicon;

        // Hero icons show the detail panel and load through displayHeroCallBack. Soul-stone icons
        // hide it and go through displaySoulStoneCallBack, which opens the pathway screen.
        if (heroicon.localHero != null && heroicon.heroOrStone == true)
        {
            rightBG.gameObject.SetActive(true);
            HeroAction.viewHero(heroicon.localHero.getStringId(), displayHeroCallBack);
        }
        else
        {
            HeroAction.viewHero(heroicon.localHero.getStringId(), displaySoulStoneCallBack);
            rightBG.gameObject.SetActive(false);
        }
	}

    public void displaySoulStoneCallBack(Result r)
    {
        if (null != r)
        {
            currentHero = r.objects[0] as Hero;
        }

        getHero();
    }

	/// <summary>
	/// A cap of -1 passes the count check for any non-negative stone count, so that case reaches
	/// the top-level tip. Too few stones opens the pathway screen instead.
	/// </summary>
	public void breakthrough()
	{
		if (currentHero != null)
		{
			if (currentHero.soulStoneNumber >= currentHero.sSNForBreakThrough)
			{
				if (currentHero.sSNForBreakThrough != -1)
				{
					HeroAction.breakthrough(currentHero.getStringId(), displayHeroCallBack);
                }
				else
				{
                    TipUtil.createInfoTip(StringConstants.HERO_TOPLEVEL_NO_UPGRADE);	
				}
			}
			else
			{
				getHero();
			}
		}
	}
	
	/// <summary>
	/// Level-up needs the gold requirement met and a hero level below the player's level. Its reply
	/// redraws the panel through displayHeroCallBack.
	/// </summary>
	public void levelUp()
	{
		if (canLevelUp)
		{
			if (currentHero.level < localPlayer.level)
			{
				HeroAction.levelUp(currentHero.getStringId(), displayHeroCallBack);
			}
			else
			{
                TipUtil.createInfoTip(StringConstants.LEVEL_HIGHER_HERO_NO_UPGRADE);
			}
		}
		else
		{
            TipUtil.createCommonTip(StringConstants.MONEY_NOTENOUGH_INFO, openStoreGoodUI);
		}
	}
	
	public void getHero()
	{
		// Opens PathwayUI with the current hero, its stone count and its cap. A tap on the
		// background closes it through fanhui.
		PathwayUI etMore = UIUtil.createComponentUI("PathwayUI", null, true, false) as PathwayUI;
		etMore.localHero = currentHero;
	
		etMore.currentvalue = currentHero.soulStoneNumber;
		etMore.limitvalue = currentHero.sSNForBreakThrough;

		UIUtil.addBGCB(etMore.gameObject, etMore.fanhui);
	}
	
	public void selectHero()
	{
        // The reply closes this screen after refreshing the linked weapon view.
        if (currentHero != null)
            MechAction.appointPilot(this.mechId, currentHero.getStringId(), selectHeroCallback);
	}

	public void selectHeroCallback(Result r = null)
	{
        if (weaponinfo != null)
            MechAction.viewMech(weaponinfo.localMech.getStringId(), weaponinfo.viewCallBack);

		goBack();
    }

	public void goBack()
	{
        UIUtil.removeUI(this.gameObject);
	}

	/// 按等级排序（从高到低） ///
	public int compareByLevel(Hero hero1, Hero hero2)
    {
        // Comparing hero2 to hero1 reverses the natural order, which gives the descending sort.
        // List.Sort is unstable, so equal levels keep no set order.
        int result = hero2.level.CompareTo(hero1.level);
        return result;
    }
	
	/// 按颜色排序（从高到低） ///
	public int compareByColor(Hero hero1, Hero hero2)
    {
        int result = hero2.config.color.CompareTo(hero1.config.color);
        return result;
    }

	public void openStoreGoodUI()
	{
		BuyGoldUI StoreGood = UIUtil.createComponentUI("BuyGoldUI", null, true, false) as BuyGoldUI;
		StoreGood.closeCallback = onBuyGoldCallback;
	}

	// 关闭购买金币回调
	private void onBuyGoldCallback()
	{
        if (currentHeroIcon != null)
            onclickHeroIcon(currentHeroIcon.gameObject);
	}

	public void setHeroHead()
	{
        if (currentHero != null)
        {
            PlayerAction.changeAvatar(currentHero.getStringId(), changeAvatarCallBack);
        }
	}

	public void changeAvatarCallBack(Result r)
	{
        TipUtil.createInfoTip(StringConstants.PHOTO_SET_SUCCEED);
	}

    private void onLevelup1Click()
    {
		// Opens the skill screen for the first skill, with a background tap closing it.
		// onLevelup2Click does the same for the second skill, without the background callback.
		MechSkillUI obj = UIUtil.createComponentUI("MechSkillUI", null, true, false).GetComponent<MechSkillUI>();
		obj.heroinfoUI = this;
		if (obj)
		{
			obj.init(currentHero, currentHero.skillList[0]);
			UIUtil.addBGCB(obj.gameObject, obj.fanhui);
		}
    }

    private void onLevelup2Click()
    {
		MechSkillUI obj = UIUtil.createComponentUI("MechSkillUI", null, true, false).GetComponent<MechSkillUI>();
		obj.heroinfoUI = this;
		if (obj)
		{
			obj.init(currentHero, currentHero.skillList[1]);
		}
    }
}
