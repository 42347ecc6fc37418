using UnityEngine;

/// <summary>
/// Entrance to the timed defence campaigns on the manor screen. A click opens the defence list once
/// the player reaches the configured level, and otherwise tells the level needed.
/// </summary>
public class DefendCpgEntrance : MonoBehaviour
{
	public void OnClick()
	{
		int levelLimit = DataStore.gameConfiguration.timingCampaignLevelLimit;
		if (DataStore.currentPlayer.level >= levelLimit)
		{
			DefendCpgUI.deleMCFgotoDefendCpgUI();
		}
		else
		{
			TipUtil.createInfoTip(StringConstants.replace(StringConstants.CHALLENGE_LEVEL_LIMIT, levelLimit + string.Empty));
		}
	}
}
