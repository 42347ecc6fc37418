/// <summary>
/// Requests soldier data under the shared action name through HttpCommand.getInstance(): one
/// soldier by config label, or the unlocked or owned soldier lists. None of these requests passes a
/// fail callback.
/// </summary>
public class SoldierAction
{
    private static string action = "SoldierAction";

    /*
    * 查看某个士兵详细信息.
    */
    public static void viewSoldierByConfig(string label, HttpCommand.success actionCallback)
    {
        string requestAction = "viewSoldierByConfig";
        // The label is appended as given, so "s1" gives "&label=s1".
        string requestContent = "&label=" + label;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
    *可用的士兵.
    */
    public static void viewUnlockSoldierList(HttpCommand.success actionCallback)
    {
        string requestAction = "viewUnlockSoldierList";
        // Both list requests carry empty content and differ only in the request action name.
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 查看已有的士兵
     */
    public static void viewSoldierList(HttpCommand.success actionCallback)
    {
        string requestAction = "viewSoldierList";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }
}
