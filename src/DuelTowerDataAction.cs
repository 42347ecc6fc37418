/*
 * Wraps the duel tower requests for the "DuelTowerDataAction" handler: setting a defence lineup,
 * starting and reporting a challenge, and parameterless calls for lists, rankings, records,
 * opponent replacement, cooldown and attempts. Each method builds its fragment from raw strings
 * and sends it with the callbacks through the shared HttpCommand instance. The optional command
 * ship and super mech ids are left out only when null.
 */
using UnityEngine;

public class DuelTowerDataAction
{
    private static string action = "DuelTowerDataAction";

    /// <summary>
    /// 调整防御阵容
    /// </summary>
    /// <param name="mechIds"></param>
    /// <param name="commandShipId"></param>
    /// <param name="actionCallback"></param>
    public static void adjustDefendArmy(string mechIds, string commandShipId, string superMechId, HttpCommand.success actionCallback)
    {
        string actionName = "adjustDefendArmy";
        // mechIds is always sent, and a null value becomes an empty one. commandShipId and
        // superMechId are dropped only when null, so an empty string still sends the key. For
        // example, ("m1", null, "s9") gives "&mechIds=m1&superMechId=s9".
        string param = "&mechIds=" + mechIds + (commandShipId != null ? "&commandShipId=" + commandShipId : string.Empty) + (superMechId != null ? "&superMechId=" + superMechId : string.Empty);
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查询擂台排行，随机对手
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewDuelTowerDataList(HttpCommand.success actionCallback)
    {
        string actionName = "viewDuelTowerDataList";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 挑战擂台，开始战斗
    /// </summary>
    /// <param name="mechIds"></param>
    /// <param name="defenceId"></param>
    /// <param name="commandShipId"></param>
    /// <param name="actionCallback"></param>
    public static void casDTCampaign(string mechIds, string defenceId, string commandShipId, string superMechId, string seat, HttpCommand.success actionCallback)
    {
        string actionName = "casDTCampaign";
        // seat comes last, after the optional ids, and is always sent. For example, ("m1", "d4",
        // null, null, "2") gives "&mechIds=m1&defenceId=d4&seat=2".
        string param = "&mechIds=" + mechIds + "&defenceId=" + defenceId + (commandShipId != null ? "&commandShipId=" + commandShipId : string.Empty) + (superMechId != null ? "&superMechId=" + superMechId : string.Empty) + "&seat=" + seat;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 擂台战斗完成 汇报结果
    /// </summary>
    /// <param name="defenceId"></param>
    /// <param name="cpgResult"></param>
    /// <param name="actionCallback"></param>
    public static void reportCampaignResult(string defenceId, string cpgResult, HttpCommand.success actionCallback, HttpCommand.fail failCallback = null)
    {
        // Same action name as CampaignAction.reportCampaignResult, but it goes to a different
        // handler and names the fight by defenceId instead of cpgLabel.
        string actionName = "reportCampaignResult";
        string param = "&defenceId=" + defenceId + "&cpgResult=" + cpgResult;
        // failCallback defaults to null and is passed on unchanged.
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback, failCallback);
    }

    /// <summary>
    /// 查询擂台排行榜
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewRankingList(HttpCommand.success actionCallback)
    {
        string actionName = "viewRankingList";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 随机更新对手
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void replaceOpponents(HttpCommand.success actionCallback)
    {
        string actionName = "replaceOpponents";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 擂台战报列表
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewCampaignRecordList(HttpCommand.success actionCallback)
    {
        string actionName = "viewCampaignRecordList";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 消除挑战cd 消耗钻石
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void eraseChallengeCD(HttpCommand.success actionCallback)
    {
        string actionName = "eraseChallengeCD";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 购买挑战次数
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void buyChallengeTimes(HttpCommand.success actionCallback)
    {
        string actionName = "buyChallengeTimes";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查看擂台频道
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewDuelTowerRule(HttpCommand.success actionCallback)
    {
        string actionName = "viewDuelTowerRule";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }
}
