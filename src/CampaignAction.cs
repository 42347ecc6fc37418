/*
 * Static helpers for the "CampaignAction" handler. Each method declares the handler name as a
 * local instead of sharing a field, so renaming the handler means editing every method. Each
 * builds a "&key=value" fragment from its arguments and sends it with the callbacks through the
 * shared HttpCommand instance. viewCampaign, reportCampaignResult and sweepCampaign each have a
 * shorter overload and a longer one that adds keys under the same action name.
 */
using UnityEngine;

public class CampaignAction
{
    /// <summary>
    /// 查看可战斗关卡
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewCampaignList(HttpCommand.success actionCallback)
    {
        // Local handler name, repeated in every method of this class.
        string action = "CampaignAction";
        string actionName = "viewCampaignList";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查看关卡信息
    /// </summary>
    /// <param name="cpgLabel"></param>
    /// <param name="actionCallback"></param>
    public static void viewCampaign(string cpgLabel, HttpCommand.success actionCallback)
    {
        string action = "CampaignAction";
        string actionName = "viewCampaign";
        string param = "&cpgLabel=" + cpgLabel;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查看关卡信息
    /// </summary>
    /// <param name="cpgLabel"></param>
    /// <param name="difficulty"></param>
    /// <param name="actionCallback"></param>
    public static void viewCampaign(string cpgLabel, string difficulty, HttpCommand.success actionCallback)
    {
        string action = "CampaignAction";
        string actionName = "viewCampaign";
        // Adds difficulty after cpgLabel; the one-argument overload leaves that key out entirely.
        string param = "&cpgLabel=" + cpgLabel + "&difficulty=" + difficulty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 挑战关卡
    /// </summary>
    /// <param name="cpgLabel"></param>
    /// <param name="mechIds"></param>
    /// <param name="soldierConfigLabels"></param>
    /// <param name="commandShipId"></param>
    /// <param name="difficulty"></param>
    /// <param name="actionCallback"></param>
    public static void casCampaign(string cpgLabel, string mechIds, string soldierConfigLabels, string commandShipId, string difficulty, HttpCommand.success actionCallback)
    {
        string action = "CampaignAction";
        string actionName = "casCampaign";
        // mechIds is dropped only when exactly empty, and commandShipId only when null. So a null
        // mechIds still sends "&mechIds=", and an empty commandShipId still sends
        // "&commandShipId=". Keys go out as cpgLabel, mechIds, soldierConfigLabels, difficulty,
        // then commandShipId, regardless of parameter order. For example, ("c1", "", "s1", null,
        // "0") gives "&cpgLabel=c1&soldierConfigLabels=s1&difficulty=0".
        string param = "&cpgLabel=" + cpgLabel + (mechIds != string.Empty ? "&mechIds=" + mechIds : string.Empty) + "&soldierConfigLabels=" + soldierConfigLabels + "&difficulty=" + difficulty + (commandShipId != null ? "&commandShipId=" + commandShipId : string.Empty);
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 关卡结束回报
    /// </summary>
    /// <param name="cpgLabel"></param>
    /// <param name="cpgResult"></param>
    /// <param name="actionCallback"></param>
    public static void reportCampaignResult(string cpgLabel, string cpgResult, HttpCommand.success actionCallback)
    {
        string action = "CampaignAction";
        string actionName = "reportCampaignResult";
        // Two-value form with no difficulty key and no failure callback.
        string param = "&cpgLabel=" + cpgLabel + "&cpgResult=" + cpgResult;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 关卡战报
    /// </summary>
    /// <param name="cpgLabel"></param>
    /// <param name="cpgResult"></param>
    /// <param name="difficulty"></param>
    /// <param name="bssInfos"></param>
    /// <param name="actionCallback"></param>
    /// <param name="failCallback"></param>
    public static void reportCampaignResult(string cpgLabel, string cpgResult, string difficulty, string bssInfos, HttpCommand.success actionCallback, HttpCommand.fail failCallback = null)
    {
        string action = "CampaignAction";
        string actionName = "reportCampaignResult";
        string param = "&cpgLabel=" + cpgLabel + "&cpgResult=" + cpgResult + "&difficulty=" + difficulty;
        // Only null leaves bssInfos out; an empty string adds the key with no value.
        if (bssInfos != null)
        {
            param += "&bssInfos=" + bssInfos;
        }
        // failCallback defaults to null and is passed on unchanged.
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback, failCallback);
    }

    /// <summary>
    /// 扫荡关卡
    /// </summary>
    /// <param name="cpgLabel"></param>
    /// <param name="sweepTimes"></param>
    /// <param name="actionCallback"></param>
    public static void sweepCampaign(string cpgLabel, string sweepTimes, HttpCommand.success actionCallback)
    {
        string action = "CampaignAction";
        string actionName = "sweepCampaign";
        // Without difficulty or payForSweep; the longer overload below adds both.
        string param = "&cpgLabel=" + cpgLabel + "&sweepTimes=" + sweepTimes;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 扫荡关卡，扫荡副本
    /// </summary>
    /// <param name="cpgLabel"></param>
    /// <param name="sweepTimes"></param>
    /// <param name="difficulty"></param>
    /// <param name="actionCallback"></param>
    public static void sweepCampaign(string cpgLabel, string sweepTimes, string difficulty, bool payForSweep, HttpCommand.success actionCallback)
    {
        string action = "CampaignAction";
        string actionName = "sweepCampaign";
        // payForSweep is a bool turned into text by concatenation, which gives "True" or "False".
        // For example, ("c1", "3", "1", true) sends
        // "&cpgLabel=c1&sweepTimes=3&difficulty=1&payForSweep=True".
        string param = "&cpgLabel=" + cpgLabel + "&sweepTimes=" + sweepTimes + "&difficulty=" + difficulty + "&payForSweep=" + payForSweep;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 退出关卡
    /// </summary>
    /// <param name="cpgLabel"></param>
    /// <param name="actionCallback"></param>
    public static void quitCampaign(string cpgLabel, HttpCommand.success actionCallback)
    {
        string action = "CampaignAction";
        string actionName = "quitCampaign";
        string param = "&cpgLabel=" + cpgLabel;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 关卡回复体力
    /// </summary>
    /// <param name="cpgLabel"></param>
    /// <param name="actionCallback"></param>
    public static void recoverCampaign(string cpgLabel, HttpCommand.success actionCallback)
    {
        string action = "CampaignAction";
        string actionName = "recoverCampaign";
        // Only the campaign label is sent; no difficulty is given.
        string param = "&cpgLabel=" + cpgLabel;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 探索
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void explore(HttpCommand.success actionCallback)
    {
        string action = "CampaignAction";
        string actionName = "explore";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }
}
