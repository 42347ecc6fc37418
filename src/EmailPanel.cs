/*
 * Popup holding the mail list and the attack and defence battle logs, for plunder when mailType is
 * 1 and for star war when it is 2. Each tab sends a MailAction request, and its callback clears
 * the grid, resets the layout and scroll bar, and builds one row per mail from the Player in the
 * response. Rows report clicks back through delegates, which open a mail, replay a record or start
 * a revenge lookup. Update polls the current player's hints each frame to switch the red dots.
 */
using UnityEngine;
using System.Collections.Generic;

public class EmailPanel : PopFVUI {	
	
	public UIGrid mailItemList;
	public UIScrollView uiScrollView;
	public UIToggle mailButton;
	
	public UISprite defenseRedPoint;
	public UISprite emailRedPoint;
	public UIScrollBar scrollBar;
	
	/// <summary>
	/// Cached hint values, so the red-dot sprites are toggled only when a hint changes, not every
	/// frame.
	/// </summary>
	bool showDefenseRedPoint;
	bool showEmailRedPoint;
	
	Player player;
	
	UIButton mailBtn;
	UIToggle attackToggle;
	UIToggle defenseToggle;
	
	Mail[] localMails;
	Mail[] localPlunderMails;
	
	List<Mail> mailList = new List<Mail>();
	
	public int mailType = 1;  //1 邮件和掠夺 2 星战
	public override void onReview(){
		UIUtil.extendBg("ArenaBG", true, true);
	}
	// Use this for initialization
	void Start () {
		
		// The panel is scaled down by uiScaleWithDesign and the grid back up by the same factor,
		// which leaves the grid's overall scale unchanged.
		transform.localScale = Vector3.one /GameRoot.uiScaleWithDesign;
		mailItemList.transform.localScale = Vector3.one * GameRoot.uiScaleWithDesign;
		player = DataStore.currentPlayer;
		
		if(mailType==1)  //邮件和掠夺
		{
			mailBtn.gameObject.SetActive(true);
			// Opens the mail tab when there is unread mail, the defence log when only the plunder
			// hint is set, and the mail tab otherwise.
			if(player.getMailHint()){
				viewMailListButtonOnClick();
			}
			else if(player.getPlunderHint()){
				mailButton.value = false;
				// The toggles are set by hand so the highlighted tab matches the list being
				// requested.
				defenseToggle.value = true;
				DefenseBattleLogButtonOnClick();
			}
			else{
				viewMailListButtonOnClick();
			}
		}
		else  //星战
		{
			defenseToggle.value = true;
			DefenseBattleLogButtonOnClick();
		}
		UIUtil.extendBg("ArenaBG", true, true);
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		mailBtn = transform.FindChild("ScienceTechFR").FindChild("EmailButton").GetComponent<UIButton>();
		attackToggle = transform.FindChild("ScienceTechFR").FindChild("AttackBattleLogButton").GetComponent<UIToggle>();
		defenseToggle = transform.FindChild("ScienceTechFR").FindChild("DefenseBattleLogButton").GetComponent<UIToggle>();
	}
	
	// Update is called once per frame
	void Update () {
		player = DataStore.currentPlayer;
		showRedPoint();
	}
	
	public void showRedPoint(){
		if(mailType == 1)
		{
			if(player.getPlunderHint() != showDefenseRedPoint){
				showDefenseRedPoint = player.getPlunderHint();
				defenseRedPoint.gameObject.SetActive(showDefenseRedPoint);
			}
			if(player.getMailHint() != showEmailRedPoint){
				showEmailRedPoint = player.getMailHint();
				emailRedPoint.gameObject.SetActive(showEmailRedPoint);
			}
		}
	}	
	
	public void DefenseBattleLogButtonOnClick(){	
		if(mailType==1)
		{
			MailAction.viewDefencePlunderMailList(new HttpCommand.success(viewPlunderMailListCallBack));
		}
		else
		{
			MailAction.viewDefenceSolarWarMailList(new HttpCommand.success(viewPlunderMailListCallBack));
		}
	}
	public void AttackBattleLogButtonOnClick(){
		if(mailType==1)
		{
			MailAction.viewAttackPlunderMailList(new HttpCommand.success(viewPlunderMailListCallBack));
		}
		else
		{
			MailAction.viewAttackSolarWarMailList(new HttpCommand.success(viewPlunderMailListCallBack));
		}
	}
	public void viewPlunderMailListCallBack(Result res){
		Player player = res.objects[0] as Player;
		localPlunderMails = player.mailList;
		
		destoryMailItemList();
		
		
		// Battle-log layout: taller 105-unit cells and a different offset from the mail tab, with
		// the scroll bar reset to the top.
		mailItemList.transform.localPosition = new Vector3(0,100,0);
		uiScrollView.transform.localPosition = new  Vector3(0,70,0);
		mailItemList.cellHeight = 105;
		scrollBar.value = 0;
		if(localPlunderMails != null && localPlunderMails.Length > 0){
			// Rows are created from the last mail in the array back to the first. Each gets both
			// click delegates and the server time from this response, ahead of its Start.
			for(int i=localPlunderMails.Length-1;i>=0;i--){				
		
				
				CampaignRecordItem  cpi = CampaignRecordItem.createCampaignRecordItem(mailItemList.gameObject,localPlunderMails[i],mailType);
				
				cpi.onClick =  new GameRoot.VSF(campaignRecordButtonOnClick);
				cpi.revengeOnClick =  new GameRoot.VSF(revengeButtonOnClick);
				
				cpi.systemTime = res.getSystemTime();
				
				
			}	
			// repositionNow asks the grid to lay out again later, not immediately.
			mailItemList.repositionNow = true;
		}
	}
	
