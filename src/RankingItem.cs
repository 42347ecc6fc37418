/*
 * One row of a ranking list. It is built either from a player (type 0 level, 1 cup, 2 arena) or
 * from an alliance (type 3). Each factory sets rankingCount and type before setData, because
 * setData uses both to choose between a medal and a number and to move the columns to fixed x
 * positions. The look-over button forwards the row's player through onClick.
 */
using UnityEngine;

///<summary>
///演武排行list中的单行数据类
///</summary>
public class RankingItem : MonoBehaviour {
	
	//排名
	public UILabel ranking;
	//姓名
	public UILabel name;
	//级别
	public UILabel level;
	//所属工会
	public UILabel society;
    //位置
    public UILabel seat;
	//总积分
	public UILabel cup;
	//position
	public UIWidget position;
	//查看区部队的按钮
	public UIButton lookOverButton;
	//按钮上的label
	public UILabel loButtonLabel;
	//用户
	private Player player;
	//排名数目
	public int rankingCount;
	//排名的那个图标
	public UISprite rankingSprite;
	//头像
	public UISprite touxiangSprite; 
	//头像背景
	public UISprite touxiangBGSprite;
	//个人信息单击事件
	public VPF onClick;
	//阵营
	public UISprite sideSprite;
	//type 0 等级排行榜 1 军阶排行榜 2 战役排行榜
	public int type =2;

	public void Awake(){

		// SideSprite is found by name here. Both setData overloads toggle and place it.
		sideSprite = transform.FindChild("SideSprite").GetComponent<UISprite>();
	}
	/// <summary>
	/// 查看对手阵容
	/// </summary>
	public void viewPlayerTeamOnClick(){
		// Alliance rows never set player and hide this button.
		if (onClick != null){
			onClick(player);
		}
	}

	/// <summary>
	/// 创建排行列表Item
	/// </summary>
	/// <returns>The ranking item.</returns>
	/// <param name="parent">Parent.</param>
	/// <param name="player">Player.</param>
	public static RankingItem createRankingItem(GameObject parent,Player player,int rankingCount = 0,int type = 2){
		RankingItem item = UIUtil.createComponentUI("RankingItem",parent) as RankingItem;
		item.rankingCount = rankingCount;
		item.type = type;
		item.setData(player);
		return item;
	}
	
	public static RankingItem createRankingItem(GameObject parent,Alliance alliance,int rankingCount = 0){
		RankingItem item = UIUtil.createComponentUI("RankingItem",parent) as RankingItem;
		item.rankingCount = rankingCount;
		item.type = 3;
		item.setData(alliance);
		return item;
	}
	
	public void setData(Alliance alliance){
		// Ranks up to 3 show a medal sprite, the others a number. Example: rankingCount 2 gives
		// "ranking_2", and 7 writes "7" into seat.
		if (rankingCount <= 3) {
			rankingSprite.gameObject.SetActive(true);
			rankingSprite.spriteName = "ranking_"+rankingCount;
		}else{
			seat.text = rankingCount.ToString();
		}
		
		// Alliance rows reuse the player columns. ranking gets the alliance name, name gets the
		// level, level gets the leader, and society gets members such as "18/30".
		ranking.text = alliance.name;
		name.text = alliance.level.ToString();
		level.text = alliance.leaderName;
		
		society.text = alliance.memberAmount+"/"+alliance.memberLimit;
		cup.text = alliance.number + "";
		
		lookOverButton.gameObject.SetActive(false);
		// Columns go to x -150, 0, 150 and 300, with the side sprite at 450. All of them take
		// name's y and z.
		name.transform.localPosition = new Vector3(-150,name.transform.localPosition.y,name.transform.localPosition.z);
		level.transform.localPosition = new Vector3(0,name.transform.localPosition.y,name.transform.localPosition.z);
		society.transform.localPosition = new Vector3(150,name.transform.localPosition.y,name.transform.localPosition.z);
		cup.transform.localPosition = new Vector3(300,name.transform.localPosition.y,name.transform.localPosition.z);
		
		sideSprite.transform.localPosition = new Vector3(450,name.transform.localPosition.y,name.transform.localPosition.z);
		if (alliance.camp != null){
			sideSprite.gameObject.SetActive(true);
			sideSprite.spriteName = StringConstants.CAMP_SIDE_ICON[alliance.camp.side];
		}
		
	}

	/// <summary>
	/// 设置数据显示
	/// </summary>
	/// <param name="player">Player.</param>
	public void setData(Player player){
		this.player = player;
		touxiangSprite.gameObject.SetActive(true);
		touxiangBGSprite.gameObject.SetActive(true);
		// The side sprite is hidden for player rows; only type 0 shows it again.
		sideSprite.gameObject.SetActive(false);
		touxiangSprite.spriteName = player.prefab;
		name.text = player.name;
		level.text = player.level+"";
		if (rankingCount <= 3) {
			rankingSprite.gameObject.SetActive(true);
			rankingSprite.spriteName = "ranking_"+rankingCount;
		}else{
			seat.text = rankingCount.ToString();
			rankingSprite.gameObject.SetActive(false);
		}
		// Without an alliance, society keeps its prefab text.
		if (player.alliance != null) {
			society.text = player.alliance.name;
		}
		if (type == 2) {
			name.transform.localPosition = new Vector3(-200,name.transform.localPosition.y,name.transform.localPosition.z);
			society.transform.localPosition = new Vector3(225,society.transform.localPosition.y,society.transform.localPosition.z);
			DuelTowerData duelTowerData = player.duelTowerData;
			// The arena board replaces the list position with duelTowerData.seat. Example: seat 5
			// on row 1 hides the medal and shows "5".
			if (duelTowerData.seat <= 3) {
				rankingSprite.gameObject.SetActive(true);
				rankingSprite.spriteName = "ranking_"+duelTowerData.seat;
			}else{
				seat.text = duelTowerData.seat+"";
				rankingSprite.gameObject.SetActive(false);
			}
			
			lookOverButton.gameObject.SetActive(true);
			sideSprite.gameObject.SetActive(false);
			loButtonLabel.text = StringConstants.LINE_UP;
		} else if (type == 0) {
			name.transform.localPosition = new Vector3(-200,name.transform.localPosition.y,name.transform.localPosition.z);
			level.transform.localPosition = new Vector3(0,level.transform.localPosition.y,level.transform.localPosition.z);
			society.transform.localPosition = new Vector3(165,society.transform.localPosition.y,society.transform.localPosition.z);
			// The side sprite sits at x 330 and takes society's y.
			sideSprite.transform.localPosition = new Vector3(330,society.transform.localPosition.y,society.transform.localPosition.z);
			lookOverButton.gameObject.SetActive(false);
			if (player.camp != null){
				sideSprite.gameObject.SetActive(true);
				sideSprite.spriteName = StringConstants.CAMP_SIDE_ICON[player.camp.side];
			}
		} else if (type == 1) {
			cup.text = player.plunderCup.ToString();
			// The base-check button appears only on other players' rows, compared by reference
			// with the current player.
			if (player != DataStore.currentPlayer) {
				lookOverButton.gameObject.SetActive(true);
				loButtonLabel.text = StringConstants.CHECK_BASE;
			} else {
				lookOverButton.gameObject.SetActive(false);
			}
			
			name.transform.localPosition = new Vector3(-200,name.transform.localPosition.y,name.transform.localPosition.z);
			society.transform.localPosition = new Vector3(225,society.transform.localPosition.y,society.transform.localPosition.z);
			sideSprite.gameObject.SetActive(false);
		}
	}
	
	public delegate void VPF(Player player);

}
