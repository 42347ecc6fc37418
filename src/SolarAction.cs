/// <summary>
/// Requests base or detailed information for one solar system through HttpCommand.getInstance(),
/// with no fail callback.
/// </summary>
public class SolarAction
{
    private static string action = "SolarAction";
    /*
    * 查看中立星系.
    */
    public static void viewSolarBase(string solarId, HttpCommand.success actionCallback)
    {
        string requestAction = "viewSolarBase";
        // Both calls send "&solarId=" plus the id, so solarId "3" gives "&solarId=3".
        string requestContent = "&solarId=" + solarId;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
    * 查看战争星系详细信息.
    */
    public static void viewSolarDetail(string solarId, HttpCommand.success actionCallback)
    {
        string requestAction = "viewSolarDetail";
        string requestContent = "&solarId=" + solarId;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }
}
