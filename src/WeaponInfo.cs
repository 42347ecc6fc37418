/*
 * Shows the detail panel for either a mech or a single accessory, chosen by showStatus, and hosts
 * the buttons that send level-up, advanceMech, reconstruct, evolve and decompose requests. Callers
 * set the subject with refreshMech or refreshAcc, or through server results routed to
 * resultCallBack. refresh then resets every widget and refills labels, slot icons, stars and
 * highlight tweens from the mech's main body or the accessory's battle data. Flags computed in
 * refresh or refreshButtonStatus, such as canJinSheng and canEvolute, gate the later button
 * handlers, and Update copies canJinSheng onto jinshengButton every frame. MechDepot's busy flags
 * block several actions and mech switching while they are set.
 */
using UnityEngine;
public class WeaponInfo : PopFVUI {
	
	/// <summary>
	/// refresh enables starList entries 0 to generation-1 and indexes 0 to 4, so it must hold at
	/// least five sprites.
	/// </summary>
	public UISprite[] starList;
	public Renderer backrender;
	public UILabel texing;//特性
	public NameChangeEffect mechNameEffect;
	
	//数据
	public UILabel shengming;//生命
	public UILabel hujia;//护甲
	public UILabel fangyuleixing;//防御类型
	public UILabel weizhi;//位置
	public UILabel nenglianghuifu;//能量回复
	public UILabel jinengdengji;//角色技能
	public UILabel gongji;//攻击力
	public UILabel shecheng;//射程
	public UILabel shesu;//射速
	public UILabel jianshefanwei;//溅射范围
	public UILabel leixing;//类型.
	public UISlider slider;//ui滑动条	
	public UILabel capacity;//装甲数值	

	public UIButton jinshengButton;//按钮
	public UIButton shengxingButton;
	public UIButton skillUpgradeButton;//技能升级按钮
	
	public UITweener jinshengTweener;//进升动画
	public UITweener gaizaoTweener;//改造动画
	public UITweener qianghuaTweener;//强化动画
	public UITweener evoluteTweener;//进阶动画.

	public UILabel mechPlus;
	public UILabel mechName;//机甲名字
	public UILabel mechLevel;//机甲等级
	public UILabel mechType;//机甲类型显示
	
	/// <summary>
	/// pos1 to pos5 anchor the five slot icons created in init.
	/// </summary>
	public Transform pos1;
	public Transform pos2;
	public Transform pos3;
	public Transform pos4;
	public Transform pos5;
	public Transform pos6;
	public Transform pos7;
	public Transform pos8;
	public Transform heropos;
	public Transform blueprintPos;
	public Transform materialPos;
	
	public TweenScale levelTween;
	public TweenScale nameTween;	
	public FlashLabel flashLabel;
	/// <summary>
	/// icon1 to icon5 correspond to accessory positions 1 to 5; refresh fills each one with a
	/// "strengthen" requirement or with the accessory equipped in that position.
	/// </summary>
	private AccessoryIcon icon1;//武裝圖標
	private AccessoryIcon icon2;
	private AccessoryIcon icon3;
	private AccessoryIcon icon4;
	private AccessoryIcon icon5;
	private AccessoryIcon icon6;
	private AccessoryIcon icon7;
	private AccessoryIcon icon8;
	public UILabel skill;//技能描述	
	
	private HeroIcon heroicon;//主角圖標
	
	private BlueprintIcon blueprinticon;//设计图图标
	
	private ResourceIcon resourceIcon;//资源图标
	
	//數據
	public Mech localMech;//當前機甲數據
	public Accessory localAcc;//當前武器
	/// <summary>
	/// String id of the main body or accessory drawn by the last refresh; shengji,
	/// buyTokenToUpgrade and gaizao send it with their requests.
	/// </summary>
	private string zhutiId;//
	private Accessory mainBody;
	
	private TweenAlpha ta;
	
	
	/// <summary>
	/// canJinSheng is recomputed by refresh and refreshButtonStatus and copied to jinshengButton's
	/// state each frame in Update.
	/// </summary>
	private bool canJinSheng;
	private bool canEvolute;
	
	/// <summary>
	/// Assigned in Start.
	/// </summary>
	public static WeaponInfo instance;//自身對象
	/// <summary>
	/// Cycled by nextMech and prevMech; entries are matched to localMech by reference.
	/// </summary>
	public Mech[] depotMechList;
	
	private Material backMaterial = null; 
	
	/// <summary>
	/// openStep 1 waits one frame, 2 fades in, 0 is idle; see Update.
	/// </summary>
	private int openStep;
	private float openTimer;
	private bool createOKLabel;
	
	private AddingValueLabel defenceValue;
	private AddingValueLabel hpValue;
	private AddingValueLabel attackValue;
	private AddingValueLabel mpValue;
	/// <summary>
	/// currentRefreshMech and currentAcc hold the last subject drawn, so refresh can tell a new
	/// subject from a redraw of the same one.
	/// </summary>
	private Mech currentRefreshMech;
	private Accessory currentAcc;
	
