/*
 * Shows one alliance member's job, name, level, cup count and contribution, with buttons to change
 * that member's job or expel them. Each action first checks the current player's allianceJob and
 * either shows an info tip or calls AllianceAction. A job change redraws the panel through
 * callBack and refresh; expelling closes the panel and re-inits allianceinfo from its callback.
 * init must run before any button is used, because every action reads player.
 */
using UnityEngine;

public class AllianceMemberPanel : PopFVUI {
	public UILabel job;
	public UILabel level;
	public UILabel contribute;
	public UILabel cup;
	public UILabel name;
	public UIButton setLeaderBtn;
	public UIButton setViceLeaderBtn;
	public UIButton setMemberBtn;
	public AllianceInfoUI allianceinfo;

	Player player;
	private void callBack(Result result){
		refresh();
	}

	private void sureSetLeader()
	{
		AllianceAction.changeMemberAllianceJob(player.getStringId(), ((int)AllianceJob.ALLIANCE_LEADER).ToString(), callBack);
	}
	public void setLeader()
	{
		// Handing over leadership goes through a confirmation tip; the request is sent only from
		// sureSetLeader.
		if(DataStore.currentPlayer.allianceJob==(int)AllianceJob.ALLIANCE_LEADER){
			if(player.allianceJob!=(int)AllianceJob.ALLIANCE_LEADER){
				TipUtil.createCommonTip(StringConstants.SURE_LEADER_GET_TO_MEMBER,sureSetLeader);
			}
		}else{
			TipUtil.createInfoTip(StringConstants.ONLY_LEADER_CAN_GET_TO_MEMBER);
		}
	}
	public void setViceLeader()
	{
		if(DataStore.currentPlayer.allianceJob==(int)AllianceJob.ALLIANCE_LEADER){
			// If the target is already deputy or leader, nothing is sent and no tip is shown.
			if(player.allianceJob!=(int)AllianceJob.ALLIANCE_DEPUTY_LEADER){
				if(player.allianceJob!=(int)AllianceJob.ALLIANCE_LEADER){
				AllianceAction.changeMemberAllianceJob(player.getStringId(), ((int)AllianceJob.ALLIANCE_DEPUTY_LEADER).ToString(), callBack);
				}
			}
		}else{
			TipUtil.createInfoTip(StringConstants.ONLY_LEADER_CAN_ORDER_MEMBER_AS_DEPUTY);
		}
	}
	public void setMember()
	{
		if(DataStore.currentPlayer.allianceJob==(int)AllianceJob.ALLIANCE_LEADER){
			if(player.allianceJob!=(int)AllianceJob.ALLIANCE_LEADER){
				AllianceAction.changeMemberAllianceJob(player.getStringId(), ((int)AllianceJob.ALLIANCE_NORMAL).ToString(), callBack);
			}else {
				TipUtil.createInfoTip(StringConstants.NO_DISQUALIFICATION_SELF);
			}
		}else{
			TipUtil.createInfoTip(StringConstants.ONLY_LEADER_DISQUALIFICATION);
		}
	}
	public void kickout(){//踢出
		if(DataStore.currentPlayer.allianceJob==(int)AllianceJob.ALLIANCE_LEADER ||
		    DataStore.currentPlayer.allianceJob==(int)AllianceJob.ALLIANCE_DEPUTY_LEADER){
			// This is a reference comparison with the current player object.
			if(DataStore.currentPlayer == player){
				TipUtil.createInfoTip(StringConstants.NO_FIRE_SELF_QUIT);
			}else if(player.allianceJob==(int)AllianceJob.ALLIANCE_NORMAL){
				TipUtil.createCommonTip(StringConstants.SURE_FIRE_MEMBER,sureQuitAlliance);
			}else{
				TipUtil.createInfoTip(StringConstants.NO_FIRE_JOB_MEMBER_QUIT);
			}
		}else {
			TipUtil.createInfoTip(StringConstants.ONLY_LEADER_DEPUTY_FIRE_MEMBER);
		}
	}
	void sureQuitAlliance()
	{
		AllianceAction.expelMember(player.getStringId(), sureQuitAllianceCallback);
		// The panel closes at once, without waiting for the server reply.
		removeUIWithoutTween();
	}
	void sureQuitAllianceCallback(Result r)
	{
		allianceinfo.init();;
	}

	
	// Use this for initialization
	public void init(Player player){
		this.player = player;
		refresh();
	}

	private void refresh()
	{
		// Cases use raw numbers: 0 shows leader text, 1 deputy, 2 member. Buttons appear only when
		// the current player is leader. Other values leave the job text and buttons unchanged.
		switch (player.allianceJob) {
		case 0:{
			job.text = StringConstants.ALLIANCE_LEADER;
				setLeaderBtn.gameObject.SetActive(false);
				setViceLeaderBtn.gameObject.SetActive( false);
				setMemberBtn.gameObject.SetActive( false);
			break;
		}
		case 2:{
			job.text = StringConstants.ALLIANCE_MEMBER;
				setLeaderBtn.gameObject.SetActive(DataStore.currentPlayer.allianceJob==(int)AllianceJob.ALLIANCE_LEADER);
				setViceLeaderBtn.gameObject.SetActive( DataStore.currentPlayer.allianceJob==(int)AllianceJob.ALLIANCE_LEADER);
				setMemberBtn.gameObject.SetActive( false);
			break;
		}
		case 1:{
			job.text = StringConstants.ALLIANCE_DEPUTY_LEADER;
				setLeaderBtn.gameObject.SetActive(DataStore.currentPlayer.allianceJob==(int)AllianceJob.ALLIANCE_LEADER);
				setViceLeaderBtn.gameObject.SetActive( false);
				setMemberBtn.gameObject.SetActive(DataStore.currentPlayer.allianceJob==(int)AllianceJob.ALLIANCE_LEADER);
			break;
		}
		}
		
		name.text = player.name;
		level.text = player.level + "";
		cup.text = player.plunderCup + "";
		contribute.text = player.allianceData.contribution+"";
	}
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
