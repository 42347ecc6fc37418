/*
 * Lists the duel-tower mails from the result's first Player in reverse array order, stamps each
 * row with the server time and, on click, requests that campaign record for GameManager's
 * callback.
 */
using UnityEngine;

public class BattleLogUI : PopFVUI {
	
	public Result result;
	public UIGrid battleLogList;
	
	public void Awake () {
		base.Awake ();
	}

	public void Start () {
        UIUtil.extendBg("ArenaBG", false, true);
		base.Start ();
		showBattleLog();
	}
	
	public void showBattleLog () {
		Player player = result.objects[0] as Player;
		Mail[] mailList = player.mailList;
		if(mailList != null && mailList.Length > 0) {
			for(int i = mailList.Length - 1 ; i >= 0; i--) {
				BattleLogItem battleLogItem = BattleLogItem.createBattleLogItem(battleLogList.gameObject, mailList[i]);
				battleLogItem.onClick += battelLogItemOnClick;
				// Set right after creation, before the row's Start formats its date.
				battleLogItem.systemTime = result.getSystemTime();
			}
			battleLogList.Reposition();
		}
	}
	
	public void battelLogItemOnClick (string campaignRecordID) {
		CampaignRecordAction.viewCampaignRecord(campaignRecordID, new HttpCommand.success(GameManager.getInstance().repCampaignCallback));
	}
}
