/*
 * Detail popup for one mail. Start fetches it by emailId, and the callback shows its subject and
 * content. Reward mails (category 1) get the loot table and a claim button, while alliance mails
 * (category 2) hide both and get default texts from setType. Claiming, agreeing and refusing all
 * share one callback, which closes the panel and calls updateMailItemList so the opening list
 * reloads. That delegate has no null check, so the opener must assign it.
 */
using UnityEngine;

public class EmailRewardPanel : PopFVUI {

	public UILabel subject;
	
	public UILabel content;
	public UIWidget rewardList;

	public string emailId;
	
	public LootTableUI lootTable;
	public UILabel buttonText;
	public UIButton button;	
	public UIWidget buttonList;	
	public UIGrid lootLabelsGrid;
	public UIGrid itemsGrid;
	
	Mail mail;
	
	public delegate void VVF();
    public VVF updateMailItemList;

	// Use this for initialization
	void Start () {
		MailAction.viewMail(emailId,new HttpCommand.success(viewMailCallBack));
	}
	
	/// <summary>
	/// Turns each literal backslash-n pair into a real line break, so "a\nb" as typed text shows on
	/// two lines. null becomes the empty string.
	/// </summary>
	public string replaceSpecialSymbols(string inputStr)
	{
		if(inputStr != null)
			return inputStr.Replace(@"\n","\n");
		
		return string.Empty;
	}
	
	public void viewMailCallBack(Result res){
		mail = res.objects[0] as Mail;
		
		subject.text = mail.subject;
		content.text = replaceSpecialSymbols(mail.content);
		
		if(mail.category == 1){
			lootTable.lootSettings = mail.lootTableSettings;
			lootTable.showLootList(true);
			lootTable.lootLabels.Reposition();
			
			button.gameObject.SetActive(true);
			
			// Status 0 can still be claimed, while 1 is shown as received with the button
			// disabled. Other statuses keep the button's current text.
			if(mail.status == 0){
				buttonText.text = StringConstants.RECEIVE;
			}
			if(mail.status == 1){
				buttonText.text = StringConstants.RECEIVED;
				button.isEnabled = false;
			}
			
			itemsGrid.Reposition ();
			lootLabelsGrid.Reposition ();
		}
		else if(mail.category == 2){
			rewardList.gameObject.SetActive(false);
			button.gameObject.SetActive(false);
			setType(mail.type);
			// Viewing an alliance mail also reloads the list that opened this panel.
			updateMailItemList();
		}
	}
	public void getRewardButtonOnClick(){
		MailAction.takeMailReward(emailId,new HttpCommand.success(takeMailRewardCallBack));
	}
	
	public void takeMailRewardCallBack(Result res){
		UIUtil.removeUI(gameObject);
		updateMailItemList();
	}
	
	public void agreeButtonOnClick(){
		// The answer goes to the server as the text "true" or "false".
		MailAction.replyRequestMail(emailId,"true",new HttpCommand.success(takeMailRewardCallBack));
	}
	public void refuseButtonOnClick(){
		MailAction.replyRequestMail(emailId,"false",new HttpCommand.success(takeMailRewardCallBack));
	}
	/// <summary>
	/// 0 and 1 lock the single button with the answer, 2 swaps it for the agree and refuse pair,
	/// and 3 changes nothing.
	/// </summary>
	public void setMailInteractingStatus(int index){
		switch(index){
		case 0:
			buttonText.text = StringConstants.ACCEPTED;
			button.isEnabled = false;
			break;
		case 1:
			buttonText.text = StringConstants.REFUSED;
			button.isEnabled = false;
			break;
		case 2:
			button.gameObject.SetActive(false);
			buttonList.gameObject.SetActive(true);
			break;
		case 3:
			break;
		}
	}
	/// <summary>
	/// Fills the subject first, then builds the empty content from that subject, so the order
	/// matters. For example, type 2 with both empty gives CONGRATULATIONS_SUCCESS followed by
	/// CREATE_ALLIANCE.
	/// </summary>
	public void setType(int index){
		switch(index){
		case 0:                      
			if(subject.text == string.Empty){
			   subject.text = StringConstants.COMMON_EMAIL;	
			}	
			break;
		case 1:                       
			if(subject.text == string.Empty){ 
			   subject.text = StringConstants.ALLIANCE_NOTICE;  
			}
			break;
		case 2:
			if(subject.text == string.Empty){
			   subject.text = StringConstants.CREATE_ALLIANCE; 
			}
			if(content.text == string.Empty){
			   content.text = StringConstants.CONGRATULATIONS_SUCCESS+subject.text;  
			}
			break;
		case 3:
			if(subject.text == string.Empty){
			   subject.text = StringConstants.WELCOME_JOIN_ALLIANCE;  
			}
			if(content.text == string.Empty){
			   content.text = mail.senderName+StringConstants.AGREE_APPLY_SUCCEED_JOIN;  
			}
			break;
		case 4:
			if(subject.text == string.Empty){
			   subject.text = StringConstants.QUIT_ALLIANCE; 
			}
			if(content.text == string.Empty){
			   content.text = StringConstants.CONGRATULATIONS_SUCCESS+subject.text;  
			}
			break;
		case 5:
			if(subject.text == string.Empty){
			    subject.text = StringConstants.ALLIANCE_FIRE;  
			}
			if(content.text == string.Empty){
			    content.text = StringConstants.SORRY_TELL+subject.text;  
			}
			break;
		case 6:
			if(subject.text == string.Empty){
			    subject.text = StringConstants.APPLY_JOIN_ALLIANCE;   
			}
			if(content.text == string.Empty){
			    // YOU_WERE is used as a format string, with the subject filling its placeholder.
			    content.text = string.Format(StringConstants.YOU_WERE,subject.text);  
			}
			break;
		case 7:
			if(subject.text == string.Empty){
			    subject.text = StringConstants.INVIT_JOIN_ALLIANCE;     
			}
			break;
		case 8 :
			if(subject.text == string.Empty){
			    subject.text = StringConstants.REFUSE_APPLY_JOIN_ALLIANCE;    
			}
			if(content.text == string.Empty){
			    content.text = StringConstants.SORRY_TELL+subject.text;  
			}
			break;
		}
	}
}
