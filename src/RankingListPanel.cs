/*
 * A ranking board with four kinds, selected by type: 0 level, 1 cup, 2 arena, 3 alliance. init
 * loads the arena board. Each touch button switches type and sends the matching request, and every
 * reply goes to viewRankingListCallBack. That method clears the grid, sets the headers for the
 * current type and adds up to 100 RankingItem rows. Clicking an arena row opens the opponent's
 * team. Clicking a cup row visits the player's manor and leaves a callback that reopens this panel
 * on the cup board.
 */
using UnityEngine;
///<summary>
///排行版界面类
///</summary>
public class RankingListPanel : PopFVUI {
	//排行list
	public UIGrid rankingList;
	//演武排行按钮
	public UIButton arenaButton;
	//等级排行按钮
	public UIButton levelButton;
	//军阶排行按钮
	public UIButton cupButton;
	//positon组件
	public UIWidget position;

	public UIToggle arenaToggle;
	public UIToggle levelToggle;
	public UIToggle cupToggle;
	public UILabel seatLabel;
	public UILabel cupLabel;
	public UIWidget otherLabel;
	public UIWidget allianchLabel;
	public UIScrollView scrollView;
	public UIScrollBar scrollBar;
	public UILabel label1;
	public UILabel label2;
	public UILabel label3;
	public UILabel zhenyingLabel;
	

	//type 0 等级排行榜 1 军阶排行榜 2 战役排行榜 3军团排行榜
	public int type =2;

	public void Start(){
		// The panel is divided by the scale factor and the grid multiplied by it, so rows keep
		// design size. With factor 2 the panel gets 0.5, the grid 2, and a net 1.
		transform.localScale = Vector3.one /  GameRoot.uiScaleWithDesign;
		rankingList.transform.localScale = Vector3.one * GameRoot.uiScaleWithDesign;
		init();
    }

	public void Awake(){
		// Found by path before base.Awake runs.
		zhenyingLabel = transform.FindChild("RankingListFR").FindChild("Other").FindChild("Side").GetComponent<UILabel>();
		base.Awake();
	}
	
    public void init() {
		UIUtil.extendBg("ArenaBG",false,true);
		// Only the arena board loads here. After touchCupButton has set type 1, init sends
		// nothing.
		if (type == 2) {
			DuelTowerDataAction.viewRankingList(new HttpCommand.success(viewRankingListCallBack));
			arenaToggle.value = true;
		} 
    }
	
	public override void onClose ()
	{
	}

	public void viewRankingListCallBack(Result res){
		// Scroll position and bar are reset so a new board starts at the top.
		scrollView.ResetPosition();
		scrollBar.value = 0;
		
		for (int i = 0; i < rankingList.transform.childCount; i++) {
			GameObject go = rankingList.transform.GetChild (i).gameObject;
			DestroyObject (go);
			rankingList.repositionNow = true;
		}
		setChildPositionAndName(type);
		object[] objs = res.objects;

		if (objs != null && objs.Length > 0) {
			//只显示100条
			int count = 0;
			// At most 100 rows are shown: 250 entries give 100, and 40 give 40.
			if (objs.Length > 100) {
				count = 100;
			}else{
				count = objs.Length;
			}
			for(int i = 0 ;i < count ; i++){
				// Each entry is tried as a Player and as an Alliance. Other types add no row, but
				// their index still counts toward the rank i+1.
				Player data = objs[i] as Player;
				if (data != null) {
					RankingItem item = RankingItem.createRankingItem(rankingList.gameObject,data,i+1,type);
					item.onClick += new RankingItem.VPF(checkOppDefensiveTeamOnClick);
				}
				
				Alliance alliance = objs[i] as Alliance;
				if (alliance != null){
					RankingItem item = RankingItem.createRankingItem(rankingList.gameObject,alliance,i+1);
					item.onClick += new RankingItem.VPF(onclickAllianceItem);
				}
				
			}
		}
		rankingList.Reposition();
	}
	
