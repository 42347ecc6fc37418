/*
 * Buys one item by its label through the "GoodsAction" handler, sending the label unescaped; the
 * outcome arrives only through the callback.
 */
using UnityEngine;

public class GoodsAction
{
    private static string action = "GoodsAction";

    /// <summary>
    /// 购买道具
    /// </summary>
    /// <param name="label"></param>
    /// <param name="actionCallback"></param>
    public static void buyGoods(string label, HttpCommand.success actionCallback)
    {
        string actionName = "buyGoods";
        string param = "&label=" + label;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }
}
