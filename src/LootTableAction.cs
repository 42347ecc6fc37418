/*
 * Fetches loot data by label from the "LootTableAction" handler, sending "&label=" plus the raw
 * value; the reply arrives only via the callback.
 */
using UnityEngine;

public class LootTableAction
{
    private static string action = "LootTableAction";

    /// <summary>
    /// 获取掉落数据
    /// </summary>
    /// <param name="label"></param>
    /// <param name="actionCallback"></param>
    public static void takeLootTableByLabel(string label, HttpCommand.success actionCallback)
    {
        string actionName = "takeLootTableByLabel";
        string param = "&label=" + label;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }
}
