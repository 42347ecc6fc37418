/*
 * Drives the star-war overlay. Start looks up every child widget under shrinkFrame by name, wires
 * click handlers and press tooltips, hides the context-dependent parts and does a first refresh.
 * Update then calls refresh every frame; refresh throttles itself to about once a second and
 * switches, by universe.status, between a camp overview and a detailed layout with resources,
 * solar info and cargo-ship and rebel counters. Buttons either open other panels or forward to
 * universe and universe.stellarSystem, so universe must be assigned before Start runs. Camp counts
 * arrive through setCampAmount and appear on the next throttled refresh.
 */
using UnityEngine;


public class StarwarUI : FVUI
{

	[HideInInspector]
	public Universe universe;

	UIWidget shrinkFrame;

	GameObject availbleCargoShip;
	GameObject availblePlanet;

	UIButton closeButton;

	GameObject resourceInfo;
	LabelButton formationButton;
    LabelButton harvestButton;
    LabelButton cargoShipButton;
    LabelButton rebelButton;

	GameObject stellarInfo;
	UILabel stellarLabel;

	GameObject campInfo;
	UILabel moraleLabel;
	UILabel he3Label;
	UILabel[] campAmountLabel;
	UILabel crystalLabel;
	UILabel gasLabel;

	int[] campAmount;

	UIButton rankBtn;
	UIButton mailBtn;
	UIButton buyBuffBtn;

	UIButton guizeBtn;

	UILabel scoreAmountLabel;
	UILabel statusLabel;

	UIButton starWarBtn;

	UISprite stellarButton;
	UISprite galaxyButton;