	public void setChildPositionAndName(int type){
		// Every type except level moves the headers to x -200, 0 and 225. The level board uses 165
		// for the third header and 330 for the side label.
		if (type != 0) {
			label1.transform.localPosition = new Vector3(-200,label1.transform.localPosition.y,label1.transform.localPosition.z);
			label2.transform.localPosition = new Vector3(0,label1.transform.localPosition.y,label1.transform.localPosition.z);
			label3.transform.localPosition = new Vector3(225,label1.transform.localPosition.y,label1.transform.localPosition.z);
		}
		if (type == 3){
			otherLabel.gameObject.SetActive(false);
			allianchLabel.gameObject.SetActive(true);
			zhenyingLabel.transform.localPosition = new Vector3(450,label1.transform.localPosition.y,label1.transform.localPosition.z);
			zhenyingLabel.gameObject.SetActive(true);
		}else{
		
			otherLabel.gameObject.SetActive(true);
			allianchLabel.gameObject.SetActive(false);
			if (type == 0) {
				label1.transform.localPosition = new Vector3(-200,label1.transform.localPosition.y,label1.transform.localPosition.z);
				label2.transform.localPosition = new Vector3(0,label1.transform.localPosition.y,label1.transform.localPosition.z);
				label3.transform.localPosition = new Vector3(165,label1.transform.localPosition.y,label1.transform.localPosition.z);
				zhenyingLabel.transform.localPosition = new Vector3(330,label1.transform.localPosition.y,label1.transform.localPosition.z);
				zhenyingLabel.gameObject.SetActive(true);
				cupLabel.gameObject.SetActive(false);
			}else if(type == 1){
				cupLabel.gameObject.SetActive(true);
				zhenyingLabel.gameObject.SetActive(false);
			}else if(type == 2){
				cupLabel.gameObject.SetActive(false);
				zhenyingLabel.gameObject.SetActive(false);
			}
		
		}
		
		
	}

	public void touchArenaButton(){
		
		// Each touch handler ignores a press on the board already shown.
		if (type != 2) {
			type = 2;
			
			DuelTowerDataAction.viewRankingList(new HttpCommand.success(viewRankingListCallBack));
		}
	}

	public void touchLevelButton(){
		if (type != 0) {
			type = 0;
			RankingAction.viewPlayerRanking(type.ToString(),new HttpCommand.success(viewRankingListCallBack));
		}
	}

	public void touchCupButton(){
		if (type != 1) {
			type = 1;
			RankingAction.viewPlayerRanking(type.ToString(),new HttpCommand.success(viewRankingListCallBack));
		}
	}
	
	public void touchAllianceButton(){
		if (type != 3) {
			type = 3;
			RankingAction.viewAllianceRanking(new HttpCommand.success(viewRankingListCallBack));
		}
	}
	public void onclickAllianceItem(Player player){
		
	}
	
	
	public void checkOppDefensiveTeamOnClick(Player player){
		// Clicks on level or alliance rows do nothing.
		if (type == 2) {
			OppDefensiveTeamPanel ui = UIUtil.createComponentUI("OppDefensiveTeamPanel") as OppDefensiveTeamPanel;
			ui.player = player;
		} else if (type == 1) {
			// The callback is registered before the visit. It opens a new panel and calls
			// touchCupButton. Because that panel's type starts at 2, this switches it to 1 and
			// requests the cup board, so its later Start sends no arena request.
			GameManager.getInstance().manorChangeFunc = deleMCFOpenRankingListWindow;
			PlayerAction.visitPlayerManor (player.getStringId (), new HttpCommand.success (GameManager.getInstance ().viewOtherPlayerCallback));
		}
    }
	
	private static void deleMCFOpenRankingListWindow () {
		RankingListPanel ui = UIUtil.createComponentUI("RankingListPanel", null, true)as RankingListPanel;
		ui.touchCupButton();
	}
}
