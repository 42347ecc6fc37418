using UnityEngine;

/// <summary>
/// The game's statistics reporting: a created commander and client errors, written to the log.
/// </summary>
public static class StatisticsManager
{
	public static void createPlayer()
	{
		Debug.Log("stat: player created " + DataStore.currentPlayer.name);
	}

	public static void reportError(string error)
	{
		Debug.LogError("stat: " + error);
	}
}
