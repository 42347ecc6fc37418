/*
 * Sends chest requests to the "ChestAction" handler through the shared HttpCommand instance.
 * turnOver, turnOverTenTimes and turnOverMechChest build the same "&id=" fragment and differ only
 * in action name. The server alone decides how many draws happen or which chest applies.
 */
using UnityEngine;

public class ChestAction
{
    private static string action = "ChestAction";

    /// <summary>
    /// 查看宝箱当前花费钱和积分
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewMall(HttpCommand.success actionCallback)
    {
        string actionName = "viewMall";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 翻宝箱
    /// </summary>
    /// <param name="id"></param>
    /// <param name="actionCallback"></param>
    public static void turnOver(string id, HttpCommand.success actionCallback)
    {
        string actionName = "turnOver";
        string param = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 翻宝箱10次
    /// </summary>
    /// <param name="id"></param>
    /// <param name="actionCallback"></param>
    public static void turnOverTenTimes(string id, HttpCommand.success actionCallback)
    {
        // Same fragment as turnOver: id "3" sends "&id=3", but under the action name
        // "turnOverTenTimes".
        string actionName = "turnOverTenTimes";
        string param = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 翻机甲宝箱
    /// </summary>
    /// <param name="id"></param>
    /// <param name="actionCallback"></param>
    public static void turnOverMechChest(string id, HttpCommand.success actionCallback)
    {
        string actionName = "turnOverMechChest";
        string param = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }
}