	/// <summary>
	/// Only SHOW_STATUS_MECH (0) and SHOW_STATUS_ACCESSORY (2) are used; the default 0 means mech
	/// view.
	/// </summary>
	private int showStatus;
	private readonly int SHOW_STATUS_ACCESSORY = 2;
	private readonly int SHOW_STATUS_MECH = 0;
	/// <summary>
	/// Last equipment panel opened from a slot icon; the requirement loops push updated
	/// requirements into it when its position matches.
	/// </summary>
	private EquipmentInfoPanel equipmentInfoPanel;
	/// <summary>
	/// Captured before an advanceMech request or the evolve panel opens, so mechNameEffect can
	/// animate from the old name to the new one.
	/// </summary>
	public string oldMechName;
	protected override void Awake() {
	}
	protected override void Start () {
		// Looks up the skill button by child name, replacing any inspector value, before init
		// registers its click handler.
		skillUpgradeButton = transform.FindChild("jinengButton").GetComponent<UIButton>();
		instance = this;
		init();
		// Nearly transparent background style; onReview applies it again and onHide and onClose
		// restore the default.
		UIUtil.changeUIBackgroundStyle(new Color(0,0,0,0.001f));
		jinshengTweener.enabled = false;
		gaizaoTweener.enabled = false;
		qianghuaTweener.enabled = false;
		evoluteTweener.enabled = false;
		mechNameEffect.gameObject.SetActive(false);//隐藏机甲名称变化的组件
	}
	
	public override void onReview() {
		UIUtil.changeUIBackgroundStyle(new Color(0,0,0,0.001f));
	}
	
	public override void onHide () {
		UIUtil.restoreDefaultUIBackgroundStyle();
	}
	public override void onClose() {
		UIUtil.restoreDefaultUIBackgroundStyle();
	}
	private void Update() {
		// Step 1 moves to step 2 on the first frame, since openTimer is never negative after
		// adding deltaTime. Step 2 sets alpha to openTimer*2, so 0.25 s gives 0.5; after 0.5 s it
		// shows the flash label if open asked for it and returns to idle.
		if(openStep > 0) {
			openTimer += Time.deltaTime;
			
			if(openStep == 1) {
				if(openTimer >= 0) {
					openStep ++;
					openTimer = 0;
				}
			} else if(openStep == 2) {
				if(openTimer < 0.5f) {
					GetComponent<UIWidget>().alpha = openTimer * 2;
				} else {
					if(createOKLabel) {
						startFlashLabel(0);
						createOKLabel = false;
					}
					openStep = 0;					
					openTimer = 0;
				}
			}
		}
		
		// Runs every frame whatever openStep is, so a change to canJinSheng appears on the button
		// and its tween by the next frame.
		if(!canJinSheng) {
			jinshengButton.SetState(UIButtonColor.State.Disabled, true);
			jinshengTweener.enabled = false;

		} else {
			jinshengButton.SetState(UIButtonColor.State.Normal, true);
			jinshengTweener.enabled = true;
		}

	}
	
	/// <summary>
	/// Starts the fade from step 1; close leaves the panel at alpha 0, which the fade rises from.
	/// </summary>
	public void open(bool createOKLabel) {
		openStep = 1;
		this.createOKLabel = createOKLabel;
	}
	
	public void close() {
		GetComponent<UIWidget>().alpha = 0;
	}
	
	
	/// <summary>
	/// Builds the five slot icons, the hero, blueprint and resource icons and their click handlers.
	/// refresh and refreshButtonStatus use these objects, so init has to run first, which Start
	/// does.
	/// </summary>
	private void init (){
			
		//装备图标
		icon1 = AccessoryIcon.CreateAccessoryIcon(pos1.gameObject);
		icon2 = AccessoryIcon.CreateAccessoryIcon(pos2.gameObject);
		icon3 = AccessoryIcon.CreateAccessoryIcon(pos3.gameObject);
		icon4 = AccessoryIcon.CreateAccessoryIcon(pos4.gameObject);
		icon5 = AccessoryIcon.CreateAccessoryIcon(pos5.gameObject);
		
		icon1.onClick += onClickAccessoryIcon;
		icon2.onClick += onClickAccessoryIcon;
		icon3.onClick += onClickAccessoryIcon;
		icon4.onClick += onClickAccessoryIcon;
		icon5.onClick += onClickAccessoryIcon;
		
		// These slot numbers go to EquipmentInfoPanel and equal the Accessory.position values
		// refresh uses to place equipped items.
		icon1.localposition = 1;
		icon2.localposition = 2;
		icon3.localposition = 3;
		icon4.localposition = 4;
		icon5.localposition = 5;
		
		icon1.nameDisplay = false;
		icon2.nameDisplay = false;
		icon3.nameDisplay = false;
		icon4.nameDisplay = false;
		icon5.nameDisplay = false;
		
		//主角圖標
		heroicon = HeroIcon.CreateHeroIcon(heropos.gameObject);
		
			heroicon.lightSprite.gameObject.SetActive(false);
			heroicon.onClick += onClickHeroIcon;
		
		//設計圖圖標
		blueprinticon = BlueprintIcon.CreateblueprintIcon(blueprintPos.gameObject,true);
		blueprinticon.onClick += onClickBlueprintIcon;
		
		//資源圖標
		resourceIcon = ResourceIcon.CreateResourceIcon(materialPos.gameObject);
		resourceIcon.onClick += onClickMaterialIcon;
		EventDelegate.Add(skillUpgradeButton.onClick, onClickSkillUpgradeBtn);

		// Each adding-value label shares its stat label's parent and sits 20 units to its right;
		// refresh writes the stat numbers into these.
		attackValue = AddingValueLabel.CreateAddingValueLabel(gongji.transform.parent.gameObject);
		attackValue.transform.localPosition = gongji.transform.localPosition + new Vector3(20, 0, 0);
		hpValue = AddingValueLabel.CreateAddingValueLabel(shengming.transform.parent.gameObject);
		hpValue.transform.localPosition = shengming.transform.localPosition + new Vector3(20, 0, 0);
		defenceValue = AddingValueLabel.CreateAddingValueLabel(hujia.transform.parent.gameObject);
		defenceValue.transform.localPosition = hujia.transform.localPosition + new Vector3(20, 0, 0);
		mpValue = AddingValueLabel.CreateAddingValueLabel(nenglianghuifu.transform.parent.gameObject);
		mpValue.transform.localPosition = nenglianghuifu.transform.localPosition + new Vector3(20, 0, 0);
		jinshengButton.SetState(UIButtonColor.State.Disabled, true);
	}
	
