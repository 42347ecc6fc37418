/*
 * Sends the parameterless "viewCamps" request to the "CampAction" handler; the reply arrives only
 * through the callback.
 */
using UnityEngine;

public class CampAction
{
    private static string action = "CampAction";

    /// <summary>
    /// 查询体验关
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewCamps(HttpCommand.success actionCallback)
    {
        string actionName = "viewCamps";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }
}
