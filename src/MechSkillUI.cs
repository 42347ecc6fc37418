/*
 * A popup showing a mech's or hero's skill: its level, proficiency, current and next effect, and
 * the material needed to train it. Start finds every child widget by name and wires the close and
 * upgrade buttons. init records the owner and skill, sets status and calls SkillAction.viewSkill,
 * whose callback runs refresh. refresh draws the owner header chosen by status, then the skill
 * body, and a completed training calls it again.
 */
using UnityEngine;

public class MechSkillUI : PopFVUI
{
	private Skill localSkill;
	private Mech localMech;

	private UILabel title;//标题
	private UILabel skillDescription;//说明
	private UILabel nextSkillDescription;//下一级说明
	private UILabel levelLabel;//等级
	private UILabel nextlevelLabel;//下一级
	private UISlider levelSlider;//熟练度滚动条

	private UIButton closeButton;//关闭按钮

	private Transform mechPos;                        //机甲位置
	private UILabel shoulianduLabel;              //熟练度
	private UILabel mechName;           //机甲名字
	private Transform mi;									//材料
	private UILabel needNum;								//需要数量
	private UILabel currentNum;								//现在数量

	private UIButton upgradeButton;							//升级
	private UIButton upgradeDirButton;						//一键升级

	private UIWidget nextLevelDesBox;
	private UIWidget needBox;
	private UILabel maxLevelTip;

	public HeroInfoUI heroinfoUI;
	public WeaponInfo weaponInfo;
	MaterialIcon materialIcon;

	Transform m_transform;

	/// <summary>
	/// status selects which header refresh draws; its default of 0 equals status_hero.
	/// </summary>
	int status;
	readonly int status_mech = 1;
	readonly int status_hero = 0;

	Hero localHero;
	ArmorIcon aIcon;
	HeroIcon heroIcon;

	protected  override void Awake()
	{
		base.Awake ();
	}
	protected  override void Start()
	{
		base.Start ();
		//初始化UI组合
		m_transform = transform;

		// Every lookup needs its named child to exist. refresh reads these fields, so it must not
		// run before Start has completed.
		closeButton = m_transform.FindChild("closeButton").GetComponent<UIButton>();
		EventDelegate.Add(closeButton.onClick, new EventDelegate.Callback(fanhui));

		Transform FR = m_transform.FindChild("FR");
		
		title = FR.FindChild("title").GetComponent<UILabel>();
		levelSlider = FR.FindChild("SkillBar").GetComponent<UISlider>();
		
		Transform info = FR.FindChild ("infoBG");

		mechPos = FR.FindChild("mechIconPos");
		mechName = FR.FindChild("mechName").GetComponent<UILabel>();
		upgradeButton = FR.FindChild("upgradeButton").GetComponent<UIButton>();
		EventDelegate.Add(upgradeButton.onClick, new EventDelegate.Callback(onClickUpgrade));
		upgradeDirButton = FR.FindChild("upgradeDirButton").GetComponent<UIButton>();
		EventDelegate.Add(upgradeDirButton.onClick, new EventDelegate.Callback (onClickUpgradeDir));
		skillDescription = info.FindChild("skillDescription").GetComponent<UILabel>();
		levelLabel = info.FindChild("levelLabel").GetComponent<UILabel>();


		nextLevelDesBox = info.FindChild("nextLevelDesBox").GetComponent<UIWidget>();
		
		nextlevelLabel = nextLevelDesBox.transform.FindChild("nextlevelLabel").GetComponent<UILabel>();
		nextSkillDescription = nextLevelDesBox.transform.FindChild("nextSkillDescription").GetComponent<UILabel>();
		
		shoulianduLabel = levelSlider.GetComponentInChildren<UILabel>();

		Transform bg2 = FR.FindChild("bg2");
		maxLevelTip = bg2.FindChild("maxLevelTip").GetComponent<UILabel>();
		needBox = bg2.FindChild("needBox").GetComponent<UIWidget>();
		mi = needBox.transform.FindChild("MaterialIcon");
		needNum = needBox.transform.FindChild("needNum").GetComponent<UILabel>();
		currentNum = needBox.transform.FindChild("currentNum").GetComponent<UILabel>();
		



	}
	// Update is called once per frame
	protected  override void Update ()
	{
		base.Update ();
	}

	public void init(Mech mech)
	{
		status = status_mech;
		localMech = mech;
		// The mech's skill is taken from the first entry of its skillList.
		localSkill = mech.skillList[0] as Skill;
		SkillAction.viewSkill(localSkill.getStringId(),viewSkillCallback);
	}

