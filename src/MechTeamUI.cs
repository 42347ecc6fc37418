/*
 * Lists the alliance members whose armies are in the star ship. init requests them, the callback
 * replaces playerlist, and refresh rebuilds the grid with one icon per player that has a
 * starShipArmy. Choosing the player's own team through ArmyChoiceUI adjusts army "1" and, when a
 * reply arrives, requests the list again.
 */
using UnityEngine;
using System.Collections.Generic;

public class MechTeamUI : PopFVUI
{
	public UIGrid playerGrid;
	private List<Player> playerlist = new List<Player>();
	
	private void Awake()
	{
		base.Awake();
	}
	
	private void Start()
	{
		base.Start();
		UIUtil.extendBg("ArenaBG", false, true);
		init();
	}
	
	private void Update()
	{
		base.Update();
	}
	
	public override void onClose()
	{
		UIUtil.delExtendBg(false);
	}
		
	public void init()
	{
		AllianceAction.viewMemberArmysInStarShip(resultCallBack);	
	}
	
	public void refresh()
	{
		// Destroy takes effect at the end of the frame, so childCount stays the same during this
		// loop and every old child is reached.
		for(int i=0; i<playerGrid.transform.childCount; i++)
		{
			GameObject go = playerGrid.transform.GetChild(i).gameObject;
			Destroy(go);
			playerGrid.repositionNow = true;
		}
		for(int i=0; i<playerlist.Count; i++)
		{
			if(playerlist[i].starShipArmy != null)
			{
				MechTeamIcon icon = MechTeamIcon.CreateIcon(playerGrid.gameObject);
				icon.SetData(playerlist[i]);
			}	
		}
		playerGrid.Reposition();
	}
	public void resultCallBack(Result r = null)
	{
		// A null result keeps the old list but still rebuilds the grid.
		if(r!=null)
		{
			playerlist.Clear();
			for(int i=0; i<r.objects.Length; i++)
			{
				playerlist.Add(r.objects[i] as Player);
			}
		}
		refresh();	
	}
	
	public void onClickmyTeam()
	{
		ArmyChoiceUI ui = UIUtil.createComponentUI("ArmyChoiceUI", null) as ArmyChoiceUI;
		ui.init(ArmyChoiceUI.SelectType.CARGO_SHIP_MECH,onSelectArmyComplete);
		UIUtil.addBGCB(ui.gameObject ,null);
	}
	
	public void onSelectArmyComplete(string mechListStr, string soldierConfigListStr, string commandShipStr, string superMechStr)
	{
		ArmyAction.adjustArmy("1",mechListStr,commandShipStr,adjustArmyCallback);	
	}
	
	public void adjustArmyCallback(Result r)
	{
		if(r!=null)
		{
			init();
		}	
	}
	
	public void fanhui()
	{
		UIUtil.removeUI(gameObject);
	}
}
