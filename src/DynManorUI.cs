/// <summary>
/// The base HUD's buttons of the hot-loaded side: ManorUI hands each click here by name (through
/// AssetManager), and each opens its screen, or sends its request, as the screen's other openers
/// do. A feature below its unlock level shows the level it needs instead.
/// </summary>
public static class DynManorUI
{
	private static ManorUI mui
	{
		get { return ManorManager.getInstance().getManorUI(); }
	}

	/// <summary>
	/// The rest of the HUD's start: the chat and the hub (HybUI: the codex) on the HUD, and the guild's daily support.
	/// </summary>
	public static void dynStart()
	{
		UIUtil.createComponentUI("ChatWidget", mui.gameObject);
		UIUtil.createComponentUI("HybUI", mui.gameObject);
		ManorManager.getInstance().checkAllianceGift();
	}

	/// <summary>
	/// True when the player has the level; else the tip tells the level and what it unlocks.
	/// </summary>
	private static bool levelReached(int levelLimit, string unlocks)
	{
		if (DataStore.currentPlayer.level >= levelLimit)
		{
			return true;
		}
		TipUtil.createInfoTip(string.Format(StringConstants.COMMONDER_ACHIEVE, levelLimit) + unlocks);
		return false;
	}

	// ---- battles and maps ----

	public static void onCampaignButtonClick()
	{
		ManorManager.getInstance().openCampaignMap();
	}

	/// <summary>
	/// The challenge list: plunder, arena, expedition and the timed defences.
	/// </summary>
	public static void onPVPClick()
	{
		ChallengeListUI ui = UIUtil.createComponentUI("ChallengeListUI", null, true) as ChallengeListUI;
		UIUtil.addBGCB(ui.gameObject, ui.removeUIWithoutTween);
	}

	public static void onArenaButtonClick()
	{
		if (levelReached(DataStore.gameConfiguration.duelTowerLevelLimit, StringConstants.LEVEL_UNLOCK_ARENA))
		{
			ManorManager.deleMCFOpenArena();
		}
	}

	public static void onYuanZhengButtonClick()
	{
		if (levelReached(DataStore.gameConfiguration.burningExpeditionLevelLimit, StringConstants.LEVEL_UNLOCK_CHALLANGE))
		{
			YuanZhengMapUI ui = UIUtil.createComponentUI("YuanZhengMapUI", null, true) as YuanZhengMapUI;
			UIUtil.addBGCB(ui.gameObject);
		}
	}

	/// <summary>
	/// With no exploration left the button offers to buy one instead.
	/// </summary>
	public static void onExploreButtonClick()
	{
		if (DataStore.currentPlayer.exploreTimes <= 0)
		{
			buyExploreTimesOnClick();
			return;
		}
		ExploreUI ui = UIUtil.createComponentUI("ExploreUI", null, true) as ExploreUI;
		UIUtil.addBGCB(ui.gameObject, ui.fanhui);
	}

	/// <summary>
	/// Exploring more once today's explorations are used: the price is confirmed first, within the
	/// day's purchase limit.
	/// </summary>
	public static void buyExploreTimesOnClick()
	{
		Player player = DataStore.currentPlayer;
		if (player.buyExploreTimes >= player.buyExploreTimesLimit)
		{
			TipUtil.createInfoTip(StringConstants.replace(StringConstants.EXPLORE_TIME_NOTENOUGH_INFO, player.buyExploreTimes + string.Empty));
		}
		else
		{
			TipUtil.createCommonTip(StringConstants.replace(StringConstants.BUY_EXPLORETIME_INFO, player.buyExploreTimesPrice + string.Empty, player.buyExploreTimes + string.Empty), mui.buyExploreTimes);
		}
	}

	/// <summary>
	/// The galaxy battle needs the level; a player without a camp chooses one first (ManorUI.checkCamp),
	/// and the galaxy opens once it is chosen.
	/// </summary>
	public static void onStarwarButton()
	{
		if (!levelReached(DataStore.gameConfiguration.starWarLevelLimit, StringConstants.LEVEL_UNLOCK_STARWAR))
		{
			return;
		}
		if (mui.checkCamp(ManorManager.getInstance().openUniverse))
		{
			ManorManager.getInstance().openUniverse();
		}
	}

	// ---- mechs, heroes, base ----

	public static void onMechButtonClick()
	{
		ManorManager.getInstance().openMechDepot();
	}

