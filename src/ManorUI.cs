/*
 * Runs the manor's main screen overlay. Each frame it copies the current player's resources, level
 * and name into widgets, slides a collapsible button panel, and shows or hides widget groups
 * according to ManorManager's status, build-placement state and selected building. Update does
 * this work: it picks up DataStore.currentPlayer when that first becomes available, refreshes
 * icons and particle hints, and runs the layout switch only when one of three cached ManorManager
 * values changes. It then calls showRedPoint and updatePlusStatus. Red-point flags are cached in
 * fields so sprites are toggled only when a hint changes, and two InvokeRepeating timers count
 * down the gold chest and free recharge cooldowns. Most button handlers hold no logic and forward
 * by name to public static methods of the DynManorUI type through AssetManager.callStaticMethod.
 */
using System;
using UnityEngine;

/// <summary>
/// Derives from FVUI and calls base.Awake, base.Start and base.Update before its own work in each
/// of those overrides.
/// </summary>
public class ManorUI : FVUI {
    /// <summary>
    /// Found by path in Awake. onViewTitanProBack removes the titan button from it, and its
    /// diandaobutton child supplies signRedPoint.
    /// </summary>
    private UIGrid topBtnGrid;
    public ParticleSystem campaignButtonParticle;
    /// <summary>
    /// Static, so every ManorUI instance shares it. haveFreeGoldCoinChest clears it when it starts
    /// the refreshTime countdown, which stops later calls from starting another one.
    /// </summary>
    public static bool needRecoverTime = true;
    public LabelButton createOkButton;
    public UILabel createOkLabel;
    public LabelButton createCancelButton;
    public UILabel createCancelLabel;
    
    public UIWidget topLeftWidget;
    public UIWidget topRightWidget;
    public UIWidget mainWidget;
    public UIWidget extWidget;
    public BuildingWidget buildingWidget;
    public CampaignMapWidget cpgMapWidget;
    
    public AttributeIcon moneyIcon;
    public AttributeIcon crystalIcon;
    public AttributeIcon gasIcon;
    public AttributeIcon creditIcon;
    public AttributeIcon SCVIcon;
    public AttributeIcon staminaIcon;
    public AttributeIcon expIcon;
    
    public LabelButton missionButton;
    public UILabel missionbtnLabel;
    public LabelButton allianceButton;
    public UILabel alliancebtnLabel;
    public LabelButton techButton;
    public UILabel techbtnLabel;
    public LabelButton heroButton;
    public UILabel herobtnLabel;
    public LabelButton mechButton;
    public UILabel mechbtnLabel;
    public LabelButton buildingButton;
    public UILabel buildingbtnLabel;
    public LabelButton cheatButton;
    
    public ParticleSystem campaignTip;
    public ParticleSystem starwarLock;
    public UISprite missionRedPoint;
    public UISprite heroRedPoint;
    public UISprite emailRedPoint;
    public UISprite AccessoryRedPoint;
    public UISprite buildingRedPoint;
    public UISprite chestRedPoint;
    public UISprite switchRedPoint;
    public UISprite AccessoryCampaignedPoint;
    public UISprite scienceTechRedPoint;
    public UISprite freeRechargeRedPoint;
    public UISprite pvpRedPoint;
    public ParticleSystem mechTip;
    /// <summary>
    /// Not serialized. It is looked up in Awake and stays null when topBtnGrid isn't found, which
    /// is why showRedPoint checks it for null before use.
    /// </summary>
    private UISprite signRedPoint;
    public UIButton titanBtn;

    /// <summary>
    /// Last values pushed to the red-point sprites. showRedPoint compares fresh hints against them
    /// so SetActive runs only on a change, and showSwitchRedPoint ORs four of them together.
    /// </summary>
    private bool showMissionRedPoint;
    private bool showHeroRedPoint;
    private bool showEmailRedPoint;
    private bool showAcessoryRedPoint;
    private bool showBuildingRedPoint;
    private bool showChestRedPoint;
    private bool showScienceTechRedPoint;
    private bool showFreeRechargeRedPoint;
    private bool showPvpRedPoint;
    
    /// <summary>
    /// Per-label caches filled by haveNornalTechBuilding with the first building of each label it
    /// meets. Once set they are never replaced, so later calls test only that building.
    /// </summary>
    private Building researchTechBuilding;
    private Building mechTechBuilding;
    private Building soldierTechBuilding;

    public LabelButton pvpButton;
    
    public LabelButton campaignButton;
    public UILabel campaignLabel;

    public LabelButton starWarButton;
    public UILabel starWarLabel;

    public UILabel annouceLabel;
    public UILabel systemAnnounceLabel;
    public UILabel cupLabel;
    
    public UILabel playerName;
    public UILabel playerLevel;
    public UILabel playerVipLevel;
    public UILabel freeRechargeTime;

    /// <summary>
    /// Countdown copied from GameManager.goldBoxTime. refreshTime lowers it by one on each tick,
    /// and InvokeRepeating fires that tick once a second.
    /// </summary>
    public double chestRecoverTime = 0;
    /// <summary>
    /// Index into player.chestList of the gold coin chest whose value refreshTime checks when the
    /// countdown ends.
    /// </summary>
    private int jinbiChestIndex;
    /// <summary>
    /// Milliseconds left before free recharge is available. haveFreeRecharge sets it,
    /// refreshRechargeTime lowers it by 1000 each second, and it is divided by 1000 for display.
    /// </summary>
    private double freeRechargeNeedTime;
    