	/// <summary>
	/// Re-fetches the current mech from the server; the reply goes through viewCallBack to
	/// resultCallBack, which swaps in the returned Mech and redraws. Does nothing when no mech is
	/// set.
	/// </summary>
	public void refreshMech() {
		if(localMech!=null){
			MechAction.viewMech(localMech.getStringId(), viewCallBack);
		}
 	}
	
	/// <summary>
	/// Uses the given mech as is, with no server call.
	/// </summary>
	public void refreshMech(Mech mech){
		localMech = mech;
		showStatus = SHOW_STATUS_MECH;
		refresh();
	}
	
	public void viewCallBack(Result r=null){
		resultCallBack(r, true);
	}
	
	/// <summary>
	/// Clears currentRefreshMech so that switching back to the same mech later counts as a new
	/// subject in refresh.
	/// </summary>
	public void refreshAcc(Accessory acc){
		localAcc = acc;
		currentRefreshMech = null;
		showStatus = SHOW_STATUS_ACCESSORY;
		refresh();
	}
	
	/// <summary>
	/// Ignores the result and redraws whatever localAcc holds.
	/// </summary>
	public void viewAccBack(Result r) {
		showStatus = SHOW_STATUS_ACCESSORY;
		refresh();
	}
	/// <summary>
	/// jinshengCallBack, upgradeCallBack and shengxingCallBack notify MechDepot and pass
	/// needRefresh false, so the panel keeps its old values until something calls refresh, such as
	/// upgradeOver, enhanceOver or jinjieOver.
	/// </summary>
	public void jinshengCallBack(Result r=null){
		MechDepot.instance.enhance();
		resultCallBack(r, false);
	}
	
	public void upgradeCallBack(Result r=null){
		MechDepot.instance.upgrade();
		resultCallBack(r, false);
	}
	public void shengxingCallBack(Result r=null){
		MechDepot.instance.shengxing();
		resultCallBack(r, false);
	}
	
	/// <summary>
	/// refreshButtonStatus runs before the result is read, so it works on the previous localMech.
	/// objs[0] then picks the mode: a Mech switches to mech view, an Accessory to accessory view,
	/// anything else keeps the mode. A null result only recalculates the buttons and optionally
	/// redraws.
	/// </summary>
	private void resultCallBack(Result r=null, bool needRefresh=true) {
        refreshButtonStatus();
        if(r != null) {
			object[] objs = r.objects;
			if(objs[0] is Mech){
				localMech = (Mech)objs[0];
				showStatus = SHOW_STATUS_MECH;
			} else if(objs[0] is Accessory){
				localAcc = (Accessory)objs[0];
				showStatus = SHOW_STATUS_ACCESSORY;
			}
		}
		
		if (needRefresh) {
			refresh();
		}
	}
	
	public void fanhui() {

		// Normal mechs go back to the depot by removing this panel; accessories and type 6 mechs
		// fade out and return to SuperMechInfo with its selection cleared.
		if(showStatus == this.SHOW_STATUS_MECH && localMech.mechType != 6) {
			UIUtil.removeUI(gameObject);
			ManorManager.getInstance().openMechDepot();
		} else {
			close();
			SuperMechInfo ui = UIUtil.instance.getFVUIComponent<SuperMechInfo>() as SuperMechInfo;
			ui.open(false);
			ui.selectAccessory(null);
		}
	}
	
	/// <summary>
	/// Restarts the level tween from its beginning, then redraws with the new values.
	/// </summary>
	public void upgradeOver() {
		levelTween.enabled = true;
		levelTween.ResetToBeginning();
		levelTween.PlayForward();
		refresh();
	}
	
	/// <summary>
	/// startChange gets the oldMechName stored by jinsheng and the name refresh has just written.
	/// </summary>
	public void enhanceOver() {
		nameTween.enabled = true;
		nameTween.ResetToBeginning();
		nameTween.PlayForward();
		refresh();
		startFlashLabel(3);
		mechNameEffect.startChange(oldMechName,this.mechName.text);
	}
	/// <summary>
	/// oldMechName here comes from jinjie, which reads it from the label before the evolve panel
	/// opens.
	/// </summary>
	public void jinjieOver() {
		refresh();
		mechNameEffect.startChange(oldMechName,this.mechName.text);
		
	}

	/// <summary>
	/// Same test that fanhui, nextMech and prevMech use: mech view and not type 6.
	/// </summary>
	public bool isShowNormalMech() {
		return showStatus == SHOW_STATUS_MECH && !(localMech.mechType == 6);
	}
	
