/// <summary>
/// Holds the player's alliance-side values: default research tech id, contribution, goods gotten
/// and two remaining-times counters.
/// </summary>
public class AllianceData : DataObject
{
	public double defaultResearchTechId {get;set;}
	public int contribution {get;set;}
	public string allianceGoodsGotten {get;set;}
	public int restZergAtkCampaignTimes {get;set;}
	public int restTakeBssRewardTimes {get;set;}
}
