using UnityEngine;

/// <summary>
/// The tutorial guide (IGuideManager): the guide item showing now, which checkGuidItems puts up
/// when the player has one due. A guide item sits on the UI root's GuidePanel: a mask that dims
/// everything but what to tap next, an arrow pointing at it and a dialog telling why. Tapping it
/// ends the guide item.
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
		return guideItem != null && guideItem.GetComponentInChildren<GuideArrow>() != null;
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
		GameObject guideTarget = mui.campaignButton.gameObject;
		Vector3 pos = guideTarget.transform.localPosition;
		UIWidget widget = guideTarget.GetComponent<UIWidget>();
		float width = widget != null ? widget.width : 100;
		float height = widget != null ? widget.height : 100;

		guideItem = new GameObject("GuideItem");
		guideItem.transform.parent = GameRoot.uiRootComponent.transform.FindChild("GuidePanel");
		guideItem.transform.localPosition = Vector3.zero;
		guideItem.transform.localScale = Vector3.one;
		GuideMask mask = UIUtil.createComponentUI("GuideMask", guideItem) as GuideMask;
		mask.init(new Rect(pos.x - width / 2, pos.y - height / 2, width, height));
		GuideArrow arrow = UIUtil.createComponentUI("GuideArrow", guideItem) as GuideArrow;
		arrow.init(pos);
		GuideDialog dialog = GuideDialog.createDialog(GuideDialogStyle.FRAMED, guideItem.transform);
		dialog.init(new Vector2(pos.x, pos.y + height), StringConstants.GUIDE_ITEM1_NOW_ACTIVE_ATTACK);
		UIEventListener.Get(guideTarget).onClick += onGuideTargetClick;
	}

	/// <summary>
	/// The player tapped what the guide pointed at: the guide item goes.
	/// </summary>
	private void onGuideTargetClick(GameObject go)
	{
		UIEventListener.Get(go).onClick -= onGuideTargetClick;
		Object.Destroy(guideItem);
		guideItem = null;
	}
}
