/*
 * Hero detail popup whose buttons and portraits only raise info tips. Awake caches child widgets
 * by path under this transform. Start fills the grid with portraits and binds each button through
 * UIEventListener, so it depends on those cached objects being found.
 */
using UnityEngine;

public class HeroInformationUI : PopFVUI {
	
	private UISprite heroPortraitSprite;
	private UISprite heroLevelSprite;
	private UILabel badgeNumLabel;
	private UISprite MechaSprite;
	private GameObject showBadgeInforButton;
	private GameObject showMechaUIButton;

	private GameObject skillInforButton;
	private GameObject skillUpGradeButton;
	private GameObject heroUpGradeButton;

	private UIButton bu;
	private float sliderValue;
	private UISlider slider;
	
	public UILabel heroName;
	public UILabel heroGrade;
	public UILabel heroExperience;
	public UILabel heroCourage;
	public UILabel heroCommander;
	public UILabel heroEnergy;
	public UILabel heroAgility;
	public UILabel heroWisdom;
	public UILabel heroMA1;
	public UILabel heroMA2;
	public UILabel heroMA3;


	
	public UIGrid grid;

	private void Awake()
	{
		
		base.Awake();
		// Paths are relative to this transform; a renamed or missing child makes GetComponent fail
		// with a null reference here.
		heroPortraitSprite = base.transform.Find("HeroPortraitFrame/HeroPortraitSprite").GetComponent<UISprite>();
		heroLevelSprite = base.transform.Find("HeroPortraitFrame/HeroPortraitSprite/HeroLevelSprite").GetComponent<UISprite>();
		MechaSprite = base.transform.Find("MeChaFrame/MeChaSprite").GetComponent<UISprite>();
		badgeNumLabel = base.transform.Find("BadgeNumProgressBar/BadgeNumLabel").GetComponent<UILabel>();
		showBadgeInforButton = base.transform.Find("ShowBadgeInforButton").gameObject;
		showMechaUIButton = base.transform.Find("MeChaFrame").gameObject;
		skillInforButton = base.transform.Find("ShowSkillInforButton").gameObject;
		skillUpGradeButton = base.transform.Find("SkillUpGradeButton").gameObject;
		heroUpGradeButton = base.transform.Find("HeroUpGradeButton").gameObject;
	}
	
	private void Start () 
	{
		// The bound is inclusive, so eleven portraits are created, named hero0 to hero10, and each
		// click routes to ShowHeroInformation.
		for(int i = 0; i <= 10;i++)
		{
			SimpleHeroPortrait shp = UIUtil.createComponentUI("SimpleHeroPortrait", grid.gameObject, false, false) as SimpleHeroPortrait;
			shp.onClick += ShowHeroInformation;
			shp.name = "hero" + i;
		}
		// Assigning onClick replaces any handler already on the listener instead of adding to it.
		UIEventListener.Get(showBadgeInforButton).onClick = ShowBadgeInfor;
		UIEventListener.Get(showMechaUIButton).onClick = ShowMechaUI;
		UIEventListener.Get(skillInforButton).onClick = ShowSkillInfor;
		UIEventListener.Get(skillUpGradeButton).onClick = SkillUpGrader;
		UIEventListener.Get(heroUpGradeButton).onClick = HeroUpGrade;
	}
	private void Update () {
	
	}
	
	public void ShowBadgeInfor(GameObject go)
	{
		TipUtil.createInfoTip(StringConstants.SHOW_BADGE);
	}
	
	public void ShowMechaUI(GameObject go)
	{
		TipUtil.createInfoTip(StringConstants.SHOW_MECH);
	}
	
	public void ShowSkillInfor(GameObject go)
	{
		TipUtil.createInfoTip(StringConstants.SHOW_SKILL_INFO);
	}
	
	public void SkillUpGrader(GameObject go)
	{
		TipUtil.createInfoTip(StringConstants.UPGRAGE_SKILL);
	}
	
	public void HeroUpGrade(GameObject go)
	{
		TipUtil.createInfoTip(StringConstants.HERO_UPGRAGE);
	}
	public void ShowHeroInformation(string heroName)
	{
		// The tip text is SHOW, then the name, then HERO_INFO, joined in that order.
		TipUtil.createInfoTip(StringConstants.SHOW + heroName + StringConstants.HERO_INFO);

		SetUpGradeButton();
	}

	public void SetUpGradeButton()
	{
	}
}
