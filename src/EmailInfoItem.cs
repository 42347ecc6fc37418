/*
 * Shows one request mail, with its sender, level and date, plus agree and refuse buttons. Pressing
 * either button hands the mail id to an optional delegate, then locks the row into its answered
 * state. setMailInteractingStatus restores the same locked states from the mail's interStatus when
 * the row is built.
 */
using UnityEngine;

public class EmailInfoItem : MonoBehaviour {
	
	public UILabel playerName;
	public UILabel playerLevel;
	public UILabel createDate;
	
	public UIButton agreeButton;
	public UILabel agreeButtonLabel;
	public UIButton refuseButton;
	public UILabel refuseButtonLabel;
	
	public GameRoot.VSF agreeOnClick;
	public GameRoot.VSF refuseOnClick;
	
	string emailId;
	// Use this for initialization
	void Start () {
	}
	
	public void agreeButtonOnClick(){
		if(agreeOnClick != null){
			agreeOnClick(emailId);
		}
		// Once the callback has run, the row locks: agree becomes disabled with the AGREED text,
		// and refuse is hidden.
		agreeButton.isEnabled = false;
		agreeButtonLabel.text = StringConstants.AGREED;
		refuseButton.gameObject.SetActive(false);
	}
	public void refuseButtonOnClick(){
		if(refuseOnClick != null){
			refuseOnClick(emailId);
		}
		refuseButton.isEnabled = false;
		refuseButtonLabel.text = StringConstants.REFUSED;
		agreeButton.gameObject.SetActive(false);
	}
	
	public static EmailInfoItem createEmailInfoItem(Mail mail ,GameObject father){
		EmailInfoItem component =
			UIUtil.createComponentUI("EmailInfoItem",father) as EmailInfoItem;
		component.init(mail);
		
		return component;
	}
	
	public void init(Mail mail){
		emailId = mail.getStringId();
		playerName.text = mail.senderName;
		playerLevel.text = mail.senderLevel+"";
		
		setMailInteractingStatus(mail.interStatus);
		
		createDate.text = setDate(mail.createDate);
	}
	
	/// <summary>
	/// Adds a fixed eight-hour offset to the millisecond timestamp, then converts it in days from
	/// 1970-01-01. For example, 0 becomes 1970-01-01 08:00:00.
	/// </summary>
	public string setDate(double crateDate){
		
		
		double time = 1000 * 60 * 60*8; //八小时的毫秒数
		double daymm = 1000 * 60 * 60* 24; //一天的毫秒数
		
		double dayNum = (crateDate + time)/daymm;
		
        System.DateTime date = new System.DateTime(1970,1,1); 
		
        date = date.AddDays(dayNum);
		
        return date.ToString("yyyy-MM-dd HH:mm:ss");
		
	}
	
	public void setMailInteractingStatus(int index){
		switch(index){
		// 0 and 1 show an already-answered request. 2, 3 and any other value leave both buttons
		// usable.
		case 0:
			agreeButtonLabel.text = StringConstants.AGREED;
			agreeButton.isEnabled = false;
			refuseButton.gameObject.SetActive(false);
			break;
		case 1:
			refuseButtonLabel.text = StringConstants.REFUSED;
			refuseButton.isEnabled = false;
			agreeButton.gameObject.SetActive(false);
			break;
		case 2:
			break;
		case 3:
			break;
		}
	}
}