    public UISprite playerAvatar;
    public UISprite scvAddSpr;
    public UISprite staminaAddSpr;
    public UISprite toggleButton;

    /// <summary>
    /// Backing field for showMainWidget. Update slides extWidget toward the position that matches
    /// this value.
    /// </summary>
    private bool _showMainWidget;
    /// <summary>
    /// Visibility the player chose through switchMainWidget. The layout switch in Update,
    /// restoreMainWidgetShow and onCloseCampaignMapClick set showMainWidget back to it after it was
    /// forced off.
    /// </summary>
    public bool mainWidgetShowOrg;
    /// <summary>
    /// ManorManager values seen on the last layout switch. Update reruns the switch only when one
    /// of these three differs from ManorManager's current value.
    /// </summary>
    private ManorCreateStatus currentManorCreateStatus;
    private ManorStatus currentManorStatus;
    private ManorBuildingServlet currentSelectBuilding;

    /// <summary>
    /// Public flag read by showRedPoint. While it is set, mechTip may play and campaignTip is kept
    /// stopped.
    /// </summary>
    public bool showMechTip;

    /// <summary>
    /// Cached DataStore.currentPlayer. Update returns early while both are null, so the per-frame
    /// code after that check never sees a null player.
    /// </summary>
    private Player player;
    
    /// <summary>
    /// switchMainWidget is called once here. With _showMainWidget false and no selected building,
    /// both mainWidgetShowOrg and showMainWidget become true, so the panel starts expanded.
    /// </summary>
    protected override void Awake () {
        base.Awake();
        
        switchMainWidget();

        // FindChild searches direct children only, so the grid must sit at
        // topLeftWidget/topBtnGrid.
        topBtnGrid = transform.FindChild("topLeftWidget").FindChild("topBtnGrid").GetComponent<UIGrid>();

        if(topBtnGrid != null){
            Transform t = topBtnGrid.transform.FindChild("diandaobutton");
            signRedPoint = t.FindChild("redPoint").GetComponent<UISprite>();
        }
    }
    
    /// <summary>
    /// Callback for the promotion query made in Start. When the result has no objects, or its first
    /// object is not a Promotion, the titan button is removed from the grid and made invisible with
    /// alpha 0.
    /// </summary>
    void onViewTitanProBack(Result r){
        if(r.objects == null || r.objects.Length == 0 || !(r.objects[0] is Promotion)){
            topBtnGrid.RemoveChild(titanBtn.transform);
            titanBtn.GetComponent<UIWidget>().alpha = 0;
        }
    }
    
    /// <summary>
    /// Update hooks this to the OK button whenever the create status becomes ALLOW or NOT_ALLOW.
    /// The build decision itself is left to ManorManager.
    /// </summary>
    void onCreateOkClick(GameObject button)
    {
        ManorManager.getInstance().confirmBuildNewBuilding();
    }
    void onCreateCancelClick(GameObject button)
    {
        ManorManager.getInstance().cancelBuildNewBuilding();
    }

    /// <summary>
    /// Besides closing the map through ManorManager, this restores the panel visibility the player
    /// last chose.
    /// </summary>
    void onCloseCampaignMapClick(GameObject button)
    {
        ManorManager.getInstance().closeCampaignMap();
        setMainWidgetShow(mainWidgetShowOrg);
    }
    
    /// <summary>
    /// Resting y of extWidget, read on the first Update where that y is non-zero. 0 means not yet
    /// captured, so a widget that truly rests at y 0 is re-read every frame.
    /// </summary>
    int mainWidgetY = 0;