	protected override void Start()
	{
		base.Start();

		shrinkFrame = gameObject.transform.FindChild("shrinkFrame").GetComponent<UIWidget>();
		// The frame is scaled by uiScaleWithDesign and its size is divided by the same factor, so
		// after scaling it covers the parent widget exactly. For example, a 1280-wide parent at
		// factor 2 gives a width of 640 drawn at twice the scale.
		shrinkFrame.transform.localScale = Vector3.one * GameRoot.uiScaleWithDesign;
		shrinkFrame.width = (int)(GetComponent<UIWidget>().width / GameRoot.uiScaleWithDesign);
		shrinkFrame.height = (int)(GetComponent<UIWidget>().height / GameRoot.uiScaleWithDesign);

		stellarButton = shrinkFrame.gameObject.transform.FindChild("stellarButton").GetComponentInChildren<UISprite>();
		// The sprite is found with GetComponentInChildren, and the click listener goes on the
		// sprite's own object, which is also the object Update scales.
		UIEventListener.Get(stellarButton.gameObject).onClick = delegate(GameObject button)
		{
			onStellarClick(button);
		};

		galaxyButton = shrinkFrame.gameObject.transform.FindChild("galaxyButton").GetComponentInChildren<UISprite>();
		UIEventListener.Get(galaxyButton.gameObject).onClick = delegate(GameObject button)
		{
			onGalaxyClick(button);
		};

		formationButton = shrinkFrame.gameObject.transform.FindChild("formationButton").GetComponent<LabelButton>();
		// LabelButton exposes an inner button, and the listener is attached to that inner button
		// object rather than to the LabelButton root.
		UIEventListener.Get(formationButton.button.gameObject).onClick = delegate(GameObject button)
		{
			onFormationClick(button);
		};

		rebelButton = shrinkFrame.gameObject.transform.FindChild("rebelButton").GetComponent<LabelButton>();
		UIEventListener.Get(rebelButton.button.gameObject).onClick = delegate(GameObject button)
		{
            onRebelClick(button);
		};
		// The count badge sits under the button and starts hidden; refresh shows it only while at
		// least one rebel planet is available.
		availblePlanet = rebelButton.transform.FindChild("availbleCountBack").gameObject;
		availblePlanet.gameObject.SetActive(false);

		cargoShipButton = shrinkFrame.gameObject.transform.FindChild("cargoShipButton").GetComponent<LabelButton>();
		UIEventListener.Get(cargoShipButton.button.gameObject).onClick = delegate(GameObject button)
		{
            onCargoShipClick(button);
        };
		availbleCargoShip = cargoShipButton.transform.FindChild("availbleCountBack").gameObject;
		availbleCargoShip.gameObject.SetActive(false);

		harvestButton = shrinkFrame.gameObject.transform.FindChild("harvestButton").GetComponent<LabelButton>();
		UIEventListener.Get(harvestButton.button.gameObject).onClick = delegate(GameObject button)
		{
			onHarvestClick(button);
		};

		stellarInfo = shrinkFrame.gameObject.transform.FindChild("StellarInfo").gameObject;
		stellarLabel = stellarInfo.transform.FindChild("Label").GetComponent<UILabel>();

		statusLabel = shrinkFrame.transform.FindChild("statusLabel").GetComponent<UILabel>();

		campInfo = shrinkFrame.gameObject.transform.FindChild("CampInfo").gameObject;
		GameObject camp1 = campInfo.transform.FindChild("Camp1").gameObject;
		GameObject camp2 = campInfo.transform.FindChild("Camp2").gameObject;
		GameObject camp3 = campInfo.transform.FindChild("Camp3").gameObject;
		// Holds three labels, one per camp. Arrays passed to setCampAmount are indexed into this
		// array, so they may hold at most three values.
		campAmountLabel = new UILabel[3];
		campAmountLabel[0] = camp1.GetComponentInChildren<UILabel>();
		campAmountLabel[1] = camp2.GetComponentInChildren<UILabel>();
		campAmountLabel[2] = camp3.GetComponentInChildren<UILabel>();

		resourceInfo = shrinkFrame.gameObject.transform.FindChild("ResourceInfo").gameObject;

		GameObject crystalAttributeIcon = resourceInfo.transform.FindChild("CrystalAttributeIcon").gameObject;
		// Each resource icon gets a press tooltip with the title and description on separate
		// lines, and its child label is kept for the value text.
		TipUtil.createPressTip(crystalAttributeIcon, StringConstants.STAR_WAR_CRYSTAL + "\n " + StringConstants.STAR_WAR_CRYSTAL_DESC, null, "top");
		crystalLabel = crystalAttributeIcon.GetComponentInChildren<UILabel>();

		GameObject gasAttributeIcon = resourceInfo.transform.FindChild("GasAttributeIcon").gameObject;
		TipUtil.createPressTip(gasAttributeIcon, StringConstants.STAR_WAR_GAS + "\n " + StringConstants.STAR_WAR_GAS_DESC, null, "top");
		gasLabel = gasAttributeIcon.GetComponentInChildren<UILabel>();

		GameObject he3Attribute = shrinkFrame.gameObject.transform.FindChild("He3").gameObject;
		TipUtil.createPressTip(he3Attribute, StringConstants.HE_3 + "\n " + StringConstants.HE_3_DESC, null, "top");
		he3Label = he3Attribute.GetComponentInChildren<UILabel>();

		GameObject moraleAttribute = shrinkFrame.gameObject.transform.FindChild("morale").gameObject;
		TipUtil.createPressTip(moraleAttribute, StringConstants.MORALE + "\n " + StringConstants.MORALE_DESC, null, "top");
		moraleLabel = moraleAttribute.GetComponentInChildren<UILabel>();

		GameObject scoreAttribute = shrinkFrame.gameObject.transform.FindChild("swScore").gameObject;
		TipUtil.createPressTip(scoreAttribute, StringConstants.STAR_WAR_SCORE + "\n " + StringConstants.STAR_WAR_SCORE_DESC, null, "top");
		scoreAmountLabel = scoreAttribute.GetComponentInChildren<UILabel>();
		
		rankBtn = shrinkFrame.gameObject.transform.FindChild("rankBtn").GetComponent<UIButton>();
		EventDelegate.Add(rankBtn.onClick, onRankClick);
		
		buyBuffBtn = shrinkFrame.gameObject.transform.FindChild("buyBuffBtn").GetComponent<UIButton>();
		EventDelegate.Add(buyBuffBtn.onClick, onBuyBuffBtnClick);
		
		guizeBtn = shrinkFrame.gameObject.transform.FindChild("guizeBtn").GetComponent<UIButton>();
		EventDelegate.Add(guizeBtn.onClick, onGuiZeClick);
		
		closeButton = shrinkFrame.gameObject.transform.FindChild("CloseButton").GetComponent<UIButton>();
		EventDelegate.Add(closeButton.onClick, closeStarwar);

		mailBtn = shrinkFrame.gameObject.transform.FindChild("EmailButton").FindChild("button").GetComponent<UIButton>();
		EventDelegate.Add(mailBtn.onClick, onMailClick);

		starWarBtn = shrinkFrame.gameObject.transform.FindChild("StarWarStoreBtn").GetComponent<UIButton>();
		EventDelegate.Add(starWarBtn.onClick, onStarWarStoreClick);
		
		// Context-dependent parts start hidden; refresh turns them on when universe.status reaches
		// the stellar level.
		resourceInfo.SetActive(false);
		stellarInfo.SetActive(false);
		resourceInfo.SetActive(false);
		harvestButton.gameObject.SetActive(false);
		cargoShipButton.gameObject.SetActive(false);
		rebelButton.gameObject.SetActive(false);
		
		// refreshTimer starts at 0, so this first call passes the timer check and fills every
		// label at once instead of waiting a second.
		refresh();

	}

