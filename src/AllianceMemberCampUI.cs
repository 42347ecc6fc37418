/*
 * Popup that shows the local player's alliance camp and offers three choices. Awake looks up the
 * title, side sprite and buttons under this transform and wires their clicks, then Start calls
 * init, which requests the alliance view. resultCallBack then fills the sprite and label from the
 * camp side. The buttons choose that side, quit the alliance, or close all UI.
 */
using UnityEngine;

public class AllianceMemberCampUI: PopFVUI
{
	UILabel allianceCampLabel ;
	UIButton button1;
	UIButton button2;
	UIButton button3;
	Player localPlayer;
	UISprite sideSprite;
	void Awake(){
		base.Awake();
		allianceCampLabel = transform.FindChild("Title").GetComponent<UILabel>();
		button1 = transform.FindChild("button1").GetComponent<UIButton>();
		
		EventDelegate.Add(button1.onClick, onclickButton1);
		button2 = transform.FindChild("button2").GetComponent<UIButton>();
		EventDelegate.Add(button2.onClick, onclickButton2);
		button3 = transform.FindChild("button3").GetComponent<UIButton>();
		EventDelegate.Add(button3.onClick, onclickButton3);
		sideSprite = transform.FindChild("sideSprite").GetComponent<UISprite>();
	}
	// Use this for initialization
	void Start () {
		
		base.Start();
		init();
	}
	
	
	// Update is called once per frame
	void Update () {
		base.Update();
	}
	public void init(){

		// The click handlers read localPlayer, which is only set here.
		localPlayer = DataStore.currentPlayer;
		AllianceAction.viewAlliance(localPlayer.alliance.getStringId(),resultCallBack);

	}
	public void refresh(){
		
	}
	public void resultCallBack(Result r = null){


		// Any side other than 0, 1 or 2 leaves the sprite unchanged, and the side also indexes
		// CAMP_SIDE_NAME below.
		if(localPlayer.alliance.camp.side == 0){
			sideSprite.spriteName = "camp_diguo1";
		}else if (localPlayer.alliance.camp.side == 1){
			sideSprite.spriteName = "camp_lianmeng1";
		}else if (localPlayer.alliance.camp.side == 2){
			sideSprite.spriteName = "camp_haidao1";
		}
		allianceCampLabel.text = StringConstants.ALLIANCE_JOIN_LEADER_SIDE + " " + StringConstants.CAMP_SIDE_NAME[localPlayer.alliance.camp.side];

	}
	
	public void removeCallback(Result r){
		UIUtil.removeAllUI();
	}

	void chooseCallback(Result result){
		removeUIWithoutTween();
	}
	public void onclickButton1(){

        // Concatenating with an empty string turns the side into text, so side 2 is sent as "2".
        PlayerAction.choseSide("" + localPlayer.alliance.camp.side, chooseCallback);
	}
	public void onclickButton2(){

		AllianceAction.quitAlliance(removeCallback);
	}
	public void onclickButton3() {

		UIUtil.removeAllUI();
	}
}