    /// <summary>
    /// player must be assigned before haveFreeRecharge runs, because that method reads
    /// player.lastFreeRechargeTS against the server time to set the recharge label and may start
    /// its timer.
    /// </summary>
    protected override void Start () {
        base.Start();

        crystalIcon.init(0, -1);
        gasIcon.init(0, -1);
        
        createOkLabel.text = StringConstants.MANOR_CREATE_OK_UI_LABEL;
        createCancelLabel.text = StringConstants.MANOR_CREATE_CANCEL_UI_LABEL;
        
        campaignLabel.text = StringConstants.MANOR_CAMPAIGN_UI_LABEL;
        starWarLabel.text = StringConstants.MANOR_STARWAR_UI_LABEL;
        
        missionbtnLabel.text = StringConstants.MANOR_EXT_MISSIONBTN_UI_LABEL;
        alliancebtnLabel.text = StringConstants.MANOR_EXT_ALLIANCEBTN_UI_LABEL;
        techbtnLabel.text = StringConstants.MANOR_EXT_SCIENCETECHBTN_UI_LABEL;
        herobtnLabel.text = StringConstants.MANOR_EXT_HEROBTN_UI_LABEL;
        mechbtnLabel.text = StringConstants.MANOR_EXT_MECHBTN_UI_LABEL;
        buildingbtnLabel.text = StringConstants.MANOR_EXT_BUILDINGBTN_UI_LABEL;
        

        // All five top-level groups get the same uniform scale from GameRoot.uiScaleWithDesign,
        // which keeps their relative layout.
        topLeftWidget.transform.localScale = Vector3.one * GameRoot.uiScaleWithDesign;
        topRightWidget.transform.localScale = Vector3.one * GameRoot.uiScaleWithDesign;
        mainWidget.transform.localScale = Vector3.one * GameRoot.uiScaleWithDesign;
        extWidget.transform.localScale = Vector3.one * GameRoot.uiScaleWithDesign;
        toggleButton.transform.localScale = Vector3.one * GameRoot.uiScaleWithDesign;
        
        // The create buttons stay hidden until Update sees ManorManager report ALLOW or NOT_ALLOW.
        this.createOkButton.gameObject.SetActive(false);
        this.createCancelButton.gameObject.SetActive(false);
        
        // Picks the toggle sprite from the state set in Awake. Update sets it again each time a
        // slide finishes.
        toggleButton.spriteName = showMainWidget ? "zjm_switchBtnDown" : "zjm_switchBtnUp";
        
        player = DataStore.currentPlayer;
        haveFreeRecharge();
        
        // The cheat button is only ever turned on, and only when PlatformManager.isElmetra() is
        // true. Nothing in this class turns it off.
        if (PlatformManager.isElmetra())
        {
            cheatButton.gameObject.SetActive(true);
        }
		
		// The reply arrives in onViewTitanProBack, which hides the titan button when no Promotion
		// comes back.
		PromotionAction.viewPromotion(
			"PROMOTION_LUCKY_DRAW_RANKING", onViewTitanProBack);

        // args stays null, so the DynManorUI method is called with no arguments. Every forwarding
        // handler below uses the same pattern.
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "dynStart", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }

    /// <summary>
    /// The private setter only stores a changed value and nothing reacts at once. The visible
    /// effect comes from Update, which slides extWidget and picks the toggle sprite.
    /// </summary>
    public bool showMainWidget {
        get 
        {
            return _showMainWidget;
        }
        private set 
        {
            if(_showMainWidget != value) 
            {
                _showMainWidget = value;
            }
        }
    }

    /// <summary>
    /// Undoes a forced hide, such as the one applied while a building is selected.
    /// </summary>
    public void restoreMainWidgetShow()
    {
        setMainWidgetShow(mainWidgetShowOrg);
    }

    public void setMainWidgetShow(bool show)
    {
        showMainWidget = show;
    }

    /// <summary>
    /// First records the opposite of the current state as the player's choice. If the panel is
    /// hidden while a building is selected, it unselects instead of toggling. Update then sees the
    /// selection change and sets showMainWidget from mainWidgetShowOrg, which is now true.
    /// Otherwise it flips the state directly.
    /// </summary>
    public void switchMainWidget()
    {
        mainWidgetShowOrg = !_showMainWidget;
        
        if (!showMainWidget && currentSelectBuilding != null)
        {
            ManorManager.getInstance().unselectAllBuilding();
        }else
        {
            showMainWidget = !showMainWidget;
        }
    }

    /// <summary>
    /// Maps only CRYSTAL, GAS and MONEY to their icons, and returns the ZoomIcon on the icon's
    /// inner icon object.
    /// </summary>
    public ZoomIcon getIcon(PlayerAttribute attr) {
        AttributeIcon icon = null;

        switch (attr) {
            case PlayerAttribute.CRYSTAL:
                icon = crystalIcon;
                break;
            case PlayerAttribute.GAS:
                icon = gasIcon;
                break;
            case PlayerAttribute.MONEY:
                icon = moneyIcon;
                break;
        }

        return icon.icon.GetComponent<ZoomIcon>();
    }

    public ManorBuildingServlet getSelectBuilding() {
        return currentSelectBuilding;
    }
    
    /// <summary>
    /// Adds the icon's local position to its parent's and shifts the sum 45 units left. For
    /// example, an icon at (10, 5) under a parent at (200, 300) gives (165, 305). CRYSTAL, GAS,
    /// MONEY and EXP are mapped; any other attribute returns Vector2.zero.
    /// </summary>
    public Vector2 getIconPosition(PlayerAttribute attr) {
        AttributeIcon icon = null;

        switch (attr) {
            case PlayerAttribute.CRYSTAL:
                icon = crystalIcon;
                break;
            case PlayerAttribute.GAS:
                icon = gasIcon;
                break;
            case PlayerAttribute.MONEY:
                icon = moneyIcon;
                break;
            case PlayerAttribute.EXP:
                icon = expIcon;
                break;
        }

        if (icon != null) {
            return (Vector2)(icon.transform.localPosition + icon.transform.parent.localPosition + new Vector3(-45, 0)) ;
        }else{
            return Vector2.zero;
        }
    }

    public void clearAnnouncement()
    {
        systemAnnounceLabel.text = string.Empty;
    }

    /// <summary>
    /// Forwards to DynManorUI.onPVPClick through AssetManager with the Static and Public binding
    /// flags. No logic runs here.
    /// </summary>
    public void onPVPClick()
    {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onPVPClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }

