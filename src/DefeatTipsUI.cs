/*
 * Pop-up shown after a defeat in battle, offering shortcuts to ways of getting stronger. Each
 * button stores a static window-opening function in GameManager.manorChangeFunc and then asks the
 * owning DropListPane to leave the battle. The stored function is left for whoever later reads
 * manorChangeFunc.
 */
using UnityEngine;	

public class DefeatTipsUI : PopFVUI {

	[HideInInspector]
    public DropListPane parent;
	public DefeatTipsUI ()
	{	
	}
	
	
	/// <summary>
	/// Only the parent is kept. The campaign type is accepted but not stored.
	/// </summary>
	private void init(DropListPane parent, CampaignType type)
	{
		this.parent =parent;
	}
	
	public static DefeatTipsUI createDefeatTipUI(DropListPane parent, CampaignType type)
	{
		DefeatTipsUI ui = UIUtil.createComponentUI ("DefeatTipsUI") as DefeatTipsUI;
		// Adds the background layer with no callback, so closing goes through onClickClose.
		UIUtil.addBGCB(ui.gameObject, null);
		ui.init(parent, type);
		return ui;
		
	}
	
	private void onClickUpgradeMech()
	{
		// The function is stored before exitBattle is called, so it is already in place while the
		// exit runs.
		GameManager.getInstance().manorChangeFunc = deleMCFOpenMechWindow;
		parent.exitBattle();
	}
	
	private void onClickAddNewBuilding()
	{
		GameManager.getInstance().manorChangeFunc = deleMCFOpenCreateBuildingWindow;
		parent.exitBattle();
	}
	
	private void onClickUpgradeTech()
	{
		GameManager.getInstance().manorChangeFunc = deleMCFOpenTechWindow;
		parent.exitBattle();
	}
	
	private void onClickUpgradeHero()
	{
		GameManager.getInstance().manorChangeFunc = deleMCFOpenHeroWIndow;
		parent.exitBattle();
	}
	
	private void onClickUpgradeTurret()
	{
        // Stores null, which clears any window left by an earlier choice, so none opens after
        // leaving.
        GameManager.getInstance().manorChangeFunc = null;
		parent.exitBattle();
	}
	
	
    private void onClickClose()
    {
        UIUtil.removeUI(gameObject, null);
    }
	
	
	private static void deleMCFOpenCreateBuildingWindow()
	{
		BuildingConfigPanel window = UIUtil.createComponentUI("BuildingConfigPanel") as BuildingConfigPanel;
        // The background callback is the panel's onRemove, so closing through the background runs
        // the panel's own cleanup.
        UIUtil.addBGCB(window.gameObject, window.onRemove);
	}
	
	private static void deleMCFOpenTechWindow()
	{
		ScienceTechPanel window = UIUtil.createComponentUI("ScienceTechPanel", null, true) as ScienceTechPanel;
        window.showDefaultBuildingTech = true;
	}
	private static void deleMCFOpenMechWindow()
	{
        ManorManager.getInstance().openMechDepot(null, false);
	}
	
	private static void deleMCFOpenHeroWIndow()
	{
		HeroInfoUI window = UIUtil.createComponentUI("HeroInfoUI", null, true) as HeroInfoUI;
        UIUtil.addBGCB(window.gameObject, window.goBack);
	}
}
