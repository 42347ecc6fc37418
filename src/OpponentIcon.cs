/*
 * A single opponent entry. createOpponentIcon instantiates the prefab, whose Awake looks up the
 * labels, and then setIconData fills them from a player and records id, seat and readiness. The
 * challenge button reports id, seat and notReady through onClick. A click on the icon opens
 * OppDefensiveTeamPanel for the stored player.
 */
using UnityEngine;


///<summary>
/// 战役的对手icon
///</summary>
public class OpponentIcon : MonoBehaviour {
	//战役对手的姓名
	private UILabel oppenentName;
	//战役对手的排名
	private UILabel oppenentRank;
	//战役对手的战斗力
	private UILabel oppenentForce;
	//戰鬭按鈕的事件
	public VDF onClick;
	//席位
	private int seat;
	//id
	private string opponentId;
	//玩家对象
	private Player player;
	//头像
	public UISprite protrait;
    //是否开放
    public bool notReady = false;

    /// <summary>
    /// Looks up the children Name, Rank and FightingForce. setIconData writes into them, so these
    /// lookups must run first.
    /// </summary>
    public void Awake() {
		oppenentName = base.transform.Find("Name").GetComponent<UILabel>();
		oppenentRank = base.transform.Find("Rank").GetComponent<UILabel>();
		oppenentForce = base.transform.Find("FightingForce").GetComponent<UILabel>();
	}

	public void challengeButtonOnClick(){
		if (onClick != null){
        	// The owner decides what to do with an opponent whose notReady is true.
        	onClick(opponentId,seat, notReady);
		}
	}

    public void OnClick() {
        OppDefensiveTeamPanel ui = UIUtil.createComponentUI("OppDefensiveTeamPanel") as OppDefensiveTeamPanel;
        // Set right after creation, before the panel's Start, which is where that panel reads
        // player.
        ui.player = this.player;

    }

    /// <summary>
	/// 创建对手Item
	/// </summary>
	/// <returns>The opponent icon.</returns>
    /// <param name="parent">Parent.</param>
    /// <param name="player">Player.</param>
    public static OpponentIcon createOpponentIcon(GameObject parent,Player player){
		OpponentIcon opponentIcon = UIUtil.createComponentUI("OpponentIcon",parent) as OpponentIcon;
	    opponentIcon.setIconData(player);
		return opponentIcon;
	}
	/// <summary>
	/// 设置数据显示
	/// </summary>
	/// <param name="player">Player.</param>
	public void setIconData ( Player player){
        this.player = player;
        // An opponent without a defending army or mech list is flagged. This method only ever sets
        // the flag to true.
        if (player.duelTowerDefenceArmy == null || player.duelTowerDefenceArmy.mechList == null) {
            notReady = true;
        }
        this.seat = player.duelTowerData.seat;
		opponentId = player.getStringId();
		this.oppenentName.text = player.name;
		// The rank column shows the duel tower seat.
		this.oppenentRank.text = seat + "";
		// Without an army the force label keeps its prefab text.
		if (player.duelTowerDefenceArmy != null) {
			this.oppenentForce.text = player.duelTowerDefenceArmy.fightingCapacity + "";
		}
		this.protrait.spriteName = player.prefab;
	}
	/// <summary>
	/// 获取id
	/// </summary>
	/// <returns>The id in string.</returns>
	public string getIdInString(){
		return opponentId;
	}

    public string getSeatInString(){
        return seat.ToString();
    }

    /// <summary>
    /// 委托
    /// </summary>
    /// <param name="label">对手id</param>
    /// <param name="seat">席位</param>
    /// <param name="notReady">是否未就绪</param>
    public delegate void VDF( string label,int seat ,bool notReady=false);
}
