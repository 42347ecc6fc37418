/*
 * Fills one battle-record row from a mail's campaign record, using one of two layouts picked by
 * cType: 1 shows the plunder widget (cups, gas, crystal, stars), 2 shows the star-war widget
 * (level, morale, score). createCampaignRecordItem builds the row and calls init, which relies on
 * the children Awake has already found. The player's side is decided by comparing the player's
 * name with the attacker name, and all text is written from that side's view. The date is
 * formatted in Start because the list sets systemTime only after init returns.
 */
using UnityEngine;

public class CampaignRecordItem : MonoBehaviour {
	
	public UILabel	attackerName;
	public UILabel	defenseName;
	public UILabel  starResult;
	
	public UILabel opponentName;
	public UILabel date;
	public UILabel gasNum;
	public UILabel crystalNum;
	public UILabel playerSociety;
	public UILabel playerCupNum;
	public UILabel robbedCupNum;
	public UILabel battleResult;
	
	public int cType = 1; //1 掠夺 2 星战
	
	public GameObject revengeButton;
	public UILabel alliance;
	
	public UISprite[] starList;
	
	private string campaignRecordID;
	/// <summary>
	/// Both delegates are called with campaignRecordID and no null check, so the list must assign
	/// them before either button can be pressed.
	/// </summary>
	public GameRoot.VSF onClick;
	public GameRoot.VSF revengeOnClick;
	
	/// <summary>
	/// Server time in the same millisecond unit as time; setDate subtracts time from it to get the
	/// record's age.
	/// </summary>
	public double systemTime;
	public double time;
	
	UILabel levelLabel;
	UILabel shiqiLabel;
	UILabel jifenLabel;
	
	UIWidget	ptWidget;
	UIWidget	swWidget;
	
	// Use this for initialization
	void Start () {
		// Start runs after the creating code has finished, so systemTime assigned by the list
		// after init is already in place here.
		date.text = setDate(time);
	}
	
	public void viewViedoButtonOnClick(){
		onClick(campaignRecordID);
	}
	
	public void revengeButtonOnclick(){
		revengeOnClick(campaignRecordID);
	}
	
	public static CampaignRecordItem createCampaignRecordItem(GameObject parent, Mail mail,int type = 1){
		CampaignRecordItem component =
			UIUtil.createComponentUI("CampaignRecordItem", parent) as CampaignRecordItem;
		component.init(mail,type);
		
		return component;
	}
	
	void Awake()
	{
		// The lookups are by fixed child paths and run in Awake, ahead of init, which writes to
		// these labels and widgets.
		levelLabel = transform.FindChild("starWarWidget").FindChild("level").GetComponent<UILabel>();
		
		shiqiLabel = transform.FindChild("starWarWidget").FindChild("shiqi").GetComponent<UILabel>();
		
		jifenLabel = transform.FindChild("starWarWidget").FindChild("jifen").GetComponent<UILabel>();
		
		ptWidget = transform.FindChild("ptWidget").GetComponent<UIWidget>();
		
		swWidget = transform.FindChild("starWarWidget").GetComponent<UIWidget>();
	}
	