	public void viewMailListButtonOnClick(){
		MailAction.viewSystemMailList(new HttpCommand.success(viewMailListCallBack));
	}
	
	/// <summary>
	/// Sorts a copy of mList from oldest to newest and writes it back over localMails (type 1) or
	/// localPlunderMails. mList must hold at least as many mails as the target array.
	/// </summary>
	public void sequenceMailList(Mail[] mList,int type=1){		
		List<Mail>  mlist = new List<Mail>();
		mlist.AddRange(mList);
		mlist.Sort(compareByTime);
		if(type==1){
			for(int i=0; i<localMails.Length; i++){
				localMails[i] = mlist[i];
			}
		} else{
			for(int i=0; i<localPlunderMails.Length; i++){
				localPlunderMails[i] = mlist[i];
			}
		}
	}
	
	/// <summary>
	/// Ascending by createDate, so an earlier mail compares lower.
	/// </summary>
	public int compareByTime(Mail mail1,Mail mail2){
		int ret =  mail1.createDate.CompareTo(mail2.createDate);  
		return ret;
	}
	
	public void viewMailListCallBack(Result res){
		
		Player player = res.objects[0] as Player;
		localMails = player.mailList;
		
		destoryMailItemList();
		
		mailItemList.transform.localPosition = new Vector3(0,110,0);
		mailItemList.cellHeight = 60;
		uiScrollView.transform.localPosition = new  Vector3(0,100,0);
		scrollBar.value = 0;
		// Orders unread mails first, then read ones, and drops every other status. For statuses [A
		// 0, B 1, C 0, D 1], A goes to 0, B to 1, C to 0 and D to 2, giving C, A, D, B, so each
		// block is in reverse array order.
		mailList.Clear();
		
		if(localMails != null && localMails.Length > 0){
			int index= 0;
			for(int i=0; i<localMails.Length; i++){
				if(localMails[i].status == 0){
					mailList.Insert(0, localMails[i]);
					index++;
				}else if(localMails[i].status == 1){
					mailList.Insert(index, localMails[i]);
				}
			}
			
			for(int i=0;i<mailList.Count;i++){				
				EmailItem emailItem = EmailItem.createEmailItem(mailItemList.gameObject,mailList[i]);
				
				emailItem.onClick =  new GameRoot.VSF(viewEmailContent);
				emailItem.systemTime = res.getSystemTime();
			}
			mailItemList.Reposition();
		}
	}
	public void destoryMailItemList(){
		
		if(mailItemList.transform.childCount > 0){
			// Destroy is deferred to the end of the frame, so childCount does not shrink during
			// the loop and every child is reached.
			for(int i = 0; i < mailItemList.transform.childCount ;i++)
			{
				Destroy(mailItemList.GetChild(i).gameObject);
			}
			mailItemList.repositionNow = true;
		}
	}
	public void viewEmailContent(string emailId){
		EmailRewardPanel emailPanel = UIUtil.createComponentUI("EmailRewardPanel", null) as EmailRewardPanel;
		// The reward panel calls this back to reload the mail list. emailId is set in the same
		// call, before the panel's Start requests the mail.
		emailPanel.updateMailItemList = new EmailRewardPanel.VVF(viewMailListButtonOnClick);
		emailPanel.emailId = emailId;
	}
	
	public void deleteMailListItem(){
	}
	
	public void campaignRecordButtonOnClick(string campaignRecordID){
		Debug.Log(campaignRecordID);
		CampaignRecordAction.viewCampaignRecord(campaignRecordID, new HttpCommand.success(GameManager.getInstance().repCampaignCallback));
	}
	
	public void revengeButtonOnClick(string campaignRecordID){
		Debug.Log(campaignRecordID);
		
		// The record id is stored on the GameManager instance before the revenge-target request is
		// sent.
		GameManager.getInstance().revengeCpgRecordID = campaignRecordID;
		PlayerAction.viewRevengeTarget(campaignRecordID, new HttpCommand.success(GameManager.getInstance().viewRevengeTargetCallBack));
	}
	
}
