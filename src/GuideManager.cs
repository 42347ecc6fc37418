using UnityEngine;

/// <summary>
/// The tutorial guide (IGuideManager): the guide item showing now (an arrow pointing at what to
/// tap next, or a dialog), which checkGuidItems puts up when the player has one due.
/// </summary>
public class GuideManager : IGuideManager
{
	private static GuideManager instance = new GuideManager();

	public static IGuideManager getInstance()
	{
		return instance;
	}

	/// <summary>
	/// The guide item on screen, or null.
	/// </summary>
	private GameObject guideItem;

	public bool isGuideItemNull()
	{
		return guideItem == null;
	}

	public bool isGuideArrowPlaying()
	{
		return guideItem != null && guideItem.GetComponent<GuideArrow>() != null;
	}

	/// <summary>
	/// After a level-up: a player below level 6 with no guide showing is pointed at the campaign
	/// button of the base, which is where the next step of the game is.
	/// </summary>
	public void checkGuidItems()
	{
		Player p = DataStore.currentPlayer;
		if (p == null || p.level >= 6 || guideItem != null || ManorManager.getInstance() == null)
			return;
		ManorUI mui = ManorManager.getInstance().getManorUI();
		if (mui == null)
			return;
		GuideArrow arrow = UIUtil.createComponentUI("GuideArrow", GameRoot.tipRoot) as GuideArrow;
		arrow.init(mui.campaignButton.transform.localPosition);
		guideItem = arrow.gameObject;
	}
}
