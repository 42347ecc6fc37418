/*
 * Requests the duel tower rule data when the panel starts; the reply fills the loot list and, when
 * a next seat exists, the next-rank reward. After every reply, even a null one, six fixed
 * rank-reward rows are built from two parallel arrays and the grid is laid out again.
 */
using UnityEngine;
/**
 * 演武规则Panel的控制器
 */
public class ArenaRulePanel : PopFVUI
{	
    public LootTableUI lootTable;
	public UILabel nextRank;
	public GameObject nextRewardPosition;
	public GameObject nextReward;
	public UIGrid grid;

    public UIGrid gridRankRewardList;
    /// <summary>
    /// Parallel to dultowerToken: index i belongs to rank i+1, so rank 1 gets 800 and 550. Both
    /// arrays need at least six entries for showRankReward.
    /// </summary>
    private int[] credit = new int[] { 550, 500, 450, 400, 350, 340 };
    private int[] dultowerToken = new int[] { 800, 775, 750, 725, 700, 680 };
 

	void Start ()
	{
		DuelTowerDataAction.viewDuelTowerRule(new HttpCommand.success(viewDueTowerRuleCallBack));
	}

    public override void onClose () {
        GameRoot.uibg.SetActive(false);
	}

    public void viewDueTowerRuleCallBack(Result res) {

		if (res != null) {
            DuelTowerData duelTowerData = res.objects[0] as DuelTowerData;
		    lootTable.lootSettings = duelTowerData.lootSetting;
			lootTable.showLootList(true);
		    grid.Reposition();
			// A negative nextSeat hides the whole next-reward block instead of showing a rank.
			if (duelTowerData.nextSeat >= 0) {
				nextRank.text = duelTowerData.nextSeat+"";
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon(duelTowerData.tokenReward,  PlayerAttribute.CREDIT, nextRewardPosition, 0);
			} else {
				nextReward.SetActive(false);
			}
			
		}

        showRankReward();
        gridRankRewardList.Reposition();
    }

    public void showRankReward() {
        for (int i = 0; i < 6; i++) {
            RuleRewardItem rr = RuleRewardItem.createRuleRewardItem(
                gridRankRewardList.gameObject,
                 dultowerToken[i], credit[i]);
            rr.rankLabel.text = string.Format(StringConstants.NO_, (i + 1));

        }
    }
}
