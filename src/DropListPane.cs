using UnityEngine;

/// <summary>
/// Result window at the end of a battle: victory or defeat with the stars won, or the waves cleared
/// in a zerg attack, and the loot through its DropListUI. A defeat also opens the tips on how to
/// get stronger. exitBattle leaves the battle for the manor.
/// </summary>
public class DropListPane : MonoBehaviour
{
	public GameObject winWidget;
	public GameObject loseWidget;
	public UISprite[] stars;
	public UILabel waveLabel;
	public DropListUI dropList;

	private DefeatTipsUI defeatTips;

	/// <summary>
	/// The pane opens as a popup of its own; tween plays the popup's opening scale.
	/// </summary>
	public static DropListPane create(bool isWin, LootResult loot, int star, bool tween)
	{
		DropListPane pane = createPane(loot, tween);
		pane.winWidget.SetActive(isWin);
		pane.loseWidget.SetActive(!isWin);
		for (int i = 0; i < pane.stars.Length; i++)
		{
			pane.stars[i].gameObject.SetActive(isWin && i < star);
		}
		pane.waveLabel.gameObject.SetActive(false);
		if (!isWin)
		{
			pane.defeatTips = DefeatTipsUI.createDefeatTipUI(pane, BattleManager.getInstance().getCampaignType());
		}
		return pane;
	}

	/// <summary>
	/// A zerg attack always ends as a win; the pane tells how many waves were wiped out.
	/// </summary>
	public static DropListPane create(int wave, LootResult loot, bool tween)
	{
		DropListPane pane = createPane(loot, tween);
		pane.winWidget.SetActive(true);
		pane.loseWidget.SetActive(false);
		for (int i = 0; i < pane.stars.Length; i++)
		{
			pane.stars[i].gameObject.SetActive(false);
		}
		pane.waveLabel.gameObject.SetActive(true);
		pane.waveLabel.text = string.Format(StringConstants.DESTROY_, wave);
		return pane;
	}

	/// <summary>
	/// DropListUI shows the loot in its Start, so the loot is handed over before the first frame.
	/// </summary>
	private static DropListPane createPane(LootResult loot, bool tween)
	{
		DropListPane pane = UIUtil.createComponentUI("DropListPane", null, true, tween) as DropListPane;
		pane.dropList.lootResult = loot;
		return pane;
	}

	/// <summary>
	/// Closes the result windows and loads the manor scene. A handler that should run once the
	/// manor is back is set in GameManager's manorChangeFunc before this call.
	/// </summary>
	public void exitBattle()
	{
		if (defeatTips != null)
		{
			UIUtil.removeUI(defeatTips.gameObject);
		}
		UIUtil.removeUI(gameObject);
		GameRoot.loadScene(GameConstants.MANOR_SCENE_NAME, ChangeSceneAction.MANAGE_MANOR);
	}
}
