/*
 * Sends campaign block queries and prize claims to the "CampaignBlockAction" handler. A block is
 * named by its cbLabel value, and every value is passed unescaped to the shared HttpCommand
 * instance.
 */
using UnityEngine;

public class CampaignBlockAction
{
    /// <summary>
    /// Handler name shared by all five methods in this class.
    /// </summary>
    private static string action = "CampaignBlockAction";

    /// <summary>
    /// 查看关卡
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewCampaignBlockList(HttpCommand.success actionCallback)
    {
        string actionName = "viewCampaignBlockList";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查看关卡信息
    /// </summary>
    /// <param name="cbLabel"></param>
    /// <param name="actionCallback"></param>
    public static void viewCampaignBlock(string cbLabel, HttpCommand.success actionCallback)
    {
        string actionName = "viewCampaignBlock";
        // This form has no difficulty; the overload below appends it, so the same action is sent
        // with or without that key.
        string param = "&cbLabel=" + cbLabel;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查看关卡信息，包括其他难度
    /// </summary>
    /// <param name="cbLabel"></param>
    /// <param name="difficulty"></param>
    /// <param name="actionCallback"></param>
    public static void viewCampaignBlock(string cbLabel, string difficulty, HttpCommand.success actionCallback)
    {
        string actionName = "viewCampaignBlock";
        // cbLabel "b1" with difficulty "2" gives "&cbLabel=b1&difficulty=2".
        string param = "&cbLabel=" + cbLabel + "&difficulty=" + difficulty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查询开放的竞技关卡
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewTimingCampaignBlock(HttpCommand.success actionCallback)
    {
        string actionName = "viewTimingCampaignBlock";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 领取终极关卡奖励
    /// </summary>
    /// <param name="cbLabel"></param>
    /// <param name="actionCallback"></param>
    public static void takePerfectPassPrize(string cbLabel, HttpCommand.success actionCallback)
    {
        string actionName = "takePerfectPassPrize";
        // The prize claim sends only the label, with no difficulty key.
        string param = "&cbLabel=" + cbLabel;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }
}
