using UnityEngine;

/// <summary>
/// The hot-loaded part of the SWRuleUI prefab, which StarwarUI's rules button opens: beside the rules
/// the prefab reads out, the rewards of the current star war, by ranking: the players' daily and final
/// rankings, the alliances' and the camps' (the first reward table of each).
/// </summary>
public class SWRuleUIAuto : MonoBehaviour
{
	void Start()
	{
		EventDelegate.Add(transform.FindChild("closeButton").GetComponent<UIButton>().onClick, close);
		StarWarAction.viewStarWarRewards(rewardsCallback);
	}

	void rewardsCallback(Result r)
	{
		StarWar war = r.objects[0] as StarWar;
		showRewards("dailyReward", war.playerDailyRankingRewards);
		showRewards("finalReward", war.playerFinalRankingRewards);
		showRewards("allianceReward", war.allianceRankingRewards);
		showRewards("campReward", war.campRankingRewards);
	}

	void showRewards(string child, LootTable[] rewards)
	{
		if (rewards == null || rewards.Length == 0)
		{
			return;
		}
		LootTableUI lootTable = transform.FindChild(child).GetComponent<LootTableUI>();
		lootTable.lootSettings = rewards[0].settings;
		lootTable.showLootList(true);
	}

	void close()
	{
		UIUtil.removeUI(gameObject);
	}
}