    protected override void Update () {
        base.Update ();

        // Waits for DataStore.currentPlayer. Until it exists nothing below runs, including the
        // layout switch and the red points.
        if (player == null)
        {
            if (DataStore.currentPlayer != null)
            {
                player = DataStore.currentPlayer;
            }
            else
            {
                return;
            }
        }
        
        // With the main widget hint off, the campaign particle plays only while no popup UI is
        // open. With the hint on, it is always stopped. Clear before Stop removes particles
        // already emitted instead of letting them fade.
        if(!GameManager.getInstance().getMainWidgetHint())
        {
            if (UIUtil.getPopUIAmount() > 0)
            {
                if (campaignButtonParticle.isPlaying)
                {
                    campaignButtonParticle.Clear();
                    campaignButtonParticle.Stop();
                }
            }
            else
            {
                if (campaignButtonParticle.isStopped)
                {
                    campaignButtonParticle.Play();
                }
            }
        }
        else
        {
            if (campaignButtonParticle.isPlaying)
            {
                campaignButtonParticle.Clear();
                campaignButtonParticle.Stop();
            }
        }
        
        // Star war tips...
        if (DataStore.gameConfiguration.starWarLevelLimit > player.level && !UIUtil.hasUI())
        {
            // This branch runs when the player's level is below starWarLevelLimit and no UI is
            // open, for example limit 20 and level 15. At level 20, or with any UI open, the else
            // branch clears and stops the lock effect.
            if (!starwarLock.isPlaying)
            {
                starwarLock.Play();
            }
        }
        else
        {
            if (starwarLock.isPlaying)
            {
                starwarLock.Clear();
                starwarLock.Stop();
            }
        }
        
        // Update UI parameter
        crystalIcon.setAmount(player.crystal, player.crystalCapacity, true);
        // Resource and profile widgets are rewritten from the player every frame, with no change
        // check.
        gasIcon.setAmount(player.gas, player.gasCapacity, true);
        moneyIcon.setAmount(player.money);
        creditIcon.setAmount(player.token);
        SCVIcon.setAmount(player.scvFree, player.scvNumber);
        staminaIcon.setAmount(player.stamina, player.staminaLimit);
        moneyIcon.setAmount(player.money);
        expIcon.setAmount((float)player.exp, (float)player.expCurrLevel, true);
        playerAvatar.spriteName = player.prefab;
        cupLabel.text = player.plunderCup.ToString();
        playerName.text = player.name;
        playerLevel.text = "" + player.level;
        // When the platform does not show VIP, the VIP text is cleared rather than its label
        // hidden.
        if (PlatformManager.showVIP) {
            playerVipLevel.text = "VIP " + player.vipLevel;
        } else {
            playerVipLevel.text = string.Empty;
        }

        if (mainWidgetY == 0)
        {
            mainWidgetY = (int)extWidget.transform.localPosition.y;
        }

        // switchRedPoint puts four hints together on the toggle while the panel is collapsed. It
        // reads the flags left by the previous frame's showRedPoint, which runs at the end of
        // Update.
        switchRedPoint.gameObject.SetActive(showSwitchRedPoint() && !showMainWidget);
        
        // The collapsed target is 180 units below the resting y, so a resting y of 100 gives a
        // target of -80. Util.pushTo moves the current y toward the target with step argument 4f
        // each frame. The sprite swap waits until y lands exactly on the target.
        float toggleY = showMainWidget ? mainWidgetY : mainWidgetY - 180;
        if (extWidget.transform.localPosition.y != toggleY)
        {
            float newY = Util.pushTo(extWidget.transform.localPosition.y, toggleY, 4f);
            extWidget.transform.localPosition = new Vector3(extWidget.transform.localPosition.x, newY, extWidget.transform.localPosition.z);
            if (newY == toggleY)
            {
                toggleButton.spriteName = showMainWidget ? "zjm_switchBtnDown" :  "zjm_switchBtnUp";
                // normalSprite is updated as well, so the UIButton does not put the previous
                // sprite back when it returns to its normal state.
                toggleButton.GetComponent<UIButton>().normalSprite = toggleButton.spriteName;
            }
        }
        
        // The layout below runs only when ManorManager's status, create status or selected
        // building differs from the cached copy. This keeps the SetActive calls from repeating
        // every frame.
        if (currentManorStatus != ManorManager.getInstance().status ||
            currentManorCreateStatus != ManorManager.getInstance().getCreateStatus() ||
            currentSelectBuilding != ManorManager.getInstance().getSelectedBuilding())
        {
            currentManorCreateStatus = ManorManager.getInstance().getCreateStatus();
            currentManorStatus = ManorManager.getInstance().status;
            currentSelectBuilding = ManorManager.getInstance().getSelectedBuilding();
            // In NORMAL status the screen object is active and the create status picks one of
            // three layouts. Any status other than NORMAL or CAMPAIGN_MAP only refreshes the
            // cached values.
            if (ManorManager.getInstance().status == ManorStatus.NORMAL)
            {
                GameRoot.screen.SetActive(true);
                if (currentManorCreateStatus == ManorCreateStatus.NORMAL)
                {
                    // No selection: the full HUD is shown, the panel returns to the player's
                    // choice, and the building widget is cleared with null.
                    if (currentSelectBuilding == null)
                    {
                        this.createOkButton.gameObject.SetActive(false);
                        this.createCancelButton.gameObject.SetActive(false);
                        this.topLeftWidget.gameObject.SetActive(true);
                        this.topRightWidget.gameObject.SetActive(true);
                        this.mainWidget.gameObject.SetActive(true);
                        showMainWidget = mainWidgetShowOrg;
                        this.buildingWidget.init(null);
                    }
                    else
                    {
                        // A selected building hides the main widget and forces the panel
                        // collapsed. buildingWidget is activated and filled from the selected
                        // servlet's building.
                        this.createOkButton.gameObject.SetActive(false);
                        this.createCancelButton.gameObject.SetActive(false);
                        this.topLeftWidget.gameObject.SetActive(true);
                        this.topRightWidget.gameObject.SetActive(true);
                        this.mainWidget.gameObject.SetActive(false);
                        showMainWidget = false;
                        this.buildingWidget.gameObject.SetActive(true);
                        this.buildingWidget.init(currentSelectBuilding.building);
                    }
                }
                else if (currentManorCreateStatus == ManorCreateStatus.ALLOW)
                {
                    // ALLOW is placement mode with OK enabled. Both top widgets and the main
                    // widget are hidden, so only the create buttons remain. Assigning onClick with
                    // = replaces any earlier handler, so re-entering this state does not stack
                    // handlers.
                    this.createOkButton.gameObject.SetActive(true);
                    this.createOkButton.button.isEnabled = true;
                    this.createCancelButton.gameObject.SetActive(true);
                    this.topLeftWidget.gameObject.SetActive(false);
                    this.topRightWidget.gameObject.SetActive(false);
                    this.mainWidget.gameObject.SetActive(false);
                    showMainWidget = false;
                    this.buildingWidget.init(null);
                    UIEventListener.Get(createOkButton.button.gameObject).onClick = onCreateOkClick;
                    UIEventListener.Get(createCancelButton.button.gameObject).onClick = onCreateCancelClick;
                }
                else if (currentManorCreateStatus == ManorCreateStatus.NOT_ALLOW)
                {
                    // NOT_ALLOW differs from ALLOW only in showing the OK button disabled.
                    this.createOkButton.gameObject.SetActive(true);
                    this.createOkButton.button.isEnabled = false;
                    this.createCancelButton.gameObject.SetActive(true);
                    this.topLeftWidget.gameObject.SetActive(false);
                    this.topRightWidget.gameObject.SetActive(false);
                    this.mainWidget.gameObject.SetActive(false);
                    showMainWidget = false;
                    this.buildingWidget.init(null);
                    UIEventListener.Get(createOkButton.button.gameObject).onClick = onCreateOkClick;
                    UIEventListener.Get(createCancelButton.button.gameObject).onClick = onCreateCancelClick;
                }
            }
            else if (ManorManager.getInstance().status == ManorStatus.CAMPAIGN_MAP)
            {
                // Campaign map: the screen object and the HUD groups are turned off.
                // showMainWidget returns to the player's choice, ready for when the map closes.
                GameRoot.screen.SetActive(false);
                this.createOkButton.gameObject.SetActive(false);
                this.topLeftWidget.gameObject.SetActive(false);
                this.topRightWidget.gameObject.SetActive(false);
                this.mainWidget.gameObject.SetActive(false);
                showMainWidget = mainWidgetShowOrg;
                this.buildingWidget.init(null);
            }
        }

        // Runs every frame after the layout switch, once a player exists.
        showRedPoint();
        updatePlusStatus();
    }

