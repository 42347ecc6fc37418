/*
 * Starts an alliance campaign from its icon. init stores the campaign, and a click runs level,
 * status and remaining-attempt checks. Only when all checks pass does it ask the server for the
 * campaign and open a GameLevelUI from the reply.
 */
using UnityEngine;

public class AllianceCampaignIcon : MonoBehaviour 
{
	private Campaign campaign;
	public UILabel nameLabel;
	public UILabel spriteLabel;
	public UIDragScrollView dragSV;

	private void Start () 
	{
	}
	
	public void init(Campaign campaign)
	{
		this.campaign = campaign;
	}
	
	public void onClickStartCampaign()
	{
		// The checks run in this order, so only one tip shows; a campaign above level 70 gets the
		// not-open tip whatever its status.
		if(campaign.levelLowerLimit > 70)
		{
			TipUtil.createInfoTip(StringConstants.BATTLE_NOT_OPEN_WAIT);
		}
		else if(campaign.campaignStatus == CampaignStatus.UNAVAILABLE)
		{
			TipUtil.createInfoTip(StringConstants.BATTLE_NOT_OPEN_NEED_PASS);
		}
		else if(DataStore.currentPlayer.allianceData.restZergAtkCampaignTimes <= 0)
		{
			TipUtil.createInfoTip(StringConstants.NO_CHALLAGE_TIME_RETRY_TOMORROW);
		}
		else if(campaign.campaignStatus != CampaignStatus.UNAVAILABLE)
		{
			CampaignAction.viewCampaign(campaign.label, viewCampaignCallback);
		}
	}
	
	public void viewCampaignCallback(Result re)
	{
		GameLevelUI battle = UIUtil.createComponentUI("GameLevelUI", null) as GameLevelUI;
		UIUtil.addBGCB(battle.gameObject, battle.RemoveUI);			
		// The level screen is created even for an empty reply, and only the first Campaign in the
		// result is used.
		if(re != null && re.objects != null)
		{
			foreach( object obj in re.objects)
			{
				if(obj as Campaign != null)
				{
					battle.campaign = obj as Campaign;
					battle.init(0);
					break;
				}
			}
			GameManager.getInstance().manorChangeFunc = AllianceInfoUI.deleMCFgotoAllienceCpgUI;
		}
	}
}
