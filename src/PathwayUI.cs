/*
 * A popup that shows how a hero's soul stone or a material can be obtained. Start calls init,
 * which sends a server request for the material config or for the hero's loot scene. Each reply
 * goes to resultCallBack, which stores the result and calls refresh. refresh fills the icon, name,
 * count and text labels, then fills the grid with PathwayIcon buttons: one per campaign entry and
 * one per scene code. Each button handler closes all UI and the mech depot, then opens a campaign
 * map, the arena, a store or a military store. The arena and expedition buttons first check the
 * player's level.
 */
using System;
using UnityEngine;

public class PathwayUI : PopFVUI
{
	/// <summary>
	/// Both gate the material request in init and supply the blueprint icon data in refresh.
	/// </summary>
	public AccessoryConfig localAccconfig;

	public MaterialConfig localMaterialconfig;

	/// <summary>
	/// Triggers the loot-scene request. The soul-stone branch of refresh reads this hero's config
	/// and skills, so it must be set whenever localStoneConfig is.
	/// </summary>
	public Hero localHero;

	/// <summary>
	/// Set by resultCallBack. When it is non-null, refresh takes the hero branch.
	/// </summary>
	public SoulStoneConfig localStoneConfig;

	public UILabel nameLabel;

	public Transform iconPos;

	public UILabel numLabel;

	/// <summary>
	/// Shown by refresh as "(current/limit)", so 3 and 10 display "(3/10)".
	/// </summary>
	public int currentvalue;

	public int limitvalue;

	public UIGrid grid;

	public UISprite scrollview;

	public UILabel info;

	public WeaponInfo weaponinfo;

	public UILabel shiyinglabel;

	public UILabel skilllabel;

	/// <summary>
	/// While this stays empty, init sends no material request.
	/// </summary>
	public string materialLabel = string.Empty;

	private void Awake()
	{
		// Forwards to PopFVUI's Awake so the base popup setup still runs.
		base.Awake();
	}

	private void Start()
	{
		base.Start();
		// Runs after the base Start. The requests it sends reach refresh only through
		// resultCallBack.
		this.init();
	}

	private void Update()
	{
		base.Update();
	}

	public void init()
	{
		// Both requests can be sent. Each reply calls refresh, and refresh adds grid icons without
		// clearing the old ones.
		if (this.localAccconfig != null && this.materialLabel != string.Empty)
		{
			MaterialConfigAction.viewMaterialConfig(this.materialLabel, new HttpCommand.success(this.resultCallBack));
		}
		if (this.localHero != null)
		{
			HeroAction.viewHeroLootScene(this.localHero.config.getLabel(), new HttpCommand.success(this.resultCallBack));
		}
	}