	void onMailClick()
	{
		EmailPanel panel = UIUtil.createComponentUI( "EmailPanel" , null , true,false) as EmailPanel;
		panel.mailType = 2;
	}

	void onStarWarStoreClick()
	{
		StorePanel panel = UIUtil.createComponentUI( "StorePanel" , null , true,false) as StorePanel;
		// Opens the general store, then calls StarWarButtonOnclick on it as though that button had
		// been pressed.
		panel.StarWarButtonOnclick();
	}
	void onRankClick()
	{
		UIUtil.createAutoComponentUI("StarWarRankUI", null, true, false);
	}
	void onBuyBuffBtnClick()
	{
		UIUtil.createAutoComponentUI("SWBuyBuffUI", null, true, false);
	}
	void onGuiZeClick()
	{
		UIUtil.createAutoComponentUI("SWRuleUI", null, true, false);
	}

	void onCargoShipClick(GameObject button)
	{
        // Each click moves focus to the next cargo ship. The button is visible only at
        // STATUS_STELLAR, when stellarSystem is the active view.
        universe.stellarSystem.focusNextCargoship();
    }
	void onRebelClick( GameObject button )
	{
        universe.stellarSystem.focusNextRebelPlanet();
    }

	/// <summary>
	/// Stores the reference only. Labels update at the next throttled refresh, and because the
	/// array is not copied, later changes to it also show.
	/// </summary>
	public void setCampAmount(int[] amount)
	{
		campAmount = amount;
	}

	void onHarvestClick( GameObject button )
	{
        StarWarAction.gatherStarWarResource(harvestCallback);
    }

	void harvestCallback(Result r)
	{

	}

    void onFormationClick(GameObject button)
	{
		// Fetches duel-tower data first, so the army picker opens in the callback and reads
		// duelTowerDefenceArmy after the request returns.
		DuelTowerDataAction.viewDuelTowerDataList(viewDuelTowerDataListCallBack);
    }

	public void viewDuelTowerDataListCallBack(Result res)
	{
		ArmyChoiceUI armyChoiceUI = UIUtil.createComponentUI("ArmyChoiceUI", null, true, false) as ArmyChoiceUI;
		// The picker is preloaded with the current defence mech list and reports the new selection
		// to onSelectDefendArmyComplete.
		armyChoiceUI.init(ArmyChoiceUI.SelectType.DUEL_TOWER_DEFEND_MECH,onSelectDefendArmyComplete,DataStore.currentPlayer.duelTowerDefenceArmy.mechList);
		UIUtil.addBGCB( armyChoiceUI.gameObject,null );
	}

	public void onSelectDefendArmyComplete(string mechListStr,string soldierConfigListStr, string commandShipStr,string superMechID)
	{
		// Forwards the chosen mechs, command ship and super mech to adjustDefendArmy with a null
		// callback.
		DuelTowerDataAction.adjustDefendArmy(mechListStr, commandShipStr, superMechID, null);
    }

	void onStellarClick( GameObject button )
	{
		universe.showStellarSystem( null );
	}

	void onGalaxyClick( GameObject button )
	{
		universe.showGalaxy();
	}

