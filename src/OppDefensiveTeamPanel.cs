/*
 * Shows either a loot reward preview or an opponent's duel tower profile and defending mechs.
 * Which one depends on whether loottable was set by the creator before Start runs. In preview mode
 * the opponent team grid and the money grid are handed to a LootTableUI to fill. In profile mode
 * the labels and armor icons are built from player. A click on the background closes the panel.
 */
using UnityEngine;
///<summary>
/// 演武对手的对方阵容界面
///</summary>
public class OppDefensiveTeamPanel : MonoBehaviour {
	//playerName标签
	public UILabel playerName;
	//playerLevel标签
	public UILabel playerLevel;
	//个人排名标签
	public UILabel ranking;
	//胜利次数标签
	public UILabel winTimes;
	//战斗力标签
	public UILabel power;
	//军团名标签
	public UILabel allianceLabel;
	//界面背景
	public UISprite bg;
	//player用户
	public Player player;
	//对方阵容列表
	public UIGrid oppDefesiveTeamList;
    //战胜全关获得的掉落
    public LootTable loottable;
    public UIGrid moneyGrid;
    /// <summary>
    /// Its item and label lists are pointed at this panel's own grids in init.
    /// </summary>
    private LootTableUI lootTableui = new LootTableUI();
	//激活
	public void Start(){
		// The background acts as the close button.
		UIEventListener.Get(bg.gameObject).onClick = removeUI;
		init();
	}
	//初始化
	public void init(){
        // loottable wins. player is read only when no loot table was assigned, so one of the two
        // must be set.
        if (loottable != null) {
            playerName.text = StringConstants.PERFECT_CLEARANCE_AWARD;
            lootTableui.lootSettings = loottable.settings;
            lootTableui.lootItems = oppDefesiveTeamList;
            lootTableui.lootLabels = moneyGrid;
            lootTableui.showLootList(true);
        } else {
            playerName.text = player.name;
            playerLevel.text = StringConstants.LEVEL_ + player.level;
            DuelTowerData duelTowerData = player.duelTowerData;
            ranking.text = StringConstants.LAST_RANKING + duelTowerData.ranking;
            winTimes.text = StringConstants.WIN_COUNT + duelTowerData.winTotal;
            // Assumes duelTowerData is present whenever no loot table is given; duelTowerDefenceArmy
            // may be missing.
            if (player.duelTowerDefenceArmy != null) {
                power.text = StringConstants.FIGHT_POWER + player.duelTowerDefenceArmy.fightingCapacity;
            } else {
                power.text = StringConstants.FIGHT_POWER;
            }

            if (player.alliance != null) {
                allianceLabel.text = StringConstants.BELONG_ALLIANCE + player.alliance.name;
            } else {
                allianceLabel.text = StringConstants.NO_ALLIANCE_YET;
            }

            // One armor icon is added per mech. A missing army, a null list or an empty list
            // leaves the grid empty.
            if (player.duelTowerDefenceArmy != null && player.duelTowerDefenceArmy.mechList!=null && player.duelTowerDefenceArmy.mechList.Length > 0) {
                Mech[] mechList = player.duelTowerDefenceArmy.mechList;
                foreach (var mech in mechList) {
                    ArmorIcon ai = ArmorIcon.CreateArmorIcon(oppDefesiveTeamList.gameObject, false);
                    ai.SetArmorIconData(mech);
                }
            }
        }
	}

	//删除ui
	public void removeUI(GameObject button){
		UIUtil.removeUI(base.gameObject);
	}
}