	public void refresh()
	{
		if (this.localStoneConfig != null)
		{
			// The icon shows the hero, not the stone.
			HeroIcon heroIcon = HeroIcon.CreateHeroIcon(this.iconPos.gameObject);
			heroIcon.SetHeroIconData(this.localHero);
			this.nameLabel.text = this.localHero.config.name;
			this.numLabel.text = "(" + this.currentvalue.ToString() + "/" + this.limitvalue.ToString() + ")";
			// The text is comma-separated indices into MECH_TYPE. "0,2" becomes MECH_TYPE[0] + " "
			// + MECH_TYPE[2] + " ". int.Parse throws on a part that is not a number. A null value
			// shows ALLTYPE.
			if (this.localHero.config.adaptAbilitys != null)
			{
				string text = string.Empty;
				string[] array = this.localHero.config.adaptAbilitys.Split(new char[]
				{
					","[0]
				});
				foreach (string text2 in array)
				{
					int num = int.Parse(text2);
					text = text + StringConstants.MECH_TYPE[num] + " ";
				}
				this.shiyinglabel.text = text;
			}
			else
			{
				this.shiyinglabel.text = StringConstants.ALLTYPE;
			}
			// Appends each non-null skill description plus a newline to the label's current text,
			// so calling refresh again lengthens it.
			if (this.localHero.skillList != null)
			{
				for (int j = 0; j < this.localHero.skillList.Length; j++)
				{
					if (this.localHero.skillList[j].config.getDescription() != null)
					{
						this.skilllabel.text = this.skilllabel.text + this.localHero.skillList[j].config.getDescription() + "\n";
					}
				}
			}
			// Adds one button per campaign entry. Clicks go to onClickPathwayIcon, which opens
			// that campaign.
			if (this.localStoneConfig.lootCpgList != null)
			{
				for (int k = 0; k < this.localStoneConfig.lootCpgList.Length; k++)
				{
					PathwayIcon pathwayIcon = PathwayIcon.CreateIcon(this.grid.gameObject, true);
					pathwayIcon.onClick += new GameRoot.VOF(this.onClickPathwayIcon);
					pathwayIcon.SetData(this.localStoneConfig.lootCpgList[k]);
				}
				this.grid.Reposition();
			}
			// Reads lootScene one character at a time, after hiding the scroll view and info
			// label. '0' only shows the scroll view. '1' to '4' each show both, append a scene
			// name, and add a button with a fixed SetData value and its own handler. Other
			// characters are ignored. For example, "13" gives ARENA followed by PLUNDER_STORE and
			// two buttons.
			if (this.localStoneConfig.lootScene != null)
			{
				string text3 = string.Empty;
				this.info.text = string.Empty;
				this.scrollview.gameObject.SetActive(false);
				this.info.gameObject.SetActive(false);
				for (int l = 0; l < this.localStoneConfig.lootScene.Length; l++)
				{
					if (this.localStoneConfig.lootScene[l] == '0')
					{
						this.scrollview.gameObject.SetActive(true);
					}
					else if (this.localStoneConfig.lootScene[l] == '1')
					{
						this.info.gameObject.SetActive(true);
						text3 += StringConstants.ARENA;
						this.scrollview.gameObject.SetActive(true);
						PathwayIcon pathwayIcon2 = PathwayIcon.CreateIcon(this.grid.gameObject, true);
						pathwayIcon2.onClick += new GameRoot.VOF(this.onClickPathwayIconForJingjichang);
						pathwayIcon2.SetData(0);
					}
					else if (this.localStoneConfig.lootScene[l] == '2')
					{
						this.info.gameObject.SetActive(true);
						text3 += StringConstants.CHEST;
						this.scrollview.gameObject.SetActive(true);
						PathwayIcon pathwayIcon3 = PathwayIcon.CreateIcon(this.grid.gameObject, true);
						pathwayIcon3.onClick += new GameRoot.VOF(this.onClickPathwayIconForBaoxiang);
						pathwayIcon3.SetData(1);
					}
					else if (this.localStoneConfig.lootScene[l] == '3')
					{
						this.info.gameObject.SetActive(true);
						text3 += StringConstants.PLUNDER_STORE;
						this.scrollview.gameObject.SetActive(true);
						PathwayIcon pathwayIcon4 = PathwayIcon.CreateIcon(this.grid.gameObject, true);
						pathwayIcon4.onClick += new GameRoot.VOF(this.onClickPathwayIconForLueduo);
						pathwayIcon4.SetData(3);
					}
					else if (this.localStoneConfig.lootScene[l] == '4')
					{
						this.info.gameObject.SetActive(true);
						text3 += StringConstants.EXPEDITION_STORE;
						this.scrollview.gameObject.SetActive(true);
						PathwayIcon pathwayIcon5 = PathwayIcon.CreateIcon(this.grid.gameObject, true);
						pathwayIcon5.onClick += new GameRoot.VOF(this.onClickPathwayIconForYuanzheng);
						pathwayIcon5.SetData(4);
					}
				}
				// The scene names are joined with no separator.
				this.info.text = text3;
			}
		}
		// Runs independently of the stone branch, so a config set before refresh also takes effect
		// here.
		if (this.localMaterialconfig != null)
		{
			BlueprintIcon blueprintIcon = BlueprintIcon.CreateblueprintIcon(this.iconPos.gameObject, false);
			// The icon data comes from localAccconfig, not from the material config.
			blueprintIcon.SetblueprintIconData(this.localAccconfig, 0);
			this.nameLabel.text = this.localMaterialconfig.name;
			this.numLabel.text = "(" + this.currentvalue.ToString() + "/" + this.limitvalue.ToString() + ")";
			if (this.localMaterialconfig.getDescription() != null)
			{
				// Replaces the label text, unlike the skill loop above, which appends.
				this.skilllabel.text = this.localMaterialconfig.getDescription();
			}
			if (this.localMaterialconfig.lootCpgList != null)
			{
				for (int m = 0; m < this.localMaterialconfig.lootCpgList.Length; m++)
				{
					PathwayIcon pathwayIcon6 = PathwayIcon.CreateIcon(this.grid.gameObject, true);
					pathwayIcon6.onClick += new GameRoot.VOF(this.onClickPathwayIcon);
					pathwayIcon6.SetData(this.localMaterialconfig.lootCpgList[m]);
				}
				this.grid.Reposition();
			}
			// Handles scene codes the same way as the soul-stone branch.
			if (this.localMaterialconfig.lootScene != null)
			{
				string text4 = string.Empty;
				this.info.text = string.Empty;
				this.scrollview.gameObject.SetActive(false);
				this.info.gameObject.SetActive(false);
				for (int n = 0; n < this.localMaterialconfig.lootScene.Length; n++)
				{
					if (this.localMaterialconfig.lootScene[n] == '0')
					{
						this.scrollview.gameObject.SetActive(true);
					}
					else if (this.localMaterialconfig.lootScene[n] == '1')
					{
						this.info.gameObject.SetActive(true);
						text4 += StringConstants.ARENA;
						this.scrollview.gameObject.SetActive(true);
						PathwayIcon pathwayIcon7 = PathwayIcon.CreateIcon(this.grid.gameObject, true);
						pathwayIcon7.onClick += new GameRoot.VOF(this.onClickPathwayIconForJingjichang);
						pathwayIcon7.SetData(0);
					}
					else if (this.localMaterialconfig.lootScene[n] == '2')
					{
						this.info.gameObject.SetActive(true);
						text4 += StringConstants.CHEST;
						this.scrollview.gameObject.SetActive(true);
						PathwayIcon pathwayIcon8 = PathwayIcon.CreateIcon(this.grid.gameObject, true);
						pathwayIcon8.onClick += new GameRoot.VOF(this.onClickPathwayIconForBaoxiang);
						pathwayIcon8.SetData(1);
					}
					else if (this.localMaterialconfig.lootScene[n] == '3')
					{
						this.info.gameObject.SetActive(true);
						text4 += StringConstants.PLUNDER_STORE;
						this.scrollview.gameObject.SetActive(true);
						PathwayIcon pathwayIcon9 = PathwayIcon.CreateIcon(this.grid.gameObject, true);
						pathwayIcon9.onClick += new GameRoot.VOF(this.onClickPathwayIconForLueduo);
						pathwayIcon9.SetData(3);
					}
					else if (this.localMaterialconfig.lootScene[n] == '4')
					{
						this.info.gameObject.SetActive(true);
						text4 += StringConstants.EXPEDITION_STORE;
						this.scrollview.gameObject.SetActive(true);
						PathwayIcon pathwayIcon10 = PathwayIcon.CreateIcon(this.grid.gameObject, true);
						pathwayIcon10.onClick += new GameRoot.VOF(this.onClickPathwayIconForYuanzheng);
						pathwayIcon10.SetData(4);
					}
				}
				this.info.text = text4;
			}
		}
		// Lays out the buttons added by the scene loops, since those loops do not reposition the
		// grid themselves.
		this.grid.Reposition();
	}

