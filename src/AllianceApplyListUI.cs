/*
 * Shows the alliance management screen. On start it requests the pending join applications and
 * fills the editable alliance settings from the current player's alliance. Each returned
 * application mail becomes a row whose agree and refuse events send a reply. onModify sends the
 * settings fields back to the server and reloads them from DataStore after success. onDismiss
 * allows dissolution only for the leader of a one-member alliance and then asks for confirmation;
 * it relies on the alliance field, which only refresh sets when init runs.
 */
using UnityEngine;

public class AllianceApplyListUI : PopFVUI
{
	/// <summary>
	/// Display strings indexed by the alliance admittance type; their order must match the numbers
	/// 0, 1, 2 that onModify sends back.
	/// </summary>
	public readonly static string[] ALLIANCE_TYPE = new string[]{StringConstants.ANYONE, StringConstants.EXAMINE_JOIN, StringConstants.REFUSE_EVERYONE};

	public UILabel inputinfo;
	public UILabel inputQQ;
	public UILabel allianceType;
	public UILabel limitLevel;
	public UIPopupList poplist;
	
	
	public UILabel backLevel;
	public UILabel titleLevel;
	public UILabel nameLabel;//名称
	public UILabel levelLabel;//盟主等级
	public UILabel dateLabel;//时间
	
	public UILabel modifyLabel;//修正资料
	public UILabel dismissLabel;//解散军团
	
	public UILabel limitLabel;
	public UILabel noticeLabel;
	public UILabel groupLabel;
	public UILabel typeLabel;
	
	private Alliance alliance;
	
	public UIGrid mailItemList;
	
	private void refresh()
	{
		alliance = DataStore.currentPlayer.alliance;
		inputinfo.text=alliance.innerPost;
		// On the TXWY platform the QQ field starts blank here, and onModify sends its text as the
		// last argument instead of the first.
		if(PlatformManager.isTXWY()){
			inputQQ.text = string.Empty;
		}
		else {
			inputQQ.text = alliance.allianceQQ+"";
		}
		allianceType.text = ALLIANCE_TYPE[alliance.allianceAdmittanceType];
		limitLevel.text = alliance.admittanceLevel+"";
		poplist.value = ALLIANCE_TYPE[alliance.allianceAdmittanceType];
	}
	
	private void Awake()
	{
		base.Awake();

	}
	
	private void Start()
	{
		base.Start();
		UIUtil.extendBg("ArenaBG", false, true);
		init();
		// On the TXWY platform, input validation is turned off so the QQ field accepts any text.
		if(PlatformManager.isTXWY()){
			UIInput input = inputQQ.transform.parent.GetComponent<UIInput>();
			if(input!=null){
				input.validation = UIInput.Validation.None;
			}
		}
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
		// The request is asynchronous; refresh fills the settings fields at once from DataStore
		// without waiting for the list.
		AllianceAction.viewApplyListForJoin(resultCallBack);
		refresh();
	}
	
	public void resultCallBack(Result r = null)
	{
		// Each result object is cast to Mail and given its own row, which raises agree or refuse
		// with that mail's id.
		if(r!=null && r.objects!=null && r.objects.Length>0)
		{
			for(int i=0; i<r.objects.Length; i++)
			{
				Mail mail = r.objects[i] as Mail;
				EmailInfoItem item = EmailInfoItem.createEmailInfoItem(mail, mailItemList.gameObject);
				item.agreeOnClick += agreeButtonOnClick;
				item.refuseOnClick += refuseButtonOnClick;
			}
			mailItemList.Reposition();

		}
		mailItemList.Reposition();
	}
	
	public void agreeButtonOnClick(string emailId)
	{
		MailAction.replyRequestMail(emailId,"true",replyRequestMailCallBack);	
	}
	
	public void refuseButtonOnClick(string emailId)
	{
		MailAction.replyRequestMail(emailId,"false",replyRequestMailCallBack);	
	}
	
	public void replyRequestMailCallBack(Result res)
	{
	}
	
	public void fanhui()
	{
		removeUIWithoutTween();
	}
	
	public void onModify()//军团修改
	{
		// Turns the shown admittance text back into its ALLIANCE_TYPE index, so EXAMINE_JOIN gives
		// "1"; text that matches none of the three leaves type empty.
		string type = string.Empty;
		if(allianceType.text == StringConstants.ANYONE)
		{
			type = 0.ToString();	
		}
		else if(allianceType.text == StringConstants.EXAMINE_JOIN)
		{
			type = 1.ToString();	
		}
		else if(allianceType.text == StringConstants.REFUSE_EVERYONE)
		{
			type = 2.ToString();	
		}
		
		if(PlatformManager.isTXWY())
		{
			AllianceAction.modifyAllianceInfo(string.Empty, inputinfo.text, type, limitLevel.text, modifyAllianceCallBack,inputQQ.text);			
		}
		else {
			AllianceAction.modifyAllianceInfo(inputQQ.text, inputinfo.text, type, limitLevel.text, modifyAllianceCallBack, string.Empty);
		}
	}
	
	private void modifyAllianceCallBack(Result result)
	{
		refresh();
		TipUtil.createInfoTip(StringConstants.MODIFY_SUCCEED);
	}
	
	public void onDismiss()//军团解散
	{
		// Dissolution needs the leader and exactly one member; only then is the confirmation tip
		// shown, and that tip calls sureQuitAlliance.
		if(DataStore.currentPlayer.allianceJob != AllianceJob.LEADER)
		{
			TipUtil.createInfoTip(StringConstants.ONLY_LEADER_DISSOLVE_ALLIANCE);	
		}
		else if(alliance.memberAmount > 1)
		{
			TipUtil.createInfoTip(StringConstants.ONLY_ONE_DISSOLVE_ALLIANCE);		
		}
		else
		{
			TipUtil.createCommonTip(StringConstants.DATE_CLEAN_SURE_DISSOLVE,sureQuitAlliance);	
		}
		
	}
	
	public void sureQuitAlliance()
	{
		AllianceAction.quitAlliance(quitAllianceCallBack);
	}
	
	public void quitAllianceCallBack(Result r)
	{
		// Leaving the alliance closes every open UI, not only this panel.
		removeAllUI();
	}
}
