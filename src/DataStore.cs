/// <summary>
/// The session's data: the logged-in player and the game configuration.
/// </summary>
public static class DataStore
{
	public static Player currentPlayer;
	public static GameConfiguration gameConfiguration;
}