	/// <summary>
	/// The first result object is cast to both types, so whichever type does not match becomes null
	/// and one reply overwrites both fields. A null result keeps the current configs and only
	/// refreshes.
	/// </summary>
	public void resultCallBack(Result r = null)
	{
		if (r != null)
		{
			this.localMaterialconfig = (r.objects[0] as MaterialConfig);
			this.localStoneConfig = (r.objects[0] as SoulStoneConfig);
		}
		this.refresh();
	}

	public void onClickPathwayIconForJingjichang(GameObject gameobj)
	{
		Player currentPlayer = DataStore.currentPlayer;
		// The arena opens only at or above duelTowerLevelLimit. Below it, a tip shows the required
		// level formatted into ACHIEVE.
		if (currentPlayer.level >= DataStore.gameConfiguration.duelTowerLevelLimit)
		{
			base.removeAllUI();
			ManorManager.getInstance().closeMechDepot();
			ArenaUI component = UIUtil.createComponentUI("ArenaUI", null, true, false, null) as ArenaUI;
		}
		else
		{
			TipUtil.createInfoTip(string.Format(StringConstants.ACHIEVE, DataStore.gameConfiguration.duelTowerLevelLimit) + StringConstants.LEVEL_UNLOCK_ARENA_FUNC, null);
		}
	}