	public void init(Mail mail,int type = 1){
		
		cType = type;
		CampaignRecord  cpr = mail.campaignRecord;
		// Without a campaign record the row keeps its prefab defaults, and campaignRecordID stays
		// null for the click delegates.
		if(cpr == null)
			return;
		
		campaignRecordID = cpr.getStringId();
		
		Player player = DataStore.currentPlayer;

		if(cpr.revengeAble){
			// Revenge is offered only when the record allows it, and the attacker branches below
			// hide the button again.
			revengeButton.gameObject.SetActive(true);
		}
		
		time = mail.createDate;
		
		if(cType == 1)
		{
			ptWidget.gameObject.SetActive(true);
		
			// Shown from the attacker's side: a gain of 12 reads "+12", a loss of -5 reads "-5",
			// and 0 reads "0".
			robbedCupNum.text = (cpr.robbedCup > 0 ?"+":"")+cpr.robbedCup+"";
			
			if(player.name.Equals(cpr.attackerName ) ){
				opponentName.text =cpr.defencerName;
				playerCupNum.text = ""+cpr.defencerCup+"";
				
				revengeButton.gameObject.SetActive(false);
				if( cpr.defencerAllianceName != null ){
					alliance.text = cpr.defencerAllianceName;
				}
				
				// isWin is judged from the attacker's side, so the defender branch below maps a
				// win to DEFEND_FAILURE.
				if(cpr.isWin){	
					battleResult.text =  StringConstants.ATTACK_VICTOR;
				}else{
					battleResult.text =  StringConstants.ATTACK_FAILURE ;
				}
				
						
			}else{
				opponentName.text = cpr.attackerName;
				playerCupNum.text = ""+cpr.attackerCup+"";
				
				if( cpr.attackerAllianceName != null ){
					alliance.text = cpr.attackerAllianceName;
				}
				
				if(cpr.isWin){
					battleResult.text = StringConstants.DEFEND_FAILURE;
				}else{
					battleResult.text =  StringConstants.DEFEND_SUCCEED;
				}
				
				// The defender sees the negated value: robbedCup 12 reads "-12", and -5 reads
				// "+5".
				robbedCupNum.text = (cpr.robbedCup < 0 ?"+":"")+-cpr.robbedCup;
				
			}
		
			gasNum.text = ""+cpr.robbedGas;
			crystalNum.text= ""+cpr.robbedCrystal;
			starResult.gameObject.SetActive(false);
			
			// Lights the first result stars: result 2 enables indices 0 and 1 and disables 2, and
			// result 0 lights none. starList needs at least three entries.
			for(int i=0; i<3; i++){
				starList[i].enabled = (i<=cpr.result - 1);
			}
		}
		else if(cType == 2)
		{	
			swWidget.gameObject.SetActive(true);
			
			if(player.name.Equals(cpr.attackerName ) ){
				
				
				// An empty defender name falls back to the CHONGZU_JINGONG text.
				if(!string.IsNullOrEmpty(cpr.defencerName)){
					
					opponentName.text =cpr.defencerName;
					
				}else{
					
					opponentName.text = StringConstants.CHONGZU_JINGONG;
					
				}
				
				// A level of -1 leaves the level label at its prefab text.
				if(cpr.defencerLevel!=-1)
				{
					levelLabel.text = "LV " + cpr.defencerLevel;
				}
				
				shiqiLabel.text = StringConstants.STAR_WAR_MORALE_RESIDUE + cpr.attackerMorale;
				
				jifenLabel.text = StringConstants.STAR_WAR_SCORE+"："+cpr.attackerScoreIncrease;
				
				revengeButton.gameObject.SetActive(false);
				if(cpr.defencerAllianceName != null){
					alliance.text = cpr.defencerAllianceName;
				}
				
				if(cpr.isWin){	
					battleResult.text =  StringConstants.ATTACK_VICTOR;
				}else{
					battleResult.text =  StringConstants.ATTACK_FAILURE ;
				}
			}else{
				
				opponentName.text = cpr.attackerName;
				
				levelLabel.text = "LV " + cpr.attackerLevel;
				
				shiqiLabel.text = StringConstants.STAR_WAR_MORALE_RESIDUE + cpr.defencerMorale;
				
				jifenLabel.text = StringConstants.STAR_WAR_SCORE+"："+cpr.defencerScoreIncrease;
				
				if( cpr.attackerAllianceName != null ){
					alliance.text = cpr.attackerAllianceName;
				}
				
				if(cpr.isWin){
					battleResult.text = StringConstants.DEFEND_FAILURE;
				}else{
					battleResult.text =  StringConstants.DEFEND_SUCCEED;
				}
			}		
		}	
	}
	
	/// <summary>
	/// Turns milliseconds since 1970-01-01 into a date by adding whole and fractional days, with no
	/// time-zone offset. For example, 86400000 becomes one day, which is 1970-01-02 00:00:00.
	/// </summary>
	public string setDate1(double time){
		double daymm = 1000 * 60 * 60* 24; //一天的毫秒数
		double dayNum = time/daymm;
		System.DateTime date = new System.DateTime(1970,1,1); 
		date = date.AddDays(dayNum);
		return date.ToString();
	}
	
	/// <summary>
	/// Age is systemTime minus time in milliseconds, divided by 1000 before formatting. If the
	/// minute marker occurs after the first character, the text is cut two characters past where
	/// the marker starts, and TIME_BEFORE is appended.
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
