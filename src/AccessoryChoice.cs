/*
 * Lists the player's owned accessories in grid1 and the available blueprints in grid2, with a
 * separator line between them. init resets the scroll view and requests the blueprint list;
 * resultCallBack keeps the AccessoryConfig entries, and refresh rebuilds both grids. It then
 * places the line and grid2 below as many rows as grid1 fills. Clicking an owned accessory opens
 * AccessoryChoiceInfo with this screen's mech id, type and position so it can assemble the
 * accessory. Clicking a blueprint opens AccessoryBuild, which calls back into resultCallBack when
 * it closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AccessoryChoice : PopFVUI
{
	public UIGrid grid1;
	public UIGrid grid2;
	public UISprite line;
	private Accessory[] localAcclist;
	public UIScrollBar scrollBar;
	public UIScrollView scrollView;
	private List<AccessoryConfig> localAccconfiglist = new List<AccessoryConfig>();
	public WeaponInfo weaponInfo;
	/// <summary>
	/// localType, localPosition and localMechId are set by whoever opens this screen; -1 and the
	/// string "null" mark them unset, and AccessoryChoiceInfo checks for these values before
	/// assembling.
	/// </summary>
	public int localType = -1;
	public int localPosition = -1;
	public string localMechId = "null";

	protected new void Awake()
	{
		base.Awake();
	}

	private void Start()
	{
		base.Start();
		init();
	}

	private new void Update()
	{
		base.Update();
	}

	private void init()
	{
		scrollView.ResetPosition();
		AccessoryAction.viewPlayerSkillAccessoryList(new HttpCommand.success(resultCallBack));
	}

	public void resultCallBack(Result r = null)
	{
		// The list is cleared even when r is null, so a call without a result drops all blueprint
		// icons on the next refresh.
		localAccconfiglist.Clear();
		if (r != null)
		{
			object[] objects = r.objects;
			for (int i = 0; i < (int)objects.Length; i++)
			{
				object obj = objects.GetValue(i);
				AccessoryConfig accessoryConfig = obj as AccessoryConfig;
				if (accessoryConfig != null)
				{
					localAccconfiglist.Add(accessoryConfig);
				}
			}
			localAcclist = DataStore.currentPlayer.accessorys;
		}
		refresh();
	}

	public void refresh()
	{
		int num = 0;
		scrollView.transform.localPosition = new Vector3(0f, 0f, 0f);
		localAcclist = DataStore.currentPlayer.accessorys;
		// Unity's Destroy takes effect at the end of the frame, so childCount stays the same while
		// this loop runs and indexing by i reaches every old icon.
		for (int i = 0; i < grid1.transform.childCount; i++)
		{
			GameObject gameObject = grid1.transform.GetChild(i).gameObject;
			UnityEngine.Object.Destroy(gameObject);
			grid1.repositionNow = true;
		}
		for (int j = 0; j < grid2.transform.childCount; j++)
		{
			GameObject gameObject2 = grid2.transform.GetChild(j).gameObject;
			UnityEngine.Object.Destroy(gameObject2);
			grid2.repositionNow = true;
		}
		if (localAcclist != null)
		{
			int num2 = 0;
			while (num2 < localAcclist.Length)
			{
				// num ends equal to the number of owned accessories and drives the layout below.
				num++;
				AccessoryIcon accessoryIcon = AccessoryIcon.CreateAccessoryIcon(grid1.gameObject);
				accessoryIcon.SetAccessoryIconData(localAcclist[num2], null);
				GameRoot.VOF evnt = new GameRoot.VOF(onClickAccessoryIcon);
				accessoryIcon.onClick += evnt;
				num2++;
			}
		}
		if (localAccconfiglist.Count > 0)
		{
			for (int k = 0; k < localAccconfiglist.Count; k++)
			{
				BlueprintIcon blueprintIcon = BlueprintIcon.CreateblueprintIcon(grid2.gameObject, true);
				blueprintIcon.SetblueprintIconData(localAccconfiglist[k], 1);
				GameRoot.VOF evnt2 = new GameRoot.VOF(onClickBlueprintIcon);
				blueprintIcon.onClick += evnt2;
			}
		}
		grid1.Reposition();
		if (num > 0)
		{
			line.gameObject.SetActive(true);
			grid1.gameObject.SetActive(true);
			// Both branches offset by num / 7 rounded up, times 110. With num = 10, 10 / 7 + 1 =
			// 2, so the line sits at grid1's y minus 170 and grid2 at y minus 270. With num = 14
			// the division is exact, and 14 / 7 = 2 gives the same offsets.
			if (num % 7 == 0)
			{
				line.transform.localPosition = new Vector3(line.transform.localPosition.x, (float)grid1.transform.localPosition.y - (float)(num / 7 * 110 - 50), 0f);
				grid2.transform.localPosition = new Vector3(grid2.transform.localPosition.x, (float)grid1.transform.localPosition.y - (float)(num / 7 * 110 + 50), 0f);
			}
			else
			{
				line.transform.localPosition = new Vector3(line.transform.localPosition.x, (float)grid1.transform.localPosition.y - (float)((num / 7 + 1) * 110 - 50), 0f);
				grid2.transform.localPosition = new Vector3(grid2.transform.localPosition.x, (float)grid1.transform.localPosition.y - (float)((num / 7 + 1) * 110 + 50), 0f);
			}
		}
		// With no owned accessories, grid1 and the line are hidden and grid2 moves to a fixed y of
		// 145.
		if (num == 0)
		{
			line.gameObject.SetActive(false);
			grid1.gameObject.SetActive(false);
			grid2.transform.localPosition = new Vector3(grid2.transform.localPosition.x, 145f, 0f);
		}
		grid2.Reposition();
	}

	public void fanhui()
	{
		UIUtil.removeUI(gameObject, null, false);
	}

	public void onClickAccessoryIcon(GameObject gameobj)
	{
		AccessoryIcon component = gameobj.GetComponent<AccessoryIcon>();
		if (component != null)
		{
			// The info popup gets the same slot data so its select button can assemble onto this
			// mech. It also keeps a reference to this screen so it can close both after success.
			AccessoryChoiceInfo accessoryChoiceInfo = UIUtil.createComponentUI("AccessoryChoiceInfo", null, true, false, null) as AccessoryChoiceInfo;
			accessoryChoiceInfo.name = "AccessoryChoiceInfo";
			accessoryChoiceInfo.localMechId = localMechId;
			accessoryChoiceInfo.localType = localType;
			accessoryChoiceInfo.localPosition = localPosition;
			accessoryChoiceInfo.accessoryChoice = this;
			AccessoryAction.viewAccessory(component.accId, new HttpCommand.success(accessoryChoiceInfo.resultCallBack));
			UIUtil.addBGCB(accessoryChoiceInfo.gameObject, new GameRoot.VVF(accessoryChoiceInfo.fanhui));
		}
	}

	public void onClickBlueprintIcon(GameObject gameobj)
	{
		BlueprintIcon component = gameobj.GetComponent<BlueprintIcon>();
		if (component != null)
		{
			AccessoryBuild accessoryBuild = UIUtil.createComponentUI("AccessoryBuild", null, true, false, null) as AccessoryBuild;
			accessoryBuild.name = "AccessoryBuild";
			accessoryBuild.accessoryChoice = this;
			// The build popup's accessoryChoice reference lets its fanhui reload this screen's
			// blueprint list.
			AccessoryAction.viewAccessoryConfig(component.localAccConfig.getLabel(), new HttpCommand.success(accessoryBuild.resultCallBack));
			UIUtil.addBGCB(accessoryBuild.gameObject, new GameRoot.VVF(accessoryBuild.fanhui));
		}
	}
}
