/*
 * Popup for an opposing cargo ship: init stores the ship, fills the name and level labels, and
 * asks the server to view it, and the reply fills the grid with the ship's mechs. The start button
 * opens army selection, whose completion starts a battle on the stored ship, so init must run
 * before either callback.
 */
using UnityEngine;

public class CargoShipOppoInfoUI : PopFVUI {
    /**
     * 玩家头像
     */
    public UISprite playerAvatar;
    /**
     * 玩家名称
     */
    public UILabel playerNameLabel;
    /**
     * 玩家等级
     */
    public UILabel playerLevelLabel;
    /**
     * 机甲列表
     */
    public UIGrid mechListGrid;
    /**
     * 开始战斗
     */
    public UIButton startBattleBtn;
	
	bool inited=false;
	
	CargoShip cargoShip=null;
	// Update is called once per frame
	void Update () {
		if(!inited) return ;
	}
	
	protected override void Awake ()
	{
		
		inited=false;
	}
	
	public void init(CargoShip cs)
	{
		this.cargoShip=cs;
		// An empty or null ship name falls back to the generic cargo-ship text.
		if (string.IsNullOrEmpty(cs.name))
		{
			this.playerNameLabel.text=StringConstants.CARGO_SHIP;
		}
		else
		{
			this.playerNameLabel.text=cs.name;
		}
		
		this.playerLevelLabel.text=StringConstants.PLAYER_ATTRIBUTE_NAME[0]+cs.level.ToString();
		
		StarWarAction.viewCargoShip(cs.getStringId(),viewOpponInfoCallback);
	 
	}
	
	/// <summary>
	/// The Result is not read; the mechs come from the army of the ship stored by init.
	/// </summary>
	public void viewOpponInfoCallback(Result re)
	{
		//添加机甲队列
		foreach(Mech mech in this.cargoShip.army.mechList)
		{
			ArmorIcon ai=ArmorIcon.CreateArmorIcon(mech, mechListGrid.gameObject, true, true, false);
			ai.transform.localScale=Vector3.one*0.8f;
		}
		mechListGrid.repositionNow=true;
	}
	
	public void onClickBackBtn()
	{
		this.removeUIWithTween();
	}
	public void onClickStartBattleBtn()
	{
		ArmyChoiceUI auc=UIUtil.createComponentUI("ArmyChoiceUI",null,true,false) as ArmyChoiceUI;
		auc.init(ArmyChoiceUI.SelectType.CARGO_SHIP_MECH, deleSelectArmyComplete,null,null);
		
	}
	
	void deleSelectArmyComplete(string mechListStr,string soldierConfigListStr,string commandShipListStr,string superMechListStr)
	{
		// The chosen soldier config string is not passed on to the battle.
		GameManager.getInstance().startCargoShipBattle(this.cargoShip.getStringId(),mechListStr,commandShipListStr,superMechListStr);
		GameManager.getInstance().manorChangeFunc=ManorManager.deleMCFOpenUniverse;
	}
}
