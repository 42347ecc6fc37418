/// <summary>
/// Views or activates one tech by id through HttpCommand.getInstance(), without a fail callback.
/// </summary>
public class TechAction
{
    private static string action = "TechAction";
    /*
    * 查看科技.
    */
    public static void viewTech(string id, HttpCommand.success actionCallback)
    {
        string requestAction = "viewTech";
        // Both methods send "&id=" plus the id, so "9" gives "&id=9" and the same id value serves
        // both calls.
        string requestContent = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
    * 激活科技
    */
    public static void activateTech(string id, HttpCommand.success actionCallback)
    {
        string requestAction = "activateTech";
        string requestContent = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }
}
