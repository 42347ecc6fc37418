/*
 * Wraps the expedition requests for the "BurningExpeditionAction" handler. Each fragment is built
 * from the caller's strings as given and passed, with the callbacks, to the shared HttpCommand
 * instance. Opponents are addressed by the order value in viewOpponInfo, both challengeOpponent
 * overloads, reportChallengeResult and takeBEPrizeByOrder.
 */
using UnityEngine;

public class BurningExpeditionAction
{
    private static string action = "BurningExpeditionAction";

    /// <summary>
    /// 获取燃火远征活动数据
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewBurningExpeditionData(HttpCommand.success actionCallback)
    {
        string actionName = "viewBurningExpeditionData";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查看对手信息
    /// </summary>
    /// <param name="order"></param>
    /// <param name="actionCallback"></param>
    public static void viewOpponInfo(string order, HttpCommand.success actionCallback)
    {
        string actionName = "viewOpponInfo";
        string param = "&order=" + order;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 向对手发起挑战，运行战战报，联盟用户修改血量
    /// </summary>
    /// <param name="mechIds"></param>
    /// <param name="order"></param>
    /// <param name="actionCallback"></param>
    public static void challengeOpponent(string mechIds, string battleShipId, string order, HttpCommand.success actionCallback)
    {
        string actionName = "challengeOpponent";
        // mechIds is skipped when null or empty, while battleShipId and order are always sent.
        // mechIds "", battleShipId "5" and order "2" give "&battleShipId=5&order=2"; mechIds "m1"
        // puts "&mechIds=m1" in front.
        string param = (string.IsNullOrEmpty(mechIds) ? string.Empty : "&mechIds=" + mechIds )  + "&battleShipId=" + battleShipId + "&order=" + order;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 向对手发起挑战，运行战战报，联盟用户修改血量
    /// </summary>
    /// <param name="mechIds"></param>
    /// <param name="order"></param>
    /// <param name="actionCallback"></param>
    public static void challengeOpponent(string mechIds, string order, HttpCommand.success actionCallback)
    {
        string actionName = "challengeOpponent";
        // This overload always sends mechIds, even when empty, and sends no battleShipId key at
        // all.
        string param = "&mechIds=" + mechIds + "&order=" + order;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 挑战回报结果
    /// </summary>
    /// <param name="order"></param>
    /// <param name="cpgResult"></param>
    /// <param name="mechInfos"></param>
    /// <param name="opponInfos"></param>
    /// <param name="actionCallback"></param>
    public static void reportChallengeResult(string order, string cpgResult, string mechInfos, string opponInfos, HttpCommand.success actionCallback, HttpCommand.fail failCallback = null)
    {
        string actionName = "reportChallengeResult";
        // All four values are always present and unencoded.
        string param = "&order=" + order + "&cpgResult=" + cpgResult + "&mechInfos=" + mechInfos + "&opponInfos=" + opponInfos;
        // This is the only request in this class that forwards a failure callback; it stays null
        // unless the caller passes one.
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback, failCallback);
    }

    /// <summary>
    /// 领取相应轮次的奖励
    /// </summary>
    /// <param name="order"></param>
    /// <param name="actionCallback"></param>
    public static void takeBEPrizeByOrder(string order, HttpCommand.success actionCallback)
    {
        string actionName = "takeBEPrizeByOrder";
        string param = "&order=" + order;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 消耗钻石重置对手
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void resettingBuringExpedition(HttpCommand.success actionCallback)
    {
        string actionName = "resettingBuringExpedition";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }
}
