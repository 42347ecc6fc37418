/*
 * Shows one alliance technology and lets the player set it as the default research or donate
 * crystal and gas to it. Two sliders pick amounts as a fraction of the player's capacity. Their
 * change handlers write the amounts into labels and turn them red when an amount is above what the
 * player holds. donate reads those label texts and colours: within holdings it donates directly,
 * otherwise it works out the gem cost, stores it in needToken and asks for confirmation through
 * researchByToken. Each server reply calls refresh, which resets both sliders to zero.
 */
using UnityEngine;

public class ShipTechPanel : PopFVUI
{
	public UILabel techName;
	public UILabel techLevel;
	public UISlider process;
	public UILabel processLabel;
	public UILabel techInfo;
	public UIButton setDefaultButton;
	public UILabel setDefaultButtonLabel;
	public UIButton donateButton;
	public UISlider crystalSlider;
	public UISlider gasSlider;
	public UILabel donateCrystal;
	public UILabel donateGas;
	public UILabel capCrystal;
	public UILabel capGas;	
	private Tech tech;
	
	/// <summary>
	/// The gem cost worked out by donate and read by researchByToken, so it holds the value from
	/// the last shortfall.
	/// </summary>
	private int needToken;
	
	private void Start () 
	{
	}
	
	private void Update () {	
	}
	
	private void refresh()
	{
		techName.text = tech.config.name;
		techLevel.text = tech.level + StringConstants.LEVEL;
		// Fraction of the way from the current level's exp to the next level's.
		process.value = (float)((tech.exp-tech.expToCurLevel)/(tech.expNextLevel-tech.expToCurLevel));
		if(tech.expNextLevel > 0){
			processLabel.text = (tech.exp-tech.expToCurLevel)+"/"+(tech.expNextLevel-tech.expToCurLevel);
		}
		else {
			processLabel.text = StringConstants.REACHED_TOP_LEVEL;
		}
		techInfo.text = tech.config.info;
		if(DataStore.currentPlayer.allianceData!=null && DataStore.currentPlayer.allianceData.defaultResearchTechId == tech.getId()){
			setDefaultButtonLabel.text = StringConstants.BEEN_SET;
			techName.color = Color.green;
		}
		else {
			setDefaultButtonLabel.text = StringConstants.SET_DEFAULT;
			techName.color = Color.white;
		}
		// Both handlers are called after the reset so the amount labels show 0 in their normal
		// colours.
		crystalSlider.value=0;
		gasSlider.value=0;
		crystalValueChanged();
		gasValueChanged();
		capCrystal.text = DataStore.currentPlayer.crystal+"";
		capGas.text = DataStore.currentPlayer.gas+"";
	}
	
	public void crystalValueChanged()
	{
		// The amount is capacity times the slider fraction: capacity 10000 at 0.3 gives 3000, and
		// if the player holds 2000 crystal the slider and label turn red.
		int value = (int)(DataStore.currentPlayer.crystalCapacity * crystalSlider.value);
		if(value>DataStore.currentPlayer.crystal){
			crystalSlider.foregroundWidget.color = Color.red;
			donateCrystal.color = Color.red;
		}else {
			crystalSlider.foregroundWidget.color = Color.white;
			donateCrystal.color = Color.yellow;
		}
		donateCrystal.text = value+"";
	}
	
	public void gasValueChanged()
	{
		int value = (int)(DataStore.currentPlayer.gasCapacity*gasSlider.value);
		if(value>DataStore.currentPlayer.gas){
			gasSlider.foregroundWidget.color = Color.red;
			donateGas.color = Color.red;
		}else {
			gasSlider.foregroundWidget.color = Color.white;
			donateGas.color = Color.yellow;
		}
		donateGas.text = value+"";
	}
	
	public void init(Tech tech)
	{
		this.tech = tech;
		refresh();
	}
	
	private void onCallback(Result r)
	{
		refresh();
	}
	
	public void setDefault()
	{
		AllianceAction.appointDefaultResearchTech(tech.getStringId(),onCallback);
	}		
	
	public void donate()
	{
		// A red colour on either label means that amount is above what the player holds, and it
		// sends the donation to the gem path.
		if(donateGas.color != Color.red && donateCrystal.color != Color.red)
		{
			AllianceAction.researchAllianceTech(tech.getStringId(),donateGas.text,donateCrystal.text,"false",onCallback);
		}else
		{
			int gasShortage = 0;
			int crystalShortage = 0;
			string info = string.Empty;
			// A shortage is a negative difference: 100 gas held and 150 chosen gives -50, while a
			// resource held in full stays at 0.
			if(DataStore.currentPlayer.gas - int.Parse(donateGas.text) < 0)
			{
				gasShortage = DataStore.currentPlayer.gas - int.Parse(donateGas.text);	
			}
			if(DataStore.currentPlayer.crystal - int.Parse(donateCrystal.text) < 0)
			{
				crystalShortage = DataStore.currentPlayer.crystal - int.Parse(donateCrystal.text);	
			}
			if(gasShortage < 0 && crystalShortage >= 0)
			{
				needToken = Util.calcResourceToGems(-gasShortage);
				info = string.Format(StringConstants.RESOURCE_SHORTAGE_NEED_SPEND,needToken) + string.Format(StringConstants.NEED_GAS,-gasShortage);
				TipUtil.createCommonTip(info,researchByToken);
			}
			else if(gasShortage >= 0 && crystalShortage < 0)
			{
				needToken = Util.calcResourceToGems(-crystalShortage);
				info = string.Format(StringConstants.RESOURCE_SHORTAGE_NEED_SPEND,needToken) + string.Format(StringConstants.NEED_CRYSTAL,-crystalShortage);
				TipUtil.createCommonTip(info,researchByToken);
			}
			else {
				// This branch is reached when both resources are short, and the gem cost covers
				// their summed shortage.
				needToken = Util.calcResourceToGems(-(crystalShortage + gasShortage));
				info = string.Format(StringConstants.RESOURCE_SHORTAGE_NEED_SPEND,needToken) + string.Format(StringConstants.NEED_CRYSTAL,-crystalShortage) + StringConstants.AND_ + string.Format(StringConstants.NEED_GAS,-gasShortage);
				TipUtil.createCommonTip(info,researchByToken);
			}
		}
	}
	
	public void researchByToken()
	{
		if(needToken <= DataStore.currentPlayer.token)
		{
			// After needToken is checked against the player's gems, the same amounts are sent with
			// the last flag "true", which selects the gem path.
			AllianceAction.researchAllianceTech(tech.getStringId(),donateGas.text,donateCrystal.text,"true",onCallback);	
		}
		else
		{
			TipUtil.createInfoTip(StringConstants.DIAMOND_NOT_ENOUGH);	
		}
	}
	
}
