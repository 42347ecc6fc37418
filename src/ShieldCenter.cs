/*
 * Lends shield to living buildings near this building. init stores the amount and radius.
 * processShieldAdded gives each other living building within shieldRadius that amount as both
 * extra and current shield and remembers it. processShieldRemoved takes the extra shield back from
 * those still alive. init must run first, since it creates the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShieldCenter : MonoBehaviour {

	private float shieldValue;
	private float shieldRadius;

	private List<BattleBuildingServlet> affectedBuildingList;
	private BattleBuildingServlet self;

	public void init (float shieldMax, float shieldWidth) {
		shieldValue = shieldMax;
		shieldRadius = shieldWidth;

		affectedBuildingList = new List<BattleBuildingServlet> ();
		self = GetComponent<BattleBuildingServlet> ();
	}

	public void processShieldAdded (List<BattleUnitServlet> defUnits) {
		foreach (BattleUnitServlet unit in defUnits) {
			BattleBuildingServlet building = unit as BattleBuildingServlet;

			if (building == null || building == self) {
				continue;
			}

			if (building != null && !building.isDead) {
				float dist = Vector3.Distance (building.transform.position, transform.position);

				if (dist < shieldRadius) {
					affectedBuildingList.Add (building);
					building.changeExtraShield (shieldValue);
					building.m_shieldCurrent += shieldValue;
				}
			}
		}
	}

	public void processShieldRemoved () {
		foreach (BattleBuildingServlet building in affectedBuildingList) {
			if (building != null && !building.isDead) {
				building.changeExtraShield (-shieldValue);
			}
		}
	}
}