    private bool showSwitchRedPoint()
    {
        return showAcessoryRedPoint || showBuildingRedPoint || showHeroRedPoint || showMissionRedPoint;
    }

    /// <summary>
    /// Each hint is re-read from the player or a helper and compared with its cached flag, and the
    /// sprite is toggled only when they differ. The chest check calls both chest helpers, which can
    /// also start the gold chest countdown as a side effect.
    /// </summary>
    public void showRedPoint()
    {
        if (showPvpRedPoint != (player.plunderTimes > 0))
        {
            showPvpRedPoint = player.plunderTimes > 0;
        }
        
        if (player.getMissionHint() != showMissionRedPoint)
        {
            showMissionRedPoint = player.getMissionHint();
            missionRedPoint.gameObject.SetActive(showMissionRedPoint);
        }
        if (player.getSystemMailHint() != showEmailRedPoint)
        {
            showEmailRedPoint = player.getSystemMailHint();
            emailRedPoint.gameObject.SetActive(showEmailRedPoint);
        }
        if (player.getHeroHint() != showHeroRedPoint)
        {
            showHeroRedPoint = player.getHeroHint();
            heroRedPoint.gameObject.SetActive(showHeroRedPoint);
        }
        if (player.getBuildingHint() != showBuildingRedPoint)
        {
            showBuildingRedPoint = player.getBuildingHint();
            buildingRedPoint.gameObject.SetActive(showBuildingRedPoint);
        }
        if (player.getAccessoryAssembleHint() != showAcessoryRedPoint)
        {
            showAcessoryRedPoint = player.getAccessoryAssembleHint();
            AccessoryRedPoint.gameObject.SetActive(showAcessoryRedPoint);
        }
        // The chest helpers can run twice per frame here. needRecoverTime guards the timer start
        // in haveFreeGoldCoinChest, so the second call does not start another timer.
        if ((haveFreeGoldCoinChest() || haveFreeDiamondChest()) != showChestRedPoint)
        {
            showChestRedPoint = (haveFreeGoldCoinChest() || haveFreeDiamondChest());
            chestRedPoint.gameObject.SetActive(showChestRedPoint);
        }
        if (haveNornalTechBuilding() != showScienceTechRedPoint)
        {
            showScienceTechRedPoint = haveNornalTechBuilding();
            scienceTechRedPoint.gameObject.SetActive(showScienceTechRedPoint);
        }
        // campaignTip plays for players below level 6 when no guide item is active, no mech tip is
        // pending and no popup is open. For example, level 5 with all three met plays it, and
        // reaching level 6 stops it.
        if (player.level < 6 && GuideManager.getInstance().isGuideItemNull() && !showMechTip && UIUtil.getPopUIAmount() == 0)
        {
            if (!campaignTip.isPlaying)
            {
                campaignTip.Play();
            }
        }
        else
        {
            if (campaignTip.isPlaying)
            {
                campaignTip.Clear();
                campaignTip.Stop();
            }
        }
        
        // mechTip needs showMechTip, no guide arrow, no popup and no scene loading. Stopping is
        // also skipped while loading, so a tip that is playing keeps running until loading ends.
        if (showMechTip && !GuideManager.getInstance().isGuideArrowPlaying() && UIUtil.getPopUIAmount() == 0 && !GameRoot.loadingScene)
        {
            if (!mechTip.isPlaying)
            {
                mechTip.Play();
            }
        }
        else
        {
            if (mechTip.isPlaying && !GameRoot.loadingScene)
            {
                mechTip.Clear();
                mechTip.Stop();
            }
        }
        // The null check is needed because signRedPoint exists only when Awake located topBtnGrid.
        // The marker shows whenever SignUI.signed is false.
        if(signRedPoint != null){
            signRedPoint.gameObject.SetActive(!SignUI.signed);
        }
    }

