/*
 * A tip announcing an unlocked soldier. Start hides the root widget. viewSoldierCallback then
 * fills it from the matching SoldierConfig, shows it and plays its tweens.
 */
using UnityEngine;

public class SoldierUnlockTips : PopFVUI {
	public UIWidget root;
	public UILabel titleLabel;
	public UILabel nameLabel;
	public UILabel descriptionLabel;
	public UISprite avatarSpr;
	private string soldierName;
	public UIWidget mainTransform;
	public UIWidget titleTransform;

	private bool ready;

	public static SoldierUnlockTips createTip(string soldierName)
	{
	    return null;
	}

	// Use this for initialization
	protected  override void Start () 
	{
		base.Start ();
		transform.localScale = Vector3.one/GameRoot.uiScaleWithDesign;

		if(root != null && root.gameObject != null)
		{
			root.gameObject.SetActive (false);
		}
		ready=false;
	}

	public void viewSoldierCallback(Result r = null)
	{
		foreach (object obj in r.objects)
		{
			SoldierConfig sc = obj as SoldierConfig;
			if (sc != null)
			{
				// Only a config whose name equals soldierName fills the labels. If none matches,
				// the tip is still shown with its previous text.
				if (sc.name == soldierName)
				{
					nameLabel.text = soldierName;
					avatarSpr.spriteName = sc.prefab;
					if(sc.getDescription() != null)
					{
						// The description text comes from getSoldierConfigInfo, but it is set only
						// when getDescription is non-null.
						descriptionLabel.text = sc.getSoldierConfigInfo();
					}
				}
			}
		}
		ready = true;

		if(root != null && root.gameObject != null)
		{
			root.gameObject.SetActive (true);
		}
		// Every UITweener under root is played forward, so the reveal animation starts only after
		// the data has been filled in.
		UITweener[] tws = root.GetComponentsInChildren<UITweener>();
		foreach(UITweener www in tws)
		{
			www.PlayForward();
		}
	}
	
	public void close()
	{
		UIUtil.removeUI(gameObject);
	    UIUtil.restoreDefaultUIBackgroundStyle();
	}
}
