using UnityEngine;

/// <summary>
/// Panel for one equipment slot of a mech: a fitted part, or the part the slot requires. For a
/// requirement the button equips an owned part or fuses a new one; WeaponInfo refreshes the panel
/// through resetAccessoryReq when the mech is redrawn.
/// </summary>
public class EquipmentInfoPanel : PopFVUI
{
	public Transform iconPos;
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel countLabel;
	public UILabel infoLabel;
	public UIButton actionButton;
	public UILabel actionLabel;

	/// <summary>
	/// The slot position 1 to 5 of a requirement; 0 for a fitted part.
	/// </summary>
	public int position;

	private AccessoryIcon icon;
	private AccessoryReq localReq;
	private Mech localMech;

	public void init(Accessory acc)
	{
		icon = AccessoryIcon.CreateAccessoryIcon(iconPos.gameObject);
		icon.SetAccessoryIconData(acc);
		nameLabel.text = acc.getColorName();
		levelLabel.text = "LV-" + acc.level;
		countLabel.gameObject.SetActive(false);
		infoLabel.text = acc.config.getDescription();
		actionButton.gameObject.SetActive(false);
	}

	public void init(AccessoryReq req, Mech mech, int position)
	{
		icon = AccessoryIcon.CreateAccessoryIcon(iconPos.gameObject);
		localMech = mech;
		this.position = position;
		resetAccessoryReq(req);
	}

	public void resetAccessoryReq(AccessoryReq req)
	{
		localReq = req;
		AccessoryConfig config = req.accessoryConfig;
		icon.SetAccessoryIconData(req, localMech.level);
		nameLabel.text = config.name;
		levelLabel.text = string.Format(StringConstants.LEVEL_CAN_EQUIP, config.levelNeed);
		countLabel.text = StringConstants.CURRENT_HAVE + req.currentValue + "[-]";
		infoLabel.text = config.getDescription();
		actionLabel.text = req.currentValue > 0 ? StringConstants.EQUIPMENT : StringConstants.COMPOUND;
	}

	/// <summary>
	/// An owned part is fitted to this slot (no part id: the server takes one from the package); a
	/// composable one is fused first and can be fitted after the refresh.
	/// </summary>
	public void actionButtonOnClick()
	{
		switch (localReq.getAccessoryStatus(localMech.level))
		{
		case MechAccPosStatus.HAVE_ACC_TO_EQUIP:
			MechAction.assembleAccessory(localMech.getStringId(), position.ToString(), null, equipCallBack);
			break;
		case MechAccPosStatus.HAVE_ACC_LEVEL_NOT_ENOUGH:
			TipUtil.createInfoTip(string.Format(StringConstants.NEED_MECH, localReq.accessoryConfig.levelNeed));
			break;
		case MechAccPosStatus.COMPOSE_ABLE_TO_EQUIP:
		case MechAccPosStatus.COMPOSE_ABLE_LEVEL_NOT_ENOUGH:
			AccessoryAction.createNewAccessory(localReq.accessoryConfig.getLabel(), composeCallBack);
			break;
		default:
			TipUtil.createInfoTip(StringConstants.MATERIAL_NOT_ENOUGH_NO_COMPOUND);
			break;
		}
	}

	public void equipCallBack(Result r)
	{
		removeUIWithoutTween();
		WeaponInfo.instance.refreshMech();
	}

	public void composeCallBack(Result r)
	{
		WeaponInfo.instance.refreshMech();
	}
}
