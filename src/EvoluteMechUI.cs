using UnityEngine;

/// <summary>
/// Evolution popup of the mech screen, for a mech or for a vice weapon: the name and the materials
/// the evolution needs, from the server's evolute info. On success WeaponInfo takes the evolved
/// object and plays its evolution effect.
/// </summary>
public class EvoluteMechUI : PopFVUI
{
	public UILabel title;
	public UILabel nameLabel;
	public UIGrid reqGrid;

	[System.NonSerialized]
	public WeaponInfo weaponinfo;

	private Mech localMech;
	private Accessory localAcc;

	public void init(Mech mech)
	{
		localMech = mech;
		title.text = StringConstants.MECH_EVOLUTION_TITLE;
		MechAction.viewMechEvoluteInfo(mech.getStringId(), viewCallBack);
	}

	public void init(Accessory acc)
	{
		localAcc = acc;
		title.text = StringConstants.SECONDARY_WEAPON_EVOLUTION_TITLE;
		AccessoryAction.viewAccessoryEvoluteInfo(acc.getStringId(), viewCallBack);
	}

	/// <summary>
	/// The reply's mech or accessory carries the evolution requirements.
	/// </summary>
	public void viewCallBack(Result r)
	{
		foreach (object obj in r.objects)
		{
			if (localMech != null && obj is Mech)
			{
				localMech = obj as Mech;
				break;
			}
			if (localAcc != null && obj is Accessory)
			{
				localAcc = obj as Accessory;
				break;
			}
		}
		refresh();
	}

	private void refresh()
	{
		BaseRequirement[] reqList;
		if (localMech != null)
		{
			nameLabel.text = localMech.getColorName();
			reqList = localMech.evoluteReqList;
		}
		else
		{
			nameLabel.text = localAcc.getColorName();
			reqList = localAcc.evoluteReqList;
		}

		if (reqList != null)
		{
			foreach (BaseRequirement req in reqList)
			{
				if (req is MaterialReq)
				{
					MaterialIcon.CreateMaterialIcon(reqGrid.gameObject).SetData(req as MaterialReq);
				}
				else if (req is PlayerAttributeReq)
				{
					PlayerAttributeReq attribute = req as PlayerAttributeReq;
					AttributeIcon.CreateAttributeIcon(attribute.value, (PlayerAttribute)attribute.paType, reqGrid.gameObject);
				}
			}
		}
		reqGrid.Reposition();
	}

	public void evoluteButton()
	{
		if (localMech != null)
		{
			MechAction.evoluteMech(localMech.getStringId(), evoluteCallBack);
		}
		else
		{
			AccessoryAction.evoluteAccessory(localAcc.getStringId(), evoluteCallBack);
		}
	}

	/// <summary>
	/// A mech is rebuilt in the depot with the evolution effect, whose end calls jinjieOver. A vice
	/// weapon changes no model, so jinjieOver is called here.
	/// </summary>
	public void evoluteCallBack(Result r)
	{
		fanhui();
		if (localMech != null)
		{
			weaponinfo.doJinjie();
			weaponinfo.viewCallBack(r);
		}
		else
		{
			weaponinfo.viewCallBack(r);
			weaponinfo.jinjieOver();
		}
	}

	public void fanhui()
	{
		removeUIWithoutTween();
	}
}
