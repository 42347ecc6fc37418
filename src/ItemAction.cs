/*
 * Sends item requests to the "ItemAction" handler through the shared HttpCommand instance: test
 * items, loot scene lookups by label, and splitting or combining items. All values are appended
 * unescaped, and the reply comes back only through the success callback.
 */
using UnityEngine;

public class ItemAction
{
    private static string action = "ItemAction";

    /// <summary>
    /// 查询获取测试设备
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void getTestItems(HttpCommand.success actionCallback)
    {
        string actionName = "getTestItems";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查看大富翁战魂掉落关相关信息
    /// </summary>
    /// <param name="label"></param>
    /// <param name="actionCallback"></param>
    public static void viewSoulStoneLootScene(string label, HttpCommand.success actionCallback)
    {
        string actionName = "viewSoulStoneLootScene";
        // viewSoulStoneLootScene and viewMaterialLootScene send the same "&label=" fragment and
        // differ only in action name.
        string param = "&label=" + label;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查看材料掉落场景
    /// </summary>
    /// <param name="label"></param>
    /// <param name="actionCallback"></param>
    public static void viewMaterialLootScene(string label, HttpCommand.success actionCallback)
    {
        string actionName = "viewMaterialLootScene";
        string param = "&label=" + label;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 分解物品
    /// </summary>
    /// <param name="id"></param>
    /// <param name="number"></param>
    /// <param name="actionCallback"></param>
    public static void decomposeItem(string id, string number, HttpCommand.success actionCallback)
    {
        string actionName = "decomposeItem";
        // Both values are always sent: id "i5" with number "3" gives "&id=i5&number=3".
        string param = "&id=" + id + "&number=" + number;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 材料合成
    /// </summary>
    /// <param name="id"></param>
    /// <param name="actionCallback"></param>
    public static void composeMaterial(string id, HttpCommand.success actionCallback)
    {
        string actionName = "composeMaterial";
        // The parameter is id but the key is materialId, so "m7" goes out as "&materialId=m7".
        string param = "&materialId=" + id;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }
}