    /// <summary>
    /// Scans for chests whose config name equals COIN_CHEST, skipping chests with a null config. It
    /// returns true at the first such chest with value above 0 while goldBoxTime is 0 or less.
    /// Otherwise, the first time a positive goldBoxTime is met while needRecoverTime is set, it
    /// remembers that chest's index, copies the time into chestRecoverTime, and starts refreshTime
    /// after 1.4 s, repeating every second.
    /// </summary>
    public bool haveFreeGoldCoinChest()
    {
        for (int i = 0; i < player.chestList.Length; i++)
        {
            if (player.chestList[i].config != null && player.chestList[i].config.name == StringConstants.COIN_CHEST)
            {
                if (GameManager.getInstance().goldBoxTime <= 0 && player.chestList[i].value > 0)
                {
                    return true;
                }
                if (needRecoverTime && GameManager.getInstance().goldBoxTime > 0)
                {
                    jinbiChestIndex = i;
                    needRecoverTime = false;
                    chestRecoverTime = GameManager.getInstance().goldBoxTime;
                    InvokeRepeating("refreshTime", 1.4f, 1);
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True as soon as any chest whose config name is DIAMOND_CHEST has a value above 0. No timer
    /// is involved.
    /// </summary>
    public bool haveFreeDiamondChest()
    {
        for (int i = 0; i < player.chestList.Length; i++)
        {
            if (player.chestList[i].config != null && player.chestList[i].config.name == StringConstants.DIAMOND_CHEST && player.chestList[i].value > 0)
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// When free recharge is available, the server request is sent and freeRechargeCallBack
    /// recomputes the state. Otherwise a tip shows the remaining time, with freeRechargeNeedTime
    /// converted from milliseconds to seconds.
    /// </summary>
    public void freeRecharge()
    {
        if (showFreeRechargeRedPoint)
        {
            PlayerAction.freeRecharge(freeRechargeCallBack);
        }
        else
        {
            TipUtil.createInfoTip(StringConstants.TEST_PACKAGE + StringConstants.getTime(freeRechargeNeedTime/1000, 2, true) + StringConstants.FREE_RECEIVED_DIAMOND, null);
        }
    }

    public void freeRechargeCallBack(Result res)
    {
        haveFreeRecharge();
    }

    /// <summary>
    /// Compares the time since player.lastFreeRechargeTS with a cooldown of 28,800,000 ms. For
    /// example, 28,000,000 elapsed leaves 800,000, which getShortTime shows as 800 seconds, and
    /// refreshRechargeTime starts after 1.6 s, repeating every second. At or past the cooldown, the
    /// red point and the FREE_RECHANGE text are shown instead.
    /// </summary>
    public void haveFreeRecharge()
    {
        double cdTime = 28800000;
        if (GameManager.getInstance().serverTime - player.lastFreeRechargeTS >= cdTime)
        {
            freeRechargeRedPoint.gameObject.SetActive(true);
            freeRechargeTime.text = StringConstants.FREE_RECHANGE;
            showFreeRechargeRedPoint = true;
        }
        else
        {
            freeRechargeRedPoint.gameObject.SetActive(false);
            showFreeRechargeRedPoint = false;
            freeRechargeNeedTime = cdTime - (GameManager.getInstance().serverTime - player.lastFreeRechargeTS);
            freeRechargeTime.text = StringConstants.getShortTime(freeRechargeNeedTime/1000,3);
            InvokeRepeating("refreshRechargeTime", 1.6f, 1);
        }
    }

    /// <summary>
    /// Shows the time first and then subtracts 1000. With 2,500 left, the calls show 2.5 s, 1.5 s,
    /// then 0.5 s. On that third call the value drops to -500, the FREE_RECHANGE state is shown and
    /// the repeat is cancelled.
    /// </summary>
    public void refreshRechargeTime()
    {
        freeRechargeTime.text = StringConstants.getShortTime(freeRechargeNeedTime / 1000, 3);
        freeRechargeNeedTime -= 1000;
        if (freeRechargeNeedTime <= 0)
        {
            showFreeRechargeRedPoint = true;
            freeRechargeRedPoint.gameObject.SetActive(true);
            freeRechargeTime.text = StringConstants.FREE_RECHANGE;
            CancelInvoke("refreshRechargeTime");
        }
    }

    /// <summary>
    /// Reads buildings from DataStore.currentPlayer rather than the cached player. For
    /// BC_RESEARCH_INSTITUTE, BC_TRAINING_CAMP and BC_HEAVY_FACTORY, the building that fills an
    /// empty cache is not tested at that moment. Any later match of the same label, in this pass or
    /// a later call, tests the cached building instead. Returns true as soon as a cached building
    /// reports isAbleToResearchTech.
    /// </summary>
    public bool haveNornalTechBuilding()
    {
        Building[] buildings = DataStore.currentPlayer.manor.buildings;

        for (int i = 0; i < buildings.Length; i++)
        {
            if ("BC_RESEARCH_INSTITUTE".Equals(buildings[i].config.getLabel()))
            {
                if (researchTechBuilding == null)
                {
                    researchTechBuilding = buildings[i];
                }else if (researchTechBuilding.isAbleToResearchTech) 
                {
                    return true;
                }

            }else if ("BC_TRAINING_CAMP".Equals(buildings[i].config.getLabel()))
            {
                if (soldierTechBuilding == null)
                {
                    soldierTechBuilding = buildings[i];
                }else if(soldierTechBuilding.isAbleToResearchTech)
                {
                    return true;
                }
            }
            else if ("BC_HEAVY_FACTORY".Equals(buildings[i].config.getLabel())) {
                if (mechTechBuilding == null) {
                    mechTechBuilding = buildings[i];
                } else if (mechTechBuilding.isAbleToResearchTech) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Counts chestRecoverTime down by one per tick. Once it is at or below 0 and the remembered
    /// gold chest has value above 0, it shows chestRedPoint directly and cancels itself. While that
    /// chest's value is 0, the timer keeps firing and re-checks each second.
    /// </summary>
    public void refreshTime()
    {
        if (chestRecoverTime > 0)
        {
            chestRecoverTime--;
        }
        else if(chestRecoverTime <= 0 && player.chestList[jinbiChestIndex].value > 0)
        {
            chestRedPoint.gameObject.SetActive(true);
            CancelInvoke("refreshTime");
        }
    }
    
    /// <summary>
    /// Like the handlers that follow, this only forwards to the DynManorUI method of the same name.
    /// </summary>
    public void viewCrystalButtonClick() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "viewCrystalButtonClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    
    public void viewGasButtonClick() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "viewGasButtonClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    
    public void openStorePanel()
    {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "openStorePanel", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }

    public void openSupplyStorePanel()
    {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "openSupplyStorePanel", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    
    public void openConversionStorePanel()
    {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "openConversionStorePanel", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    
    public void openStoreGoodUI()
    {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "openStoreGoodUI", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    
    public void onLogoutButton() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onLogoutButton", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    
    public void onPlayerButtonClick() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onPlayerButtonClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    
    public void onMechButtonClick()
    {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onMechButtonClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    public void onCampaignMechButtonClick()
    {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onCampaignMechButtonClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    
    public void onCampaignButtonClick()
    {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onCampaignButtonClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    
    public void onOpenCreate() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onOpenCreate", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    
    public void onHeroButtonClick() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onHeroButtonClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    public void onArenaButtonClick() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onArenaButtonClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    
    public void onStoreButtononClick() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onStoreButtononClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    
    public void onScienceTechButtonClick() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onScienceTechButtonClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    
    public void onEmailButtonClick() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onEmailButtonClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }

    public void onBuyStaminaPanelOnCLick()
    {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onBuyStaminaPanelOnCLick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }

    public void buyExploreTimesOnClick()
    {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "buyExploreTimesOnClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }

    /// <summary>
    /// Compares buyExploreTimesPrice with player.token before any server call. An equal or lower
    /// price sends the purchase request; a higher price shows a tip whose action opens RechargeUI.
    /// </summary>
    public void buyExploreTimes()
    {
        if (player.buyExploreTimesPrice <= player.token)
        {
            PlayerAction.buyExploreChance(buySuccessCallBack);
        }else if (player.buyExploreTimesPrice > player.token)
        {
            TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO,
                RechargeUI.openRechargeUI, null, null);
        }
    }

    public void moneyPathwayTip()
    {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "moneyPathwayTip", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }

    public void buySuccessCallBack(Result res)
    {
        
    }

    public void onBuySCVPanelOnClick()
    {
        
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onBuySCVPanelOnClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    
    public void buySCV()
    {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "buySCV", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }

    public void openRechargePanel() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "openRechargePanel", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
        
    }
    
    

    public void buySCVCallBack(Result res)
    {
        
    }
    
    public void onTestGetClick(){
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onTestGetClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    
    /// <summary>
    /// Only logs the result object.
    /// </summary>
    public void getCallback(Result res){
        Debug.Log(res);
    }
    
    public void onClickQianDaoButton() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onClickQianDaoButton", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }

    public void onMissionButtonClick() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onMissionButtonClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }

    public void onDailyMissionButtonClick() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onDailyMissionButtonClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
	}
    
    public void onChestButtonClick() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onChestButtonClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
	}

    public void onRechargeButtonClick() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onRechargeButtonClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
	}

    public void onExploreButtonClick() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onExploreButtonClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
	}

    /// <summary>
    /// No level check happens here. The level gate in Update only drives the starwarLock effect.
    /// </summary>
    public void onStarwarButton()
    {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onStarwarButton", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
	public void onPackageUIButton()
	{
	    object[] args = null;
	    AssetManager.callStaticMethod("DynManorUI", "onPackageUIButton", ref args,
	        System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
	}

    public void onRankinglistButtonClick()
    {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onRankinglistButtonClick", ref args,
            System.Reflection.BindingFlags.Static |
            System.Reflection.BindingFlags.Public);
    }
    
    public void onAllianceButtonClick() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onAllianceButtonClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    
    public void onYuanZhengButtonClick() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "onYuanZhengButtonClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    
    public void noticeButtonOnClick() {
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "noticeButtonOnClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }
    
    public void titanBtnClick(){
        object[] args = null;
        AssetManager.callStaticMethod("DynManorUI", "titanBtnClick", ref args,
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
    }

    /// <summary>
    /// FindChild looks only at direct children of extWidget. Returns null when no child has that
    /// name, or when the child has no UIWidget.
    /// </summary>
    public UIWidget getMainButtonByName(string name){
        Transform go = extWidget.transform.FindChild(name);
        if(go != null){
            return go.GetComponent<UIWidget>();
        }
        
        return null;
    }
    
    /// <summary>
    /// The SCV plus sprite is hidden while scvPrice is negative and shown otherwise, including at
    /// 0.
    /// </summary>
    private void updatePlusStatus()
    {
        if (player.scvPrice < 0)
        {
            scvAddSpr.gameObject.SetActive(false);
        }
        else
        {
            scvAddSpr.gameObject.SetActive(true);
        }
    }
    
    /// <summary>
    /// With no result or an empty objects array, which covers the default null argument, it opens
    /// SelectAllianceUI; otherwise it opens AllianceInfoUI. Either UI's fanhui method is registered
    /// through UIUtil.addBGCB on the created object.
    /// </summary>
    public void viewAllianceCallback(Result re = null) {
        if(re == null || re.objects == null || re.objects.Length == 0){
            SelectAllianceUI ui = UIUtil.createComponentUI("SelectAllianceUI", null, true) as SelectAllianceUI;
            UIUtil.addBGCB(ui.gameObject, ui.fanhui);
        }else{
            AllianceInfoUI ui = UIUtil.createComponentUI("AllianceInfoUI", null, true) as AllianceInfoUI;
			UIUtil.addBGCB(ui.gameObject, ui.fanhui);
        }
    }

    /// <summary>
    /// Returns true only when the player already has a camp, or belongs to an alliance whose
    /// leaderName is not the player's name and whose camp is null. Without an alliance, or as its
    /// named leader, ChooseCampUI opens with callBack attached. A member of an alliance that has a
    /// camp gets AllianceMemberCampUI, which receives no callback. Every false result opens one of
    /// these UIs.
    /// </summary>
    public bool checkCamp(GameRoot.VVF callBack) {
        if (player.camp != null) {
            return true;
        }
        if (player.alliance == null) {
            ChooseCampUI campui = UIUtil.createComponentUI("ChooseCampUI", null, true) as ChooseCampUI;
            campui.callback = callBack;
            return false;
        }

        else if (player.name == player.alliance.leaderName) {
            ChooseCampUI campui = UIUtil.createComponentUI("ChooseCampUI", null, true) as ChooseCampUI;
            campui.callback = callBack;
            return false;
        } else if (player.alliance.camp == null) {
            return true;
        } else {
            AllianceMemberCampUI campui = UIUtil.createComponentUI("AllianceMemberCampUI", null, true) as AllianceMemberCampUI;
            return false;
        }
    }
}