	/// <summary>
	/// Close steps back one level: from the galaxy it closes the universe, from a star it goes back
	/// to the stellar system, and from any other status it shows the galaxy.
	/// </summary>
	public void closeStarwar()
	{
		if(universe.status == Universe.STATUS_GALAXY)
		{
			universe.close();
		}
		else if( universe.status == Universe.STATUS_STAR)
		{
			universe.backStellarSystem();
		}
		else 
		{
			universe.showGalaxy();
		} 
	}

	/// <summary>
	/// Counts down the seconds between full refreshes; refresh resets it to 1 whenever it drops
	/// below 0.
	/// </summary>
	float refreshTimer = 0f;

	public void refresh()
	{
		// Without star-war data nothing is drawn and the timer is frozen, so the countdown resumes
		// from where it stopped once data appears.
		if( DataStore.currentPlayer.starWarData == null )
		{
			return;
		}

		refreshTimer -= Time.deltaTime;
		// At 60 frames per second deltaTime is about 0.017, so after the reset to 1 the body runs
		// again roughly 60 frames later.
		if( refreshTimer < 0f )
		{
			refreshTimer = 1f;
			refreshWarStatus(); //每秒刷新一下战争状态

			// Status values are compared numerically: the stellar status and any status numbered
			// above it get the detailed layout, and lower ones get the camp overview.
			if( universe.status >= Universe.STATUS_STELLAR )
			{
				campInfo.SetActive(false);
				stellarInfo.SetActive(true);
				resourceInfo.SetActive(true);

				// Values are truncated to int. For example, he3 120.7, limit 500 and speed 30.2
				// show 120/500 followed by _HOUR formatted with 30.
				he3Label.text = (int)DataStore.currentPlayer.starWarData.he3 + "/" + (int)DataStore.currentPlayer.starWarData.he3Limit + string.Format(StringConstants._HOUR, ((int)DataStore.currentPlayer.starWarData.he3Speed).ToString() );
				crystalLabel.text = ((int)DataStore.currentPlayer.starWarData.crystal).ToString() + string.Format(StringConstants._HOUR, ((int)DataStore.currentPlayer.starWarData.crystalSpeed).ToString() );
				gasLabel.text = ((int)DataStore.currentPlayer.starWarData.gas).ToString() + string.Format(StringConstants._HOUR, ((int)DataStore.currentPlayer.starWarData.gasSpeed).ToString() );

				// STELLAR_INFO placeholders are filled in order with the solar name, the
				// congestion text and a colour-tagged multiplier. congestionLevel must be a valid
				// index into CONGRESTION_LEVEL, and any outputMulti other than 1 or 2 is shown as
				// ×3.
				stellarLabel.text = StringConstants.replace(StringConstants.STELLAR_INFO, 
				                                            new string[]{
						universe.currentPlayerSolar.solar.name , 
						                                            StringConstants.CONGRESTION_LEVEL[ universe.currentPlayerSolar.solar.congestionLevel ],
						universe.currentPlayerSolar.solar.outputMulti == 1 ? "[00ffff]×1[-]" : (
							universe.currentPlayerSolar.solar.outputMulti == 2 ? "[00ff00]×2[-]" : "[ffff00]×3[-]" ),
					});


				// Harvest, cargo-ship and rebel buttons show only at exactly STATUS_STELLAR, not
				// at the other statuses that also reach this branch.
				harvestButton.gameObject.SetActive(universe.status == Universe.STATUS_STELLAR );
				cargoShipButton.gameObject.SetActive(universe.status == Universe.STATUS_STELLAR );
				rebelButton.gameObject.SetActive(universe.status == Universe.STATUS_STELLAR );

				if( universe.status == Universe.STATUS_STELLAR )
				{
					// A count of zero or less hides the badge. A positive count such as 3 shows
					// the badge with the text 3.
					int amount = universe.stellarSystem.getAvailableCargoship();
					if( amount > 0 )
					{
						availbleCargoShip.gameObject.SetActive(true);
						availbleCargoShip.GetComponentInChildren<UILabel>().text = "" + amount;
					}
					else 
					{
						availbleCargoShip.gameObject.SetActive(false);
					}
					
					amount = universe.stellarSystem.getAvailableRebel();
					if( amount > 0 )
					{
						availblePlanet.gameObject.SetActive(true);
						availblePlanet.GetComponentInChildren<UILabel>().text = "" + amount;
					}
					else 
					{
						availblePlanet.gameObject.SetActive(false);
					}
				}

				// In the detailed layout only STATUS_STAR labels the close button as a return to
				// the stellar system, matching closeStarwar's backStellarSystem branch; every
				// other status here gets the return-to-galaxy text.
				if( universe.status == Universe.STATUS_STAR )
				{
					closeButton.GetComponentInChildren<UILabel>().text = StringConstants.RETURN_STELLAR;
				}
				else 
				{
					closeButton.GetComponentInChildren<UILabel>().text = StringConstants.RETURN_GALAXY;
				}

			}
			else 
			{
				campInfo.SetActive(true);
				stellarInfo.SetActive(false);
				resourceInfo.SetActive(false);

				// In the overview, he3 is shown without its hourly rate.
				he3Label.text = (int)DataStore.currentPlayer.starWarData.he3 + "/" + (int)DataStore.currentPlayer.starWarData.he3Limit;
				harvestButton.gameObject.SetActive(false);
				cargoShipButton.gameObject.SetActive(false);
				rebelButton.gameObject.SetActive(false);

				closeButton.GetComponentInChildren<UILabel>().text = StringConstants.RETURN_BASE;
			}

			// Morale and score update only when a spacecraft exists; otherwise the labels keep
			// their previous text.
			if( DataStore.currentPlayer.spaceCraft != null )
			{
				moraleLabel.text = DataStore.currentPlayer.spaceCraft.morale + "";
				scoreAmountLabel.text = DataStore.currentPlayer.spaceCraft.score.ToString();
			}
			
			// campAmount stays null until setCampAmount is called, and until then the camp labels
			// are left untouched. Each entry i goes to campAmountLabel[i].
			if( campAmount != null )
			{
				for( int i=0 ; i<campAmount.Length ; i++ )
				{
					campAmountLabel[i].text = campAmount[i] + "";
				}
			}
		}
	}

