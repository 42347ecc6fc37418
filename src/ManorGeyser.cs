/*
 * Finds every ManorGeyser under ManorSceneObjects, including inactive ones. It activates each one
 * and places it on the manor grid using the position entry that matches its hierarchy order, and
 * it stores that order as its index.
 */
using UnityEngine;

public class ManorGeyser : MonoBehaviour
{
	public int index = -1;

	public static ManorGeyser[] getGeysers()
	{
		GameObject gameObject = GameObject.Find("ManorSceneObjects");
		if(gameObject == null) {
			// An empty array lets callers loop safely when the manor scene is not loaded.
			return new ManorGeyser[0];
		}

		ManorGeyser[] geysers = GameObject.Find("ManorSceneObjects").GetComponentsInChildren<ManorGeyser>(true);
		
		for(int i = 0; i < geysers.Length; i++) {
			initGeyser(geysers[i], i);
		}
		
		return geysers;
	}

	private static void initGeyser(ManorGeyser geyser, int index)
	{
		geyser.gameObject.SetActive(true);

		// The table needs at least as many entries as there are geysers.
		Vector2 gridPos = Manor.GAS_GEYSER_GRIDPOS_ARRAY[index];

		// The grid's y maps to world z, and height stays at 0.
		geyser.transform.position = new Vector3(gridPos.x * GameConstants.MANOR_GRID_SIZE,
		                                        0,
		                                        gridPos.y * GameConstants.MANOR_GRID_SIZE);

		geyser.index = index;
	}
}
