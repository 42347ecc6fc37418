/*
 * Displays one mail row in the list, with category, subject, read status and relative age. init
 * copies the values out of the Mail, while the date waits for Start, since the panel sets
 * systemTime only after init returns. Read, replied and draft mails are greyed out, and only
 * unread ones show the highlight. Alliance mails with an empty subject get a default subject
 * picked by mail type.
 */
using UnityEngine;

public class EmailItem : MonoBehaviour {
	public UILabel category;
	public UILabel subject;
	public UILabel statue;
	public UILabel date;
	
	string emailId;
	
	public UIButton itemButton;
	public UISprite highLightSprite;
	public GameRoot.VSF onClick;
	
	public double systemTime;
	double time;
	Mail currentMail;
	// Use this for initialization
	void Start () {
		date.text = setDate(time);
	}
	public void OnClick(){
		// Invoked without a null check, so the panel must assign onClick before the row can be
		// clicked.
		onClick(emailId);
	}
	
	public static EmailItem createEmailItem(GameObject parent, Mail mail){
		EmailItem component =
			UIUtil.createComponentUI("EmailItem", parent) as EmailItem;
		component.init(mail);
		
		return component;
	}
		
	public void init(Mail mail){
		currentMail = mail;
		
		emailId = currentMail.getStringId();
		// The subject is set before setCategory runs, so setType only fills it in when the mail's
		// own subject is empty.
		subject.text = currentMail.subject;
		
		setCategory(currentMail.category);
		
		setStatue(currentMail.status);
		
		time = currentMail.createDate;
	}
	public void setCategory(int index){
		switch(index){
		
		case 0:
			category.text = StringConstants.PERSON_EMAIL;
			break;
		case 1:
			category.text = StringConstants.SYSTEM_EMAIL;
			break;
		case 2:
			category.text = StringConstants.ALLIANCE_EMAIL;
			setType(currentMail.type);
			break;
		}
	}
	public void setStatue(int index){
		// 0.8 grey, used to dim mails that are no longer unread. The date label is dimmed here
		// too, and its colour stays when Start writes its text.
		Color lowC = new Color(0.8f,0.8f,0.8f);
		switch(index){
		case 0:
			statue.text = StringConstants.UNREAD_EMAIL;
			highLightSprite.gameObject.SetActive(true);
			break;
		case 1:
			statue.text = StringConstants.READED_EMAIL;
			
			highLightSprite.gameObject.SetActive(false);
			
			category.color = lowC;
			subject.color = lowC;
			statue.color = lowC;
			date.color = lowC;
			
			break;
		// Replied and draft mails are greyed but leave the highlight sprite as it was.
		case 2:
			statue.text = StringConstants.REPLY_EMAIL;
			category.color = lowC;
			subject.color = lowC;
			statue.color = lowC;
			date.color = lowC;
			break;
		case 3:
			statue.text = StringConstants.DRAFT_EMAIL;
			category.color = lowC;
			subject.color = lowC;
			statue.color = lowC;
			date.color = lowC;
			break;
		}
	}
	
	/// <summary>
	/// Only reached for alliance mails (category 2). A type outside 0 to 8 leaves the subject
	/// unchanged.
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
			break;
		case 3:
			if(subject.text == string.Empty){
			   subject.text = StringConstants.WELCOME_JOIN_ALLIANCE;  
			}
			break;
		case 4:
			if(subject.text == string.Empty){
			   subject.text = StringConstants.QUIT_ALLIANCE; 
			}
			break;
		case 5:
			if(subject.text == string.Empty){
			    subject.text = StringConstants.ALLIANCE_FIRE;  
			}
			break;
		case 6:
			if(subject.text == string.Empty){
			    subject.text = StringConstants.APPLY_JOIN_ALLIANCE;   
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
			break;
		}
	}
  
	/// <summary>
	/// Same formatting as the battle record row: age in seconds, cut just past the minute marker
	/// when it is not the first character, then TIME_BEFORE appended.
	/// </summary>
	public string setDate(double time){
		double dm =systemTime- time;
		string tt = StringConstants.getTime((dm/1000),2,true);
		if( tt.IndexOf(StringConstants.TIME_MINUTE) > 0 )
		{
			tt = tt.Substring(0, tt.IndexOf(StringConstants.TIME_MINUTE)+2);
		}
		return tt+StringConstants.TIME_BEFORE;
	}
}
