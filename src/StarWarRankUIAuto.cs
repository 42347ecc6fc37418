using UnityEngine;

/// <summary>
/// The hot-loaded part of the StarWarRankUI prefab, which StarwarUI's rank button opens: the rankings
/// of the current star war, a row (StarWarRankItem: rank, name, alliance, score) each. The players'
/// crafts by score show first; the alliance button shows the alliances by the score of their crafts,
/// the player button the crafts again.
/// </summary>
public class StarWarRankUIAuto : MonoBehaviour
{
	UIGrid grid;

	void Start()
	{
		grid = transform.FindChild("grid").GetComponent<UIGrid>();
		EventDelegate.Add(transform.FindChild("playerButton").GetComponent<UIButton>().onClick, onPlayerClick);
		EventDelegate.Add(transform.FindChild("allianceButton").GetComponent<UIButton>().onClick, onAllianceClick);
		EventDelegate.Add(transform.FindChild("closeButton").GetComponent<UIButton>().onClick, close);
		onPlayerClick();
	}

	string starWarId
	{
		get { return Universe.getInstance().galaxy.starWar.getStringId(); }
	}

	void onPlayerClick()
	{
		StarWarAction.viewStarWarPlayerRanking(starWarId, playerRankingCallback);
	}

	void onAllianceClick()
	{
		StarWarAction.viewStarWarAllianceRanking(starWarId, allianceRankingCallback);
	}

	void playerRankingCallback(Result r)
	{
		clear();
		foreach (object o in r.objects)
		{
			SpaceCraft craft = o as SpaceCraft;
			addRow(craft.ranking, craft.fullName, craft.allianceName, craft.score);
		}
		grid.Reposition();
	}

	/// <summary>
	/// The alliances come in ranking order.
	/// </summary>
	void allianceRankingCallback(Result r)
	{
		clear();
		int rank = 0;
		foreach (object o in r.objects)
		{
			Alliance alliance = o as Alliance;
			addRow(++rank, alliance.name, alliance.camp != null ? alliance.camp.name : string.Empty, alliance.allianceStarWarData.score);
		}
		grid.Reposition();
	}

	void addRow(int rank, string name, string alliance, int score)
	{
		GameObject row = UIUtil.createGameObjectUI("StarWarRankItem", grid.gameObject);
		row.transform.FindChild("rank").GetComponent<UILabel>().text = rank.ToString();
		row.transform.FindChild("name").GetComponent<UILabel>().text = name;
		row.transform.FindChild("alliance").GetComponent<UILabel>().text = alliance;
		row.transform.FindChild("score").GetComponent<UILabel>().text = score.ToString();
	}

	void clear()
	{
		for (int i = 0; i < grid.transform.childCount; i++)
		{
			Destroy(grid.transform.GetChild(i).gameObject);
		}
	}

	void close()
	{
		UIUtil.removeUI(gameObject);
	}
}