	/// <summary>
	/// The mech button's hint after a campaign: it is seen, and the depot opens.
	/// </summary>
	public static void onCampaignMechButtonClick()
	{
		mui.showMechTip = false;
		ManorManager.getInstance().openMechDepot();
	}

	public static void onHeroButtonClick()
	{
		HeroInfoUI ui = UIUtil.createComponentUI("HeroInfoUI", null, true) as HeroInfoUI;
		UIUtil.addBGCB(ui.gameObject, ui.goBack);
	}

	public static void onScienceTechButtonClick()
	{
		ScienceTechPanel ui = UIUtil.createComponentUI("ScienceTechPanel", null, true) as ScienceTechPanel;
		ui.showDefaultBuildingTech = true;
	}

	/// <summary>
	/// The build shop.
	/// </summary>
	public static void onOpenCreate()
	{
		BuildingConfigPanel ui = UIUtil.createComponentUI("BuildingConfigPanel", null, true) as BuildingConfigPanel;
		UIUtil.addBGCB(ui.gameObject, ui.onRemove);
	}

	public static void onPackageUIButton()
	{
		UIUtil.createComponentUI("PackageUI", null, true);
	}

	public static void viewCrystalButtonClick()
	{
		viewResource(PlayerAttribute.CRYSTAL);
	}

	public static void viewGasButtonClick()
	{
		viewResource(PlayerAttribute.GAS);
	}

	private static void viewResource(PlayerAttribute attribute)
	{
		ResourceInfoTip ui = UIUtil.createComponentUI("ResourceInfoTip", null, true) as ResourceInfoTip;
		ui.playerAttribute = attribute;
		UIUtil.addBGCB(ui.gameObject);
	}

	/// <summary>
	/// A builder costs diamonds, while the server still sells one (a negative price).
	/// </summary>
	public static void onBuySCVPanelOnClick()
	{
		Player player = DataStore.currentPlayer;
		if (player.scvPrice < 0)
		{
			TipUtil.createInfoTip(StringConstants.SCV_TIMES_LIMIT);
		}
		else
		{
			TipUtil.createCommonTip(StringConstants.replace(StringConstants.BUY_SCV_INFO, player.scvPrice + string.Empty), mui.buySCV);
		}
	}

