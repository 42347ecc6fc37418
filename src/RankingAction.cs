/// <summary>
/// Requests player rankings of a given type, or alliance rankings, through
/// HttpCommand.getInstance(), with no fail callback.
/// </summary>
public class RankingAction
{
    private static string action = "RankingAction";
    public static void viewPlayerRanking(string rankingType, HttpCommand.success actionCallback)
    {
        string requestAction = "viewPlayerRanking";
        // rankingType is sent as given, so "2" gives "&rankingType=2".
        string requestContent = "&rankingType=" + rankingType;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    public static void viewAllianceRanking(HttpCommand.success actionCallback)
    {
        string requestAction = "viewAllianceRanking";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }
}
