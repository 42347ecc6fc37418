/*
 * Looks up hero configuration by label through the "HeroConfigAction" handler, sending "&label="
 * plus the raw value; data arrives only via the callback.
 */
using UnityEngine;

public class HeroConfigAction
{
    private static string action = "HeroConfigAction";
    /// <summary>
    /// 查询英雄信息
    /// </summary>
    /// <param name="label"></param>
    /// <param name="actionCallback"></param>
    public static void viewHeroConfig(string label, HttpCommand.success actionCallback)
    {
        string actionName = "viewHeroConfig";
        string param = "&label=" + label;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }
}