	/// <summary>
	/// Resets every widget to an empty state first, so nothing from the previous subject survives,
	/// then fills from the accessory in accessory view or from the mech's main body in mech view.
	/// One of the two branches must run, because data and config are read after them.
	/// </summary>
	public void refresh() {
		icon1.SetAccessoryIconData();
		icon2.SetAccessoryIconData();
		icon3.SetAccessoryIconData();
		icon4.SetAccessoryIconData();
		icon5.SetAccessoryIconData();
		blueprinticon.CleanData();
		skill.text = "--";
		jinengdengji.text = string.Empty;
		skillUpgradeButton.gameObject.SetActive(false);
		heroicon.gameObject.SetActive(false);
		shengxingButton.enabled = false;
		shengxingButton.SetState(UIButtonColor.State.Disabled, true);
		gaizaoTweener.enabled = false;
		gaizaoTweener.ResetToBeginning();
		evoluteTweener.enabled = false;
		evoluteTweener.ResetToBeginning();
		
		icon1.gameObject.SetActive(false);
		icon2.gameObject.SetActive(false);
		icon3.gameObject.SetActive(false);
		icon4.gameObject.SetActive(false);
		icon5.gameObject.SetActive(false);
		
		// Relies on starList having at least five entries.
		for(int i=0;i<5;i++){
			starList[i].enabled=false;
		}
		
		// check is true when the subject differs from the last one drawn. The stat labels get
		// !check, so they receive true only when the same subject is redrawn, for example after a
		// level-up.
		bool check = false;
		BattleData data = null;
		Accessory config = null; 
		if(showStatus == SHOW_STATUS_ACCESSORY){
			jinshengButton.gameObject.SetActive(false);
			zhutiId = localAcc.getStringId();	
			config = localAcc;
			data = localAcc.battleData;
			if(currentAcc == localAcc){
				check = false;
			} else {
				check = true;
				currentAcc = localAcc;
			}			
			mechType.text = StringConstants.DEPUTY_WEAPON;
			this.mechName.text = localAcc.getColorName();
			this.mechLevel.text = "LV-"+localAcc.level+"[-]";
			// color 5 can never evolve, a lower color than the mech always can, and an equal color
			// can only while plus is lower. Example: accessory color 3 plus 1 against mech color 3
			// plus 2 gives true; plus 2 against 2 gives false.
			if(localAcc.color == 5) {
				canEvolute = false;
			} else if(localAcc.color < localMech.color) {
				canEvolute = true;
			} else if(localAcc.color == localMech.color) {
				if(localAcc.plus < localMech.plus) {
					canEvolute = true;
				} else {
					canEvolute = false;
				}
			} else {
				canEvolute = false;
			}
			
		} else if(showStatus == SHOW_STATUS_MECH){
			config = this.localMech.getMainBody();
			zhutiId = config.getStringId(); 
			data = localMech.getMainBodyData();
			if(currentRefreshMech == localMech){
				check = false;
			} else {
				check = true;
				currentRefreshMech = localMech;
			}
			
			if(localMech!=null){
				
				mechType.text = StringConstants.MECH_TYPE[(int)localMech.mechType];
				this.mechName.text = localMech.getColorName();
				this.mechLevel.text = "LV-"+localMech.level;
				
				// In mech view the only bar to evolving here is color 5.
				if(localMech.color == 5 ) {
					canEvolute = false;
				} else {
					canEvolute = true;
				}
				Accessory[] list = localMech.accessoryList;
			// Type 6 mechs keep the slot icons, hero icon and skill controls hidden; localAcc is
			// set to the main body, which getNextAcc then looks for in accessoryList.
			if(localMech.mechType == 6) {//主角机甲
				jinshengButton.gameObject.SetActive(false);
				localAcc = localMech.getMainBody();
			} else {
					heroicon.gameObject.SetActive(true);
					Hero hero = localMech.hero;
					heroicon.SetHeroIconData(hero);
					
					// The skill text is the first skill effect's description; with no skills it
					// stays "--".
					if(localMech.skillList != null && localMech.skillList.Length>0 && localMech.skillList[0].effect!=null){
						skill.text = localMech.skillList[0].effect.getEffectValue("description");
					}
					skillUpgradeButton.gameObject.SetActive(true);
					
					shengxingButton.enabled = true;
					shengxingButton.SetState(UIButtonColor.State.Normal, true);
					
					if(localMech.skillList != null && localMech.skillList.Length>0){
						jinengdengji.text = "LV "+localMech.skillList[0].level;
					}
					
					icon1.gameObject.SetActive(true);
					icon2.gameObject.SetActive(true);
					icon3.gameObject.SetActive(true);
					icon4.gameObject.SetActive(true);
					icon5.gameObject.SetActive(true);
					jinshengButton.gameObject.SetActive(true);
					
					
					
					
					// Requirements tagged "strengthen" fill the first empty slots in order.
					// strenthenIndex counts them from 1, so an open EquipmentInfoPanel at that
					// position receives the updated requirement. Past five, a requirement gets no
					// icon but is still counted.
					if(config!=null){ 
						blueprinticon.SetblueprintIconData(config.config);
						if(config.config!=null){
							BaseRequirement[] reqList = config.config.requirementList;
							
							if(reqList != null){
								int strenthenIndex = 0;
								for(int i = 0; i < reqList.Length; i ++){
									AccessoryReq acc = reqList[i] as AccessoryReq;
									if(acc != null && acc.tip == "strengthen"){
										if(!icon1.haveData){
											icon1.SetAccessoryIconData(acc, localMech.level);
										} else if(!icon2.haveData){
											icon2.SetAccessoryIconData(acc, localMech.level);
										} else if(!icon3.haveData){
											icon3.SetAccessoryIconData(acc, localMech.level);
										} else if(!icon4.haveData){
											icon4.SetAccessoryIconData(acc, localMech.level);
										} else if(!icon5.haveData){
											icon5.SetAccessoryIconData(acc, localMech.level);
										}
                                        strenthenIndex ++;
										if (equipmentInfoPanel != null && equipmentInfoPanel.position == strenthenIndex) {
											equipmentInfoPanel.resetAccessoryReq(acc);
										}
									}
								}
							}
						}
					}
					
					// Equipped accessories then overwrite slots by their position value. i counts
					// placements with positions 1 to 5, so flag is true only when exactly five are
					// counted; a null list leaves flag true.
					bool flag = true;
					if(list!=null){
						int i = 0;
						for(int j=0;j<list.Length;j++){
							if((int)list[j].position==1){
								icon1.SetAccessoryIconData(list[j]);
								i++;
							}
							if((int)list[j].position==2){
								icon2.SetAccessoryIconData(list[j]);
								i++;
							}
							if((int)list[j].position==3){
								icon3.SetAccessoryIconData(list[j]);
								i++;
							}
							if((int)list[j].position==4){
								icon4.SetAccessoryIconData(list[j]);
								i++;
							}
							if((int)list[j].position==5){
								icon5.SetAccessoryIconData(list[j]);
								i++;
							}
						}
						
						flag = i==5;
					}
					
					// canJinSheng needs all five slots counted and model below 4. Example: four
					// equipped gives false, and jinsheng shows the five-accessory tip.
					if(flag){
						if(localMech.model >= 4) {
							canJinSheng = false;
						} else {
							canJinSheng = true;
						}
					} else {
						canJinSheng = false;
					}
					
					if(localMech.evoluteAble) {
						evoluteTweener.enabled = true;
					} else {
						evoluteTweener.enabled = false;
						evoluteTweener.ResetToBeginning();
					}
					// The reconstruct tween plays only while the blueprint allows reconstruction
					// and generation is below 5.
					if(zhutiId !=null&& blueprinticon.canReconstruct &&localMech.generation < 5){
						gaizaoTweener.enabled = true;
					}else{
						gaizaoTweener.enabled = false;
						gaizaoTweener.ResetToBeginning();
					}
					
					// Fill ratio is weight over capacity, so 30/120 gives 0.25; float division by
					// a zero capacity yields Infinity or NaN instead of throwing.
					float topVal = localMech.totalCapacity;
					float downVal = localMech.totalWeight;
					slider.value = downVal/topVal;
					capacity.text = localMech.totalWeight+"/"+localMech.totalCapacity;
					
					// generation 3 lights stars 0, 1 and 2.
					for(int i=0;i<5;i++){
						starList[i].enabled = (i < localMech.generation);
					}
					
					mechPlus.text = "+"+localMech.plus;
				}
			}
		}
		// HP and armor values are shown only for mechs, so accessory view gets "--"; the armor
		// type set below is likewise replaced by "--" for accessories.
		if(data.m_attr_basic !=null){
			if(showStatus == SHOW_STATUS_MECH){
				hpValue.setValue((int)data.m_attr_basic._hpMax, !check);
				defenceValue.setValue((int)data.m_attr_basic._defend, !check);
			} else {
				hpValue.setValue("--");
				defenceValue.setValue("--");
			}
			// Defend types other than these three keep the previous label text.
			if(data.m_attr_basic._defendType == UnitDefendType.HEAVY_ARMOR){
				fangyuleixing.text = StringConstants.HEAVY_ARMOR;
			} else if(data.m_attr_basic._defendType == UnitDefendType.MEDIUM_ARMOR) {
				fangyuleixing.text = StringConstants.MEDIUM_ARMOR;
			} else if(data.m_attr_basic._defendType == UnitDefendType.LIGHT_ARMOR){
				fangyuleixing.text = StringConstants.LIGHT_ARMOR;
			}
			
			if(showStatus == SHOW_STATUS_ACCESSORY){
				fangyuleixing.text="--";
				
			}
			
			if(data.m_attr_basic._isFlying){
				weizhi.text = StringConstants.AIR_UNIT;
			} else {
				weizhi.text = StringConstants.GROUND_UNIT;
			}
			
			// Energy regen is shown only for mechs that are not type 6.
			if(showStatus == SHOW_STATUS_MECH&&localMech.mechType !=6){
				mpValue.setValue((int)data.m_attr_basic._manaRegen, !check);
			} else {
				mpValue.setValue("--");
			}
		}
		
		if(data.m_attr_attack !=null){
			attackValue.setValue((int)data.m_attr_attack._bvAttackDamageBasic, !check);
			// Convert.ToInt64 rounds a fractional value to the nearest whole number instead of
			// truncating it.
			shecheng.text = System.Convert.ToInt64(data.m_attr_attack._bvAttackRange).ToString();
			// The rate is 60 divided by the attack cooldown, rounded to one decimal, so a cooldown
			// of 2 gives 30. A zero cooldown skips this and leaves the previous text.
			if(data.m_attr_attack._bvAttackCDMax != 0) {
				double shesuValue = System.Math.Round(60 / data.m_attr_attack._bvAttackCDMax, 1);
				shesu.text = shesuValue.ToString() + StringConstants._MINUTE;
			}
			
			jianshefanwei.text = System.Convert.ToInt64(data.m_attr_attack._bvAttackSplashRange).ToString();
			// attackType 0, 1 and 2 index ATTACK_TYPE_NAME; any other value keeps the old label.
			if (data.m_attr_attack._attackType == 1){
				leixing.text = StringConstants.ATTACK_TYPE_NAME[1];
			} else if (data.m_attr_attack._attackType == 2){
				leixing.text = StringConstants.ATTACK_TYPE_NAME[2];
			} else if (data.m_attr_attack._attackType == 0){
				leixing.text = StringConstants.ATTACK_TYPE_NAME[0];
			}
			
			// The special text always starts from localMech's main body description, even in
			// accessory view, then appends one line for each armor class with a positive bonus.
			string special = string.Empty;
            if(localMech.getMainBody().config.getDescription() != null) {
                special += localMech.getMainBody().config.getDescription();
            }
			if(data.m_attr_attack._bvAttackBonusVsLightArmor > 0){
				special += StringConstants.replace(StringConstants.ATTACK_SPECIAL_LIGHT, string.Empty + data.m_attr_attack._bvAttackBonusVsLightArmor);
			}
			
			if (data.m_attr_attack._bvAttackBonusVsMediumArmor > 0){
				special += StringConstants.replace(StringConstants.ATTACK_SPECIAL_MEDIUM, string.Empty + data.m_attr_attack._bvAttackBonusVsMediumArmor);
			}
			
			if (data.m_attr_attack._bvAttackBonusVsHeavyArmor > 0) {
                special += StringConstants.replace(StringConstants.ATTACK_SPECIAL_HEAVY, string.Empty + data.m_attr_attack._bvAttackBonusVsHeavyArmor);
			}

			texing.text = special;
		}
		// The resource icon computes canLevelUp for the subject's config; code 2 lights the
		// level-up tween and is the code on which shengji sends a request.
		resourceIcon.SetData(config.config,null,2);
		if(resourceIcon.canLevelUp == 2){
			qianghuaTweener.enabled = true;
		}else{
			qianghuaTweener.enabled = false;
			qianghuaTweener.ResetToBeginning();
		}
		
	}
	
