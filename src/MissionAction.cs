/// <summary>
/// Fetches the common and daily mission lists and reports one mission. Each is a single request
/// through HttpCommand.getInstance() under the shared action name, with no fail callback.
/// </summary>
public class MissionAction
{
    private static string action = "MissionAction";
    /*
    * 遍历普通任务
    */
    public static void viewCommonMissions(HttpCommand.success actionCallback)
    {
        string requestAction = "viewCommonMissions";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
    * 遍历每日任务
    */
    public static void viewDailyMissions(HttpCommand.success actionCallback)
    {
        string requestAction = "viewDailyMissions";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
    * 提交任务
    */
    public static void reportMission(string id, string type, HttpCommand.success actionCallback)
    {
        string requestAction = "reportMission";
        // Both values are sent as given and in this order, so id "5" with type "2" gives
        // "&id=5&type=2".
        string requestContent = "&id=" + id + "&type=" + type;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }
}
