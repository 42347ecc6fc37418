using UnityEngine;

/// <summary>
/// Mech codex: the player's mechs and every mech blueprint, the latter with the collected share of
/// its blueprint parts. Both come from the player's mech list request.
/// </summary>
public class TuJian : PopFVUI
{
	public UIGrid grid;

	protected override void Start()
	{
		base.Start();
		MechAction.viewPlayerMechList(resultCallBack);
	}

	/// <summary>
	/// The reply holds the Player, whose mechs are listed first, and the blueprint configs.
	/// </summary>
	public void resultCallBack(Result r)
	{
		foreach (object o in r.objects)
		{
			Player p = o as Player;
			if (p != null && p.mechs != null)
			{
				foreach (Mech m in p.mechs)
				{
					ArmorIcon.CreateArmorIcon(m, grid.gameObject, false, false);
				}
			}
		}
		foreach (object o in r.objects)
		{
			AccessoryConfig ac = o as AccessoryConfig;
			// Exchange items that change drop rates are data, not mechs.
			if (ac != null && ac.type != (int)AccessoryConfig.TypeEnum.BOOST_EXCHANGE_ACC)
			{
				BlueprintIcon.CreateblueprintIcon(grid.gameObject, false).SetblueprintIconData(ac, 1);
			}
		}
		grid.Reposition();
	}

	public void remove()
	{
		UIUtil.removeUI(gameObject);
	}
}