	public void init(Hero hero,Skill skill)
	{
		status = status_hero;
		localHero = hero;
		localSkill = skill;
		SkillAction.viewSkill(localSkill.getStringId(),viewSkillCallback);
	}

	public void viewSkillCallback(Result r)
	{
		refresh();
	}

	public void refresh()
	{
		if (status == status_hero) 
		{
			// Without an owner, refresh returns early and draws nothing, not even the skill
			// section.
			if(localHero == null)
			{
				return;
			}

			heroinfoUI.displayHeroInfo();

			title.text = StringConstants.HERO_SKILL;
			if(heroIcon == null)
			{
				heroIcon = HeroIcon.CreateHeroIcon(mechPos.gameObject);
			}
			heroIcon.SetHeroIconData(localHero);
			mechName.text = localHero.config.name;
			
		} else if (status == status_mech)
		{
			if(localMech == null)
			{
				return;
			}
			weaponInfo.refresh ();
			
			title.text = StringConstants.MECH_SKILL;
			if(aIcon == null)
			{
				aIcon = ArmorIcon.CreateArmorIcon(mechPos.gameObject,false,false);
				aIcon.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
			}
			aIcon.SetArmorIconData(localMech);

			mechName.text  = localMech.getColorName ();
		}
		if(localSkill == null)
			return;
		// Level 20 is treated as the cap: the next-level text and the requirement box are hidden
		// and the max-level tip is shown.
		if(localSkill.level >= 20)
		{
			nextLevelDesBox.alpha = 0;
			needBox.alpha = 0;
			maxLevelTip.alpha = 1;
		}
		else
		{
			nextLevelDesBox.alpha = 1;
			needBox.alpha = 1;
			maxLevelTip.alpha = 0;
			
			nextlevelLabel.text = "LV "+(localSkill.level+1);
			nextSkillDescription.text = localSkill.effect.getNextEffectValue("description");

			// The material icon is built once, with a PressTip that shows the skill manual text on
			// press, and is reused afterwards.
			if(materialIcon == null)
			{
				materialIcon = MaterialIcon.CreateMaterialIcon(mi.gameObject);
				PressTip pressTip = materialIcon.gameObject.AddComponent<PressTip>();
				
				//设置材料按键弹出方式
				UIEventListener.Get(materialIcon.gameObject).onPress = pressTip.iconOnPress;
				pressTip.text = StringConstants.JI_NENG_SHOU_CE;
			}
			
			// The first requirement is taken as the training material. MaterialIcon uses it to set
			// canEvolute, which the upgrade button checks.
			materialIcon.SetData(localSkill.requirementList[0] as MaterialReq);
			double value = (localSkill.requirementList[0] as MaterialReq).value;
			double currentValue = (localSkill.requirementList[0] as MaterialReq).currentValue;
			needNum.text = value.ToString();
			// The need turns green when the owned amount meets or exceeds it, e.g. need 5 with 7
			// owned, and red otherwise.
			needNum.color = value <= currentValue ? Color.green : Color.red;
			currentNum.text = currentValue.ToString();
		}
		
		levelLabel.text = "LV "+localSkill.level;//等级
		// Proficiency is on a 0 to 100 scale: 45 gives a slider value of 0.45 and the text
		// "45/100".
		float p = localSkill.proficiency / 100f ;
		levelSlider.value = p;//滚动条
		shoulianduLabel.text = p*100 + "/100";//熟练度数值
		skillDescription.text = localSkill.effect.getEffectValue("description");//说明
	}
	
	private void onClickUpgrade() {
		// The same cap of 20 is checked here, so at the cap trainSkill is not called and a tip is
		// shown instead.
		if(localSkill.level >= 20)
		{

			TipUtil.createInfoTip(StringConstants.ACHIEVED_TOP_LEVEL,null);
			return;
		}
		// MaterialIcon recomputes canEvolute from the stored requirement every frame. When it is
		// false, a not-enough tip appears instead of training.
		if (materialIcon.canEvolute == true)
			SkillAction.trainSkill(localSkill.getStringId (),onUpgrade);
		else
		{
			TipUtil.createInfoTip(StringConstants.TRAINSKILL_NOT_ENOUGH,null);
		}
	}
	public void onUpgrade(Result r)
	{
		refresh ();
	}


	private void onClickUpgradeDir() {
	}
	public void onUpgradeDir(Result r)
	{
	}

	public void fanhui()
	{
		UIUtil.removeUI(gameObject,null);
	}

}