	public void onClickPathwayIconForBaoxiang(GameObject gameobj)
	{
		// This path has no level check, unlike the arena and expedition handlers.
		base.removeAllUI();
		ManorManager.getInstance().closeMechDepot();
		StorePanel component = UIUtil.createComponentUI("StorePanel", null, true, false, null) as StorePanel;
	}

	public void onClickPathwayIconForLueduo(GameObject gameobj)
	{
		base.removeAllUI();
		ManorManager.getInstance().closeMechDepot();
		MilitaryStoreUI militaryStoreUI = UIUtil.createComponentUI("MilitaryStoreUI", null, true, false, null) as MilitaryStoreUI;
		// Set after creation to choose which stock the store shows.
		militaryStoreUI.storeType = StoreType.PLUNDER_STORE;
	}

	public void onClickPathwayIconForYuanzheng(GameObject gameobj)
	{
		Player currentPlayer = DataStore.currentPlayer;
		// Gated by burningExpeditionLevelLimit, in the same way as the arena handler.
		if (currentPlayer.level >= DataStore.gameConfiguration.burningExpeditionLevelLimit)
		{
			base.removeAllUI();
			ManorManager.getInstance().closeMechDepot();
			MilitaryStoreUI militaryStoreUI = UIUtil.createComponentUI("MilitaryStoreUI", null, true, false, null) as MilitaryStoreUI;
			militaryStoreUI.storeType = StoreType.BURNING_EXPEDITION_STORE;
		}
		else
		{
			TipUtil.createInfoTip(string.Format(StringConstants.ACHIEVE, DataStore.gameConfiguration.burningExpeditionLevelLimit) + StringConstants.LEVEL_UNLOCK_CHALLANGE_FUNC, null);
		}
	}

	public void onClickPathwayIcon(GameObject gameobj)
	{
		PathwayIcon component = gameobj.GetComponent<PathwayIcon>();
		// A button with no campaign does nothing when clicked. Otherwise the map opens at the
		// campaign's label, block index and difficulty.
		if (component.localCampaign != null)
		{
			base.removeAllUI();
			ManorManager.getInstance().closeMechDepot();
			ManorManager.getInstance().openCampaignMap(component.localCampaign.label, component.localCampaign.campaignBlockIndex, component.localCampaign.difficulty);
		}
	}

	public void fanhui()
	{
		// Closes only this popup's GameObject through UIUtil.
		UIUtil.removeUI(base.gameObject, null, false);
	}
}
