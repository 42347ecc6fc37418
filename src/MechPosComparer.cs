/*
 * Sorts mechs with the Zuie, Aoding or Xianquzhe prefab before all others, returning -10, 10 or 0;
 * within each group mechs compare equal.
 */
using System.Collections;
using System.Collections.Generic;

class MechPosComparer: IComparer<BattleMech> {
	public int Compare(BattleMech x, BattleMech y)
	{
		int xPos = 0;
		int yPos = 0;
		
		if (x.prefab == "Zuie" || x.prefab == "Aoding" || x.prefab == "Xianquzhe") {
			xPos -= 10;
		}
		
		if (y.prefab == "Zuie" || y.prefab == "Aoding" || y.prefab == "Xianquzhe") {
			yPos -= 10;
		}
		
		return xPos-yPos;
	}
}
