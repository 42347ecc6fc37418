using UnityEngine;

/// <summary>
/// Overview of a super mech (mechType 6) in the mech depot: its name and its weapons. Picking a
/// weapon hides this panel and shows the weapon in WeaponInfo; WeaponInfo's return shows the
/// overview again. The mech is the one WeaponInfo holds.
/// </summary>
public class SuperMechInfo : PopFVUI
{
	public UIWidget panel;
	public UILabel mechName;
	public UIGrid accessoryGrid;
	public FlashLabel flashLabel;

	private Mech localMech;

	/// <summary>
	/// Shows the overview; createOKLabel flashes the "created" caption after a new super mech is
	/// built.
	/// </summary>
	public void open(bool createOKLabel)
	{
		WeaponInfo weaponInfo = UIUtil.instance.getFVUIComponent<WeaponInfo>() as WeaponInfo;
		localMech = weaponInfo.localMech;
		refresh();
		panel.alpha = 1;
		if (createOKLabel)
		{
			flashLabel.startFlash(0);
		}
	}

	private void refresh()
	{
		mechName.text = localMech.getColorName();
		// Destroy is deferred to the end of the frame, so childCount stays stable in this loop.
		for (int i = 0; i < accessoryGrid.transform.childCount; i++)
		{
			Destroy(accessoryGrid.transform.GetChild(i).gameObject);
			accessoryGrid.repositionNow = true;
		}
		foreach (Accessory acc in localMech.accessoryList)
		{
			AccessoryIcon icon = AccessoryIcon.CreateAccessoryIcon(accessoryGrid.gameObject);
			icon.SetAccessoryIconData(acc);
			icon.onClick += onClickAccessoryIcon;
		}
		accessoryGrid.Reposition();
	}

	public void onClickAccessoryIcon(GameObject gameobj)
	{
		selectAccessory(gameobj.GetComponent<AccessoryIcon>().localAcc);
	}

	/// <summary>
	/// A weapon is shown in WeaponInfo in place of this panel; null closes WeaponInfo and leaves
	/// the overview.
	/// </summary>
	public void selectAccessory(Accessory acc)
	{
		WeaponInfo weaponInfo = UIUtil.instance.getFVUIComponent<WeaponInfo>() as WeaponInfo;
		if (acc != null)
		{
			panel.alpha = 0;
			weaponInfo.refreshAcc(acc);
			weaponInfo.open(false);
		}
		else
		{
			weaponInfo.close();
			panel.alpha = 1;
		}
	}

	/// <summary>
	/// Leaves the super mech for the depot list, as WeaponInfo's return does for other mechs.
	/// </summary>
	public void fanhui()
	{
		WeaponInfo weaponInfo = UIUtil.instance.getFVUIComponent<WeaponInfo>() as WeaponInfo;
		UIUtil.removeUI(weaponInfo.gameObject);
		UIUtil.removeUI(gameObject);
		ManorManager.getInstance().openMechDepot();
	}
}
