/*
 * Sends two parameterless view requests to the "GalaxyAction" handler. Both pass an empty fragment
 * and return data only through the callback.
 */
using UnityEngine;

public class GalaxyAction
{
    /// <summary>
    /// Handler name shared by both requests in this class.
    /// </summary>
    private static string action = "GalaxyAction";

    /// <summary>
    /// 查看银河快速生产设施
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewGalaxyBase(HttpCommand.success actionCallback)
    {
        string actionName = "viewGalaxyBase";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查看银河快速生产详情
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewGalaxyDetail(HttpCommand.success actionCallback)
    {
        string actionName = "viewGalaxyDetail";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }
}
