/// <summary>
/// Wraps the mech requests as calls to actionRequest on HttpCommand.getInstance() under one shared
/// action name. Each method only turns its arguments into a "&amp;key=value" content string and
/// passes the caller's success callback with null as the fail callback. Nothing is cached or
/// checked locally, so callers learn every outcome from the callback alone. Most per-mech calls
/// send the mech under the key "mechId"; viewMech is the exception.
/// </summary>
public class MechAction
{
    private static string action = "MechAction";
    public static void getTestMechs(HttpCommand.success actionCallback)
    {
        string requestAction = "getTestMechs";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    // 玩家拥有机甲列表
    public static void viewPlayerMechList(HttpCommand.success actionCallback)
    {
        string requestAction = "viewPlayerMechList";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    // 某个机甲的详细信息
    public static void viewMech(string id, HttpCommand.success actionCallback)
    {
        string requestAction = "viewMech";
        // Unlike the other per-mech calls in this class, which send "mechId", this one names its
        // field "id".
        string requestContent = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    // 创建新机甲
    public static void createNewMech(string mainBodyLabel, HttpCommand.success actionCallback)
    {
        string requestAction = "createNewMech";
        // mainBodyLabel is appended as given, so "mb01" gives "&mainBodyLabel=mb01".
        string requestContent = "&mainBodyLabel=" + mainBodyLabel;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 机甲重装
     */
    public static void reconstructMech(string mechId, HttpCommand.success actionCallback)
    {
        string requestAction = "reconstructMech";
        string requestContent = "&mechId=" + mechId;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 机甲装配配件. accId存在时更换
    */
    public static void assembleAccessory(string mechId, string position, string accId, HttpCommand.success actionCallback)
    {
        string requestAction = "assembleAccessory";
        // mechId and position are always sent.
        string requestContent = "&mechId=" + mechId + "&position=" + position;
        // A null accId leaves the field out entirely rather than sending an empty value. mechId
        // "7" with position "2" gives "&mechId=7&position=2", and accId "5" adds "&accId=5".
        if (accId != null)
        {
            requestContent = requestContent + "&accId=" + accId;
        }
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 机甲突破等级上限
    */
    public static void advanceMech(string mechId, HttpCommand.success actionCallback)
    {
        string requestAction = "advanceMech";
        string requestContent = "&mechId=" + mechId;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 分解机甲
    */
    public static void decomposeMech(string mechId, HttpCommand.success actionCallback)
    {
        string requestAction = "decomposeMech";
        string requestContent = "&mechId=" + mechId;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 卸下某个配件
    */
    public static void dropAccessory(string mechId, string position, HttpCommand.success actionCallback)
    {
        string requestAction = "dropAccessory";
        // Sends the same mechId and position fields as assembleAccessory, but never an accId.
        string requestContent = "&mechId=" + mechId + "&position=" + position;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 机甲安装机师
    */
    public static void appointPilot(string mechId, string heroId, HttpCommand.success actionCallback)
    {
        string requestAction = "appointPilot";
        // mechId "7" with heroId "3" gives "&mechId=7&heroId=3".
        string requestContent = "&mechId=" + mechId + "&heroId=" + heroId;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 机甲进化信息
     */
    public static void viewMechEvoluteInfo(string mechId, HttpCommand.success actionCallback)
    {
        string requestAction = "viewMechEvoluteInfo";
        // viewMechEvoluteInfo and evoluteMech send identical content, so the same mechId value
        // serves both; only the request action differs.
        string requestContent = "&mechId=" + mechId;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 机甲进化
     */
    public static void evoluteMech(string mechId, HttpCommand.success actionCallback)
    {
        string requestAction = "evoluteMech";
        string requestContent = "&mechId=" + mechId;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }
}
