/*
 * A building unit with no behaviour beyond what it inherits from BuildingServlet.
 */
using UnityEngine;

public class LightTower : BuildingServlet {
	
}
