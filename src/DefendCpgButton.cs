using UnityEngine;

/// <summary>
/// One timed defence campaign in the defence list. A click opens its level screen, unless the
/// campaign is not open now or today's defences are used up.
/// </summary>
public class DefendCpgButton : MonoBehaviour
{
	public UILabel nameLabel;
	public UIDragScrollView uidsv;

	private Campaign campaign;

	public static DefendCpgButton createDefendButton(GameObject parent, Campaign campaign)
	{
		DefendCpgButton button = UIUtil.createComponentUI("DefendCpgButton", parent, false) as DefendCpgButton;
		button.campaign = campaign;
		button.nameLabel.text = campaign.templeteName;
		return button;
	}

	public void OnClick()
	{
		if (campaign.campaignStatus == CampaignStatus.DISABLE)
		{
			TipUtil.createInfoTip(StringConstants.BATTLE_NOT_OPEN_WAIT);
		}
		else if (DataStore.currentPlayer.restDefCampaignTimes <= 0)
		{
			TipUtil.createInfoTip(StringConstants.DEFEND_CHALLAGE_TIME_OUT);
		}
		else
		{
			CampaignAction.viewCampaign(campaign.label, viewCampaignCallback);
		}
	}

	/// <summary>
	/// After the battle the manor reopens the defence list through manorChangeFunc.
	/// </summary>
	public void viewCampaignCallback(Result re)
	{
		GameLevelUI gameLevelUI = UIUtil.createComponentUI("GameLevelUI") as GameLevelUI;
		UIUtil.addBGCB(gameLevelUI.gameObject, gameLevelUI.RemoveUI);
		gameLevelUI.campaign = re.objects[0] as Campaign;
		gameLevelUI.init(0);
		GameManager.getInstance().manorChangeFunc = DefendCpgUI.deleMCFgotoDefendCpgUI;
	}
}