	/// <summary>
	/// Only icons with accLabel react. An equipped accessory opens the panel for that item; a slot
	/// holding a requirement opens it with the mech and slot number. The panel is kept in
	/// equipmentInfoPanel so later refreshes can update it, and a background click closes it.
	/// </summary>
	public void onClickAccessoryIcon(GameObject gameobj){
		AccessoryIcon icon = gameobj.GetComponent<AccessoryIcon>();
		if (icon.accLabel != null) {
			equipmentInfoPanel = UIUtil.createComponentUI("EquipmentInfoPanel") as EquipmentInfoPanel;
			if (icon.localAcc != null) {
				equipmentInfoPanel.init(icon.localAcc);
			} else if (icon.localAccessoryReq != null) {
				equipmentInfoPanel.init(icon.localAccessoryReq, this.localMech, icon.localposition);
			}
			UIUtil.addBGCB(equipmentInfoPanel.gameObject, equipmentInfoPanel.removeUIWithoutTween);
			GameRoot.cameraSound.playAudio(GameRoot.cameraSound.clickAccessory);
			return;
		}
	}
		
	
	/// <summary>
	/// With no heroes only a tip appears. Otherwise, for types 0 to 5 the hero list filter is set
	/// to items[mechType+1], so type 2 selects items[3], and then disabled; other types leave it as
	/// is. The mech's hero is preselected when present.
	/// </summary>
	public void onClickHeroIcon(GameObject gameobj){
		if(DataStore.currentPlayer.heroes.Length == 0) {
			TipUtil.createInfoTip(StringConstants.NO_HERO_NOW);
			return;
		}
		HeroInfoUI heroinfoUI = UIUtil.createComponentUI("HeroInfoUI") as HeroInfoUI;
	
		UIUtil.addBGCB(heroinfoUI.gameObject, heroinfoUI.goBack);
		if(localMech!=null){
			heroinfoUI.weaponinfo=this;
			heroinfoUI.mechId = localMech.getStringId();
			Hero hero = localMech.hero;
			if(localMech.mechType ==0){
				heroinfoUI.popList.value = heroinfoUI.popList.items[1];
			}
			if(localMech.mechType ==1){
				heroinfoUI.popList.value = heroinfoUI.popList.items[2];
			}
			if(localMech.mechType ==2){
				heroinfoUI.popList.value = heroinfoUI.popList.items[3];
			}
			if(localMech.mechType ==3){
				heroinfoUI.popList.value = heroinfoUI.popList.items[4];
			}
			if(localMech.mechType ==4){
				heroinfoUI.popList.value = heroinfoUI.popList.items[5];
			}
			if(localMech.mechType ==5){
				heroinfoUI.popList.value = heroinfoUI.popList.items[6];
			}
			if(hero!=null){
				heroinfoUI.currentHero = hero;
			}
			heroinfoUI.popList.enabled = false;
		}
		
	}
	
