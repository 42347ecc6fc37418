/// <summary>
/// The program's entry data: the version it runs, kept in PlayerPrefs under CurrProgramVersionFlag
/// (sent to the server with initData and shown on the login screen).
/// </summary>
public static class GameEntry
{
	public static string CurrProgramVersionFlag = "CurrProgramVersion";

	public static string programVersion = "1.0.0";
}
