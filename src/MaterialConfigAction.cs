/// <summary>
/// Requests one material's details by label through HttpCommand.getInstance(), sending
/// "&amp;label=" plus the label and no fail callback.
/// </summary>
public class MaterialConfigAction
{
    private static string action = "MaterialConfigAction";
    /*
    * 查看某个材料详细信息.
    */
    public static void viewMaterialConfig(string label, HttpCommand.success actionCallback)
    {
        string requestAction = "viewMaterialConfig";
        string requestContent = "&label=" + label;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }
}