	public void onClickBlueprintIcon(GameObject gameobj){
		getBlueprint();
	}
	
	public void onClickSkillIcon(GameObject gameobj){
		print("onClickSkillIcon");
	}
	
	/// <summary>
	/// Opens the skill panel for localMech; a background click calls its fanhui.
	/// </summary>
	private void onClickSkillUpgradeBtn() {
		MechSkillUI skillPanel = UIUtil.createComponentUI("MechSkillUI") as MechSkillUI;
		skillPanel.init(localMech);
		skillPanel.weaponInfo = this;
		
		UIUtil.addBGCB(skillPanel.gameObject, skillPanel.fanhui);
	}
	
	public void onClickMaterialIcon(GameObject gameobj){
		print("onClickMaterialIcon");
	}
	
	public void startFlashLabel(int type) {
		flashLabel.startFlash(type);
	}
	
	/// <summary>
	/// Branches on canLevelUp from the last refresh: 2 sends a level-up, 0 shows the token purchase
	/// tip that continues in buyTokenToUpgrade, 1 and 4 show tips, and any other code does nothing.
	/// </summary>
	public void shengji(){
		if(zhutiId !=null && resourceIcon.canLevelUp == 2){
			AccessoryAction.levelUpAccessory(zhutiId,upgradeCallBack);
		}else if(resourceIcon.canLevelUp == 4){
			TipUtil.createInfoTip(StringConstants.RESOURCE_OVER_LOAD_UPGRADE_GAS);
		}else if(resourceIcon.canLevelUp == 0){
			UIUtil.buyResourcesWithTokenTip(resourceIcon.needValue, buyTokenToUpgrade, 14);
		}else if(resourceIcon.canLevelUp == 1){
			TipUtil.createInfoTip(StringConstants.COMMONDER_LIMIT_NO_UPGRADE);
		}
	}
	/// <summary>
	/// Same request as shengji with the extra "true" argument; called from the purchase tip.
	/// </summary>
	public void buyTokenToUpgrade() {
		AccessoryAction.levelUpAccessory(zhutiId,"true",upgradeCallBack);
	}
	
	
	/// <summary>
	/// Returns at once while MechDepot's addStar or jinjie flag is set, and shows a tip at
	/// generation 5. With a reconstructable blueprint it sends the reconstruct request, otherwise
	/// it opens the blueprint pathway panel instead.
	/// </summary>
	public void gaizao(){
		if(MechDepot.instance.addStar || MechDepot.instance.jinjie) {
			return;
		}
		if(this.localMech.generation == 5) {
			TipUtil.createInfoTip(StringConstants.STAR_FULL_NO_REMAKE);
			return;
		}
		if(zhutiId != null && blueprinticon.canReconstruct){
			AccessoryAction.reconstructAccessory(zhutiId, shengxingCallBack);
		}
		if(!blueprinticon.canReconstruct){
			getBlueprint();
		}
	}
	/// <summary>
	/// Stores the current colored name before the request so enhanceOver can animate the change.
	/// When blocked, model 4 or above gets the top-level tip, anything lower the five-accessory
	/// tip.
	/// </summary>
	public void jinsheng(){
		if(canJinSheng){
			oldMechName = localMech.getColorName();
			MechAction.advanceMech(localMech.getStringId(), jinshengCallBack);
		} else {
			if(localMech.model>=4){
			TipUtil.createInfoTip(StringConstants.MECH_TOP_NO_ADVANCE);
		} else {
				TipUtil.createInfoTip(StringConstants.REMAKE_NEED_5_ACCESSORY);
			}
		}
	}
	