	public static void buySCV()
	{
		if (DataStore.currentPlayer.token >= DataStore.currentPlayer.scvPrice)
		{
			PlayerAction.buySCV(mui.buySCVCallBack);
		}
		else
		{
			TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO, RechargeUI.openRechargeUI);
		}
	}

	public static void onBuyStaminaPanelOnCLick()
	{
		UIUtil.openBuyStamina();
	}

	// ---- stores and recharge ----

	/// <summary>
	/// The store opens on its chests.
	/// </summary>
	public static void onStoreButtononClick()
	{
		UIUtil.createComponentUI("StorePanel", null, true, false);
	}

	public static void openStorePanel()
	{
		UIUtil.createComponentUI("StorePanel", null, true, false);
	}

	public static void onChestButtonClick()
	{
		UIUtil.createComponentUI("StorePanel", null, true, false);
	}

	/// <summary>
	/// The store's supply tab: gas and crystal for diamonds.
	/// </summary>
	public static void openSupplyStorePanel()
	{
		StorePanel panel = UIUtil.createComponentUI("StorePanel", null, true, false) as StorePanel;
		panel.supplyButtonOnclick();
	}

	/// <summary>
	/// The store's exchange tabs (plans and parts).
	/// </summary>
	public static void openConversionStorePanel()
	{
		StorePanel panel = UIUtil.createComponentUI("StorePanel", null, true, false) as StorePanel;
		panel.bluePrintButtonOnclick();
	}

	/// <summary>
	/// Buying gold (Hand of Midas).
	/// </summary>
	public static void openStoreGoodUI()
	{
		BuyGoldUI ui = UIUtil.createComponentUI("BuyGoldUI", null, true) as BuyGoldUI;
		UIUtil.addBGCB(ui.gameObject, ui.fanhui);
	}

	/// <summary>
	/// Where gold comes from: buying it.
	/// </summary>
	public static void moneyPathwayTip()
	{
		BuyGoldUI.openBuyGoldUI();
	}

	public static void onRechargeButtonClick()
	{
		RechargeUI.openRechargeUI();
	}

	public static void openRechargePanel()
	{
		RechargeUI.openRechargeUI();
	}

	// ---- player, guild, news ----

	public static void onPlayerButtonClick()
	{
		PlayerInfo ui = UIUtil.createComponentUI("PlayerInfo", null, true) as PlayerInfo;
		UIUtil.addBGCB(ui.gameObject, ui.remove);
	}

	/// <summary>
	/// The player's guild, or the guild list for a player without one.
	/// </summary>
	public static void onAllianceButtonClick()
	{
		if (levelReached(DataStore.gameConfiguration.allianceLevelLimit, StringConstants.LEVEL_UNLOCK_ALLIANCE))
		{
			AllianceAction.viewAlliance(mui.viewAllianceCallback);
		}
	}

	public static void onEmailButtonClick()
	{
		UIUtil.createComponentUI("EmailPanel", null, true, false);
	}

	public static void onMissionButtonClick()
	{
		openMissions(0);
	}

	public static void onDailyMissionButtonClick()
	{
		openMissions(1);
	}

	private static void openMissions(int missionType)
	{
		MissionUI ui = UIUtil.createComponentUI("MissionUI", null, true) as MissionUI;
		ui.missionType = missionType;
	}

	public static void onRankinglistButtonClick()
	{
		UIUtil.createComponentUI("RankingListPanel", null, true);
	}

	/// <summary>
	/// Events and announcements.
	/// </summary>
	public static void noticeButtonOnClick()
	{
		UIUtil.createComponentUI("NoticePanel", null, true);
	}

	/// <summary>
	/// The titan button shows while the titan lucky draw runs: it draws once from it, at the draw's
	/// price once confirmed and paid in diamonds, and the chests' reveal shows what came out.
	/// </summary>
	public static void titanBtnClick()
	{
		PromotionAction.viewPromotion("PROMOTION_LUCKY_DRAW_RANKING", confirmTitanDraw);
	}

	private static Promotion titanDraw;

	private static void confirmTitanDraw(Result r)
	{
		titanDraw = r.objects.Length > 0 ? r.objects[0] as Promotion : null;
		if (titanDraw == null || titanDraw.chestConfig == null)
		{
			return;
		}
		ChestConfig chest = titanDraw.chestConfig;
		TipUtil.createCommonTip(StringConstants.replace(StringConstants.LUCKY_DRAW_INFO, chest.price + string.Empty, chest.name), payTitanDraw);
	}

	private static void payTitanDraw()
	{
		UIUtil.judgeTokenEnoughOrNotAndCallBack(titanDraw.chestConfig.price, takeTitanDraw);
	}

	private static void takeTitanDraw()
	{
		PromotionAction.takePromotionChest(titanDraw.label, false, showTitanDraw);
	}

	/// <summary>
	/// The reveal of a single chest draw: the chest depot's scene and ShowChestUI listing the loot.
	/// </summary>
	private static void showTitanDraw(Result r)
	{
		UIUtil.removeAllUI();
		ManorManager.getInstance().openChestDepot(false, r);
		ShowChestUI ui = UIUtil.createComponentUI("ShowChestUI", null, true) as ShowChestUI;
		UIUtil.addBGCB(ui.gameObject, ui.fanhui);
		ui.setShowChestData(r, 0);
		ManorManager.getInstance().chestDepot.showChestUI = ui;
	}

	public static void onClickQianDaoButton()
	{
		UIUtil.createComponentUI("SignUI", null, true);
	}

	/// <summary>
	/// Back to the login screen once the player confirms.
	/// </summary>
	public static void onLogoutButton()
	{
		TipUtil.createCommonTip(StringConstants.EXIT_GAME_TIP, logout);
	}

	/// <summary>
	/// The HUD and the base's overlay stop at once (the base goes at the end of the frame), then
	/// the game leaves.
	/// </summary>
	private static void logout()
	{
		mui.gameObject.SetActive(false);
		GameRoot.screen.SetActive(false);
		((GameManager)GameManager.getInstance()).onLogout();
	}

	/// <summary>
	/// The test platform's cheat: test mechs, accessories, heroes and items.
	/// </summary>
	public static void onTestGetClick()
	{
		MechAction.getTestMechs(mui.getCallback);
		AccessoryAction.getTestAccessorys(mui.getCallback);
		HeroAction.getTestHeroes(mui.getCallback);
		ItemAction.getTestItems(mui.getCallback);
	}
}
