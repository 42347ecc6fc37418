/// <summary>
/// Views or trains one pilot skill by id through HttpCommand.getInstance(), with no fail callback.
/// </summary>
public class SkillAction
{
    private static string action = "SkillAction";
    /*
    * 查看某个机师技能
    */
    public static void viewSkill(string skillId, HttpCommand.success actionCallback)
    {
        string requestAction = "viewSkill";
        // Both methods send skillId under the key "id", so their content is identical and only the
        // request action differs.
        string requestContent = "&id=" + skillId;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
    * 训练某个机师技能
    */
    public static void trainSkill(string skillId, HttpCommand.success actionCallback)
    {
        string requestAction = "trainSkill";
        string requestContent = "&id=" + skillId;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }
}
