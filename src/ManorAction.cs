/// <summary>
/// Sends the requests that view or adjust the player's own defending army and view another player's
/// main city. Each goes through HttpCommand.getInstance() under the shared action name, with no
/// fail callback.
/// </summary>
public class ManorAction
{
    private static string action = "ManorAction";
    /**
    * 查看自己的防守军队.
    */
    public static void viewDefendArmy(HttpCommand.success actionCallback)
    {
        string requestAction = "viewDefendArmy";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 调整防守军队.
    */
    public static void adjustDefendArmy(string mechIds, string number, HttpCommand.success actionCallback)
    {
        string requestAction = "adjustDefendArmy";
        // mechIds goes out as one string the caller has already built. mechIds "12" with number
        // "3" gives "&mechIds=12&number=3".
        string requestContent = "&mechIds=" + mechIds + "&number=" + number;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 查看某个玩家的主城信息。返回：ViewManorResult
    */
    public static void viewManor(string id, HttpCommand.success actionCallback)
    {
        string requestAction = "viewManor";
        string requestContent = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }
}