	/// <summary>
	/// Runs refresh every frame (refresh throttles itself), then animates the two view buttons
	/// toward their target scales.
	/// </summary>
	protected override void Update()
	{
		base.Update();
		refresh();

		// The button for the active view grows toward 1.2 while the other shrinks toward 1, at one
		// scale unit per second, so a full change takes about 0.2 seconds. The bound is checked
		// before each step, so the scale can end slightly past it.
		if( universe.status >= Universe.STATUS_STELLAR )
		{
			if( stellarButton.transform.localScale.x < 1.2f )
			{
				stellarButton.transform.localScale += Vector3.one * Time.deltaTime; 
			}
			if( galaxyButton.transform.localScale.x > 1f )
			{
				galaxyButton.transform.localScale -= Vector3.one * Time.deltaTime; 
			}
		}
		else 
		{
			if( galaxyButton.transform.localScale.x < 1.2f )
			{
				galaxyButton.transform.localScale += Vector3.one * Time.deltaTime; 
			}
			
			if( stellarButton.transform.localScale.x > 1f )
			{
				stellarButton.transform.localScale -= Vector3.one * Time.deltaTime; 
			}
		}
	}
	
	/// <summary>
	/// Shows the countdown for the current war phase. End times minus serverTime are divided by
	/// 1000 before formatting, so they are handled as milliseconds; for example, 90000 remaining
	/// becomes 90 seconds.
	/// </summary>
	public void refreshWarStatus()
	{
		StarWar startWar = Universe.getInstance().galaxy.starWar;
		double time = 0;

		// When there is no war object, or the war is in a status not handled below, statusLabel
		// keeps its last text.
		if( startWar == null )
		{
			return;
		}

		if( startWar.status == StarWar.PREPARE )
		{
			time = startWar.prepareEndTime - GameManager.getInstance().serverTime;
			statusLabel.text = string.Format(StringConstants.STAR_WAR_PREPARE_TIME, StringConstants.getTime(time / 1000, 3, true));
		}
		else if( startWar.status == StarWar.FIGHT )
		{
			time = startWar.fightEndTime - GameManager.getInstance().serverTime;
			statusLabel.text = string.Format(StringConstants.STAR_WAR_FIGHT_TIME, StringConstants.getTime(time / 1000, 3, true));
		}
		else if( startWar.status == StarWar.FIGHT_RESULT || startWar.status == StarWar.REWARD )
		{
			statusLabel.text = StringConstants.STAR_WAR_FINISH_TIME;

		}
	}

}