	public void doJinjie() {
		MechDepot.instance.doJinjie();
	}
	
	/// <summary>
	/// Same busy guard as gaizao. When canEvolute holds, it opens EvoluteMechUI for the accessory
	/// or the mech, depending on the view. Otherwise a tip explains why: color 5 or not below the
	/// main weapon for accessories, a general tip for mechs.
	/// </summary>
	public void jinjie() {
		if(MechDepot.instance.addStar || MechDepot.instance.jinjie) {
			return;
		}
		
		if(canEvolute) {
			oldMechName = mechName.text;
			EvoluteMechUI evoluteUI = UIUtil.createComponentUI("EvoluteMechUI") as EvoluteMechUI;
			if(showStatus == SHOW_STATUS_ACCESSORY) {
				evoluteUI.init(localAcc);
			} else if(showStatus == this.SHOW_STATUS_MECH) {
				evoluteUI.init(localMech);
			}
			evoluteUI.weaponinfo = this;
			
			UIUtil.addBGCB(evoluteUI.gameObject, evoluteUI.fanhui);
			return;
		} else {
			if(showStatus == SHOW_STATUS_ACCESSORY){
				if(localAcc.color == 5){
					TipUtil.createInfoTip(StringConstants.WEAPON_HIGH_QUALITY);
				} else {
					TipUtil.createInfoTip(StringConstants.DEPUTY_WEAPON_BELOW_MAIN);
				}
			} else {
				TipUtil.createInfoTip(StringConstants.MECH_EVOLUTE_TIP);
			}
		}
	}
	
	/// <summary>
	/// Accessories and type 6 mechs have no blueprint path. The pathway panel copies the blueprint
	/// icon's material label, config and current and limit reconstruct values.
	/// </summary>
	public void getBlueprint(){
		if (showStatus == SHOW_STATUS_ACCESSORY || localMech.mechType == 6) {
			return;
		}
		PathwayUI path = UIUtil.createComponentUI("PathwayUI") as PathwayUI;
    	path.materialLabel = blueprinticon.materialLabel;
    	path.localAccconfig = blueprinticon.localAccConfig;
    	path.currentvalue = blueprinticon.currentValue_reconstruct;
    	path.limitvalue = blueprinticon.currentLimit_reconstruct;
    	path.weaponinfo = this;
    	UIUtil.addBGCB(path.gameObject, path.fanhui);
	}
	public void showBack(bool show){
		backrender.enabled = show;
	}
	
	public void changeHero(){
		HeroInfoUI HeroInfoUIpanel = UIUtil.createComponentUI("HeroInfoUI") as HeroInfoUI;
		HeroInfoUIpanel.weaponinfo = this;
		HeroInfoUIpanel.name = "HeroInfoUI";
	}
	
	/// <summary>
	/// Asks for confirmation first; resolveMechTip sends the decompose request, and
	/// resolveMechCallback leaves through fanhui, which still reads localMech.
	/// </summary>
	public void resolveMech(){//分解
		TipUtil.createCommonTip(StringConstants.DECOMPOSE_MECH, resolveMechTip);
	}
	
	public void resolveMechTip () {
		MechAction.decomposeMech(localMech.getStringId(), resolveMechCallback);
	}
	public void resolveMechCallback(Result r) {
		fanhui();
	}
	
	/// <summary>
	/// Re-initialises MechDepot with the fetched mech before redrawing this panel; a null result
	/// does nothing.
	/// </summary>
	private void viewMechCallBack(Result result) {
		if(result != null) {
			ManorManager.getInstance().mechDepot.init(result.objects[0] as Mech, false);
			viewCallBack(result);
		}
	}
	
	
	private void switchMech(Mech mech) {
		MechAction.viewMech(mech.getStringId(), viewMechCallBack);
	}
	
