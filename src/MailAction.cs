/// <summary>
/// Builds the mail and announcement requests. Each method pairs the class's shared action name with
/// its own request action name and an optional "&amp;key=value" content string. It then passes them
/// to actionRequest on HttpCommand.getInstance(), with the caller's success callback and null in
/// the fail-callback position. No method keeps state or waits for a reply, so the result reaches
/// the caller only through the callback. Any order of calls, such as listing mail before opening
/// one by id, is left to the caller.
/// </summary>
public class MailAction
{
    /// <summary>
    /// Every request in this class passes this value as the first argument to actionRequest, so
    /// changing it redirects all of them at once.
    /// </summary>
    private static string action = "MailAction";
    // 收到mail列表
    public static void viewMailList(HttpCommand.success actionCallback)
    {
        string requestAction = "viewSystemMailList";
        string requestContent = string.Empty;
        // The last argument is null, so this call supplies no handler of its own for a failed
        // request; the same holds for every method in this class.
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    // 查看系统：MailModel
    public static void viewSystemMailList(HttpCommand.success actionCallback)
    {
        string requestAction = "viewSystemMailList";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    // 查看空间站战报：MailTowerModel
    public static void viewDuelTowerMailList(HttpCommand.success actionCallback)
    {
        string requestAction = "viewDuelTowerMailList";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    // 莱茵战报：MailActPlunderModel
    public static void viewAttackPlunderMailList(HttpCommand.success actionCallback)
    {
        string requestAction = "viewAttackPlunderMailList";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    // 殖民战报：MailDefPlunderModel
    public static void viewDefencePlunderMailList(HttpCommand.success actionCallback)
    {
        string requestAction = "viewDefencePlunderMailList";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 查看具体mail
     * 返回MailModelBase base类 来进一步判断type 做查看
     */
    public static void viewMail(string id, HttpCommand.success actionCallback)
    {
        string requestAction = "viewMail";
        // The id is appended as given, so id "42" yields "&id=42". A null id yields "&id=" because
        // C# string concatenation treats null as empty.
        string requestContent = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    // 领取附件奖励
    public static void takeMailReward(string id, HttpCommand.success actionCallback)
    {
        string requestAction = "takeMailReward";
        // This uses the same single "&id=" field as viewMail; only the request action name
        // differs.
        string requestContent = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    // 回复系统联盟申请
    public static void replyRequestMail(string id, string agree, HttpCommand.success actionCallback)
    {
        string requestAction = "replyRequestMail";
        // The fields go in this order: id "7" with agree "true" gives "&id=7&agree=true". The
        // agree text is whatever the caller passes.
        string requestContent = "&id=" + id + "&agree=" + agree;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    // viewAnnouncement 公告页面 返回AnnouncementModel viewAnnoucement
    public static void viewAnnoucement(string label, HttpCommand.success actionCallback)
    {
        string requestAction = "viewAnnoucement";
        // The label is appended as given; label "news" gives the content "&label=news".
        string requestContent = "&label=" + label;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    // viewAnnoucementList 公告标题页面 返回AnnouncementModel list viewAnnoucementList
    public static void viewAnnoucementList(HttpCommand.success actionCallback)
    {
        string requestAction = "viewAnnoucementList";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    // 查看上下游攻击战报
    public static void viewAttackSolarWarMailList(HttpCommand.success actionCallback)
    {
        // The attack and defence report lists send empty content and differ only in the request
        // action name.
        string requestAction = "viewAttackSolarWarMailList";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    // 查看上下游防御战报
    public static void viewDefenceSolarWarMailList(HttpCommand.success actionCallback)
    {
        string requestAction = "viewDefenceSolarWarMailList";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }
}
