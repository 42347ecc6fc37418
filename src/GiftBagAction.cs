/*
 * Submits a gift code to the "GiftBagAction" handler. The code is appended unescaped after
 * "&activationCode=", so it reaches the request exactly as passed.
 */
using UnityEngine;

public class GiftBagAction
{
    private static string action = "GiftBagAction";

    /// <summary>
    /// 使用兑换码激活礼包
    /// </summary>
    /// <param name="activationCode"></param>
    /// <param name="actionCallback"></param>
    public static void activateGiftCode(string activationCode, HttpCommand.success actionCallback)
    {
        string actionName = "activateGiftCode";
        string param = "&activationCode=" + activationCode;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }
}
