/*
 * One row of the arena battle log: Awake finds the name, level and result labels by child name,
 * setItemData fills them from a mail's campaign record as seen from the current player's side, and
 * Start writes the elapsed time. A click passes the record ID to onClick.
 */
using UnityEngine;

public class BattleLogItem : MonoBehaviour {
	
	UILabel name;
	UILabel level;
	UILabel result;
	long attackerID;
	string playerID;
	string campaignRecordID;
	public double systemTime;
	private double time;
	public UILabel rankLable;
	public UILabel date;
	
	public GameRoot.VSF onClick;
	

	
	public void Awake () {
		name = transform.Find("PlayerName").GetComponent<UILabel>();
		level = transform.Find("Level").GetComponent<UILabel>();
		result = transform.Find("Result").GetComponent<UILabel>();
	}
	
	/// <summary>
	/// systemTime is assigned right after creation, before Start runs, so the date uses it.
	/// </summary>
	public void Start () {
		date.text = setDate(time);
	}
	
	
	public void buttonOnClick () {
		onClick(campaignRecordID);
	}
	
	public static BattleLogItem createBattleLogItem (GameObject parent, Mail mail) {
		BattleLogItem battleLogItem = UIUtil.createComponentUI("BattleLogItem", parent) as BattleLogItem;
		battleLogItem.setItemData(mail);
		return battleLogItem;
	}
	
	public void setItemData (Mail mail) {
		string receivePlayerName = DataStore.currentPlayer.name;
		CampaignRecord campaignRecord = mail.campaignRecord;
		// Without a record the labels keep their prefab text and campaignRecordID stays null.
		if(campaignRecord == null) {
			return;
		}
		campaignRecordID = campaignRecord.getStringId();
        time = campaignRecord.createDate;
		// result 1 is an attacker win; the rank change is attackerSeat minus defencerSeat, so
		// seats 50 and 30 give 20.
		if(receivePlayerName.Equals(campaignRecord.attackerName)) {
			name.text = campaignRecord.defencerName;
			level.text = campaignRecord.defencerLevel + StringConstants.LEVEL;
			if(campaignRecord.result == 1) {
				result.text = StringConstants.WIN;
				rankLable.text = string.Format(StringConstants.RANKING_UP_TO, (campaignRecord.attackerSeat - campaignRecord.defencerSeat).ToString());
			} else {
				result.text = StringConstants.FAILURE;
			}
			
		} else {
			name.text = campaignRecord.attackerName;
			level.text = campaignRecord.attackerLevel + string.Empty;
			if(campaignRecord.result == 1) {
				result.text = StringConstants.FAILURE;
				rankLable.text = string.Format(StringConstants.RANKING_DOWN_TO, (campaignRecord.attackerSeat - campaignRecord.defencerSeat).ToString());
			} else {
				result.text = StringConstants.WIN;
			}
		}
	}
	
	public string setDate (double time) {
		// Times are in milliseconds, so the gap is divided by 1000; the text is then cut two
		// characters past the start of the minute marker.
		double deltTime = systemTime - time;
		
		string s = StringConstants.getTime(deltTime / 1000.0, 2, true);
		if (s.IndexOf (StringConstants.TIME_MINUTE) > 0) {
			s = s.Substring (0, s.IndexOf (StringConstants.TIME_MINUTE) + 2);
		}
		return s + StringConstants.TIME_BEFORE;
	}
}