	/// <summary>
	/// Matches by reference, so a Mech object from a later server result is found only if
	/// depotMechList holds that same instance. A result of -1 makes nextMech and prevMech do
	/// nothing.
	/// </summary>
	private int currentMechIndex () {
		for(int i = 0; i < depotMechList.Length; i ++) {
			if(depotMechList[i] == localMech) return i;
		}
		return - 1;//没找到
	}
	/// <summary>
	/// Blocked while MechDepot's create, addStar or jinjie flag is set. In normal mech view it
	/// steps forward with wrap-around and skips a single type 6 neighbour: with four mechs, index 3
	/// goes to 0, or to 1 if entry 0 is type 6. Otherwise SuperMechInfo selects the next accessory.
	/// </summary>
	public void nextMech() {
		if(MechDepot.instance.create || MechDepot.instance.addStar || MechDepot.instance.jinjie) {
			return;
		}
		if(showStatus == this.SHOW_STATUS_MECH && localMech.mechType != 6) {
			if(MechDepot.instance.effecting) {
				return;
			}
			if(depotMechList == null) return;
			int index = currentMechIndex();
			if (index >= 0) {
				index ++;
				if(index == depotMechList.Length) index = 0;
				if (depotMechList[index].mechType == 6) {
					index ++;
					if(index == depotMechList.Length) index = 0;
				}
				switchMech(depotMechList[index]);
			}
		} else {
			Accessory acc = getNextAcc(1);
			SuperMechInfo ui = UIUtil.instance.getFVUIComponent<SuperMechInfo>() as SuperMechInfo;
			ui.selectAccessory(acc);
		}
	}
	
	/// <summary>
	/// Mirror of nextMech: index 0 wraps to Length-1, skipping one type 6 entry.
	/// </summary>
	public void prevMech() {
		if(MechDepot.instance.create || MechDepot.instance.addStar || MechDepot.instance.jinjie) {
			return;
		}
		if(showStatus == this.SHOW_STATUS_MECH && localMech.mechType != 6) {
			if(MechDepot.instance.effecting) {
				return;
			}
			if(depotMechList == null) return;
			int index = currentMechIndex();
			if (index >= 0) {
				index --;
				if(index == -1) index = depotMechList.Length - 1;
				if (depotMechList[index].mechType == 6) {
					index --;
					if(index == -1) index = depotMechList.Length - 1;
				}
				switchMech(depotMechList[index]);
			}
		} else {
			Accessory acc = getNextAcc(-1);
			SuperMechInfo ui = UIUtil.instance.getFVUIComponent<SuperMechInfo>() as SuperMechInfo;
			ui.selectAccessory(acc);
		}
	}
	
	/// <summary>
	/// Only for type 6 mechs: it finds localAcc in accessoryList by equality and returns the entry
	/// num steps away, wrapping, so with 3 items, i 0 and num -1 give (0-1+3)%3 = 2. Returns null
	/// if localAcc is not in the list or the mech is another type.
	/// </summary>
	public Accessory getNextAcc(int num) {
		if(localMech.mechType == 6) {
			for(int i = 0; i < localMech.accessoryList.Length; i ++) {
				if(localAcc == localMech.accessoryList[i]) {
					int index = (i + num + localMech.accessoryList.Length) % localMech.accessoryList.Length;
					if(index < 0) index = 0;
					if(index > localMech.accessoryList.Length - 1) index = localMech.accessoryList.Length - 1;
					return localMech.accessoryList[index];
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Lighter version of refresh's mech branch: it recomputes canJinSheng, the slot icons and the
	/// evolve tween without resetting other widgets. canJinSheng is cleared first, so with no mech
	/// it stays false. The blueprint and requirement step runs only when mainBody is set.
	/// </summary>
	public void refreshButtonStatus() {
		canJinSheng = false;
		if(localMech == null) return;
		if(mainBody != null) {
			blueprinticon.SetblueprintIconData(mainBody.config);
			if(mainBody.config!=null){
				BaseRequirement[] reqList = mainBody.config.requirementList;
				
				if(reqList != null){
					int strenthenIndex = 0;
					for(int i = 0; i < reqList.Length; i ++){
						AccessoryReq acc = reqList[i] as AccessoryReq;
						if(acc != null && acc.tip == "strengthen"){
							if(!icon1.haveData){
								icon1.SetAccessoryIconData(acc, localMech.level);
							} else if(!icon2.haveData){
								icon2.SetAccessoryIconData(acc, localMech.level);
							} else if(!icon3.haveData){
								icon3.SetAccessoryIconData(acc, localMech.level);
							} else if(!icon4.haveData){
								icon4.SetAccessoryIconData(acc, localMech.level);
							} else if(!icon5.haveData){
								icon5.SetAccessoryIconData(acc, localMech.level);
							}
                            strenthenIndex ++;
							if (equipmentInfoPanel != null && equipmentInfoPanel.position == strenthenIndex) {
								equipmentInfoPanel.resetAccessoryReq(acc);
							}
						}
					}
				}
			}
		}
		bool flag = true;
		
		Accessory[] list = localMech.accessoryList;
		if(list!=null){
			int i = 0;
			for(int j=0;j<list.Length;j++){
				if((int)list[j].position==1){
					icon1.SetAccessoryIconData(list[j]);
					i++;
				}
				if((int)list[j].position==2){
					icon2.SetAccessoryIconData(list[j]);
					i++;
				}
				if((int)list[j].position==3){
					icon3.SetAccessoryIconData(list[j]);
					i++;
				}
				if((int)list[j].position==4){
					icon4.SetAccessoryIconData(list[j]);
					i++;
				}
				if((int)list[j].position==5){
					icon5.SetAccessoryIconData(list[j]);
					i++;
				}
			}
			
			flag = i==5;
		}
		
		if(flag){
			if(localMech.model >= 4) {
				canJinSheng = false;
			} else {
				canJinSheng = true;
			}
		} else {
			canJinSheng = false;
		}
		
		// Same evolve tween rule as refresh.
		if(localMech.evoluteAble) {
			evoluteTweener.enabled = true;
		} else {
			evoluteTweener.enabled = false;
			evoluteTweener.ResetToBeginning();
		}
		
	}
}
