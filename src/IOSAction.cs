/*
 * Reports an in-app purchase to the "IOSAction" handler. The receipt is the only escaped value,
 * and some parameters go under different keys, such as tid under transactionId and deviceName
 * under deviceType.
 */
using System;
using UnityEngine;

public class IOSAction
{
    private const string action = "IOSAction";

    public static void recharge(string bid, string pid, string tid, double rmb, string receipt, string clientTag, string deviceID, string deviceName, HttpCommand.success actionCallback)
    {
        string actionName = "recharge";
        string param = "&transactionId=" + tid;
        param += "&receiptData=" + Uri.EscapeDataString(receipt);
        param += "&bundleId=" + bid;
        param += "&productId=" + pid;
        // rmb is a double formatted by concatenation under the current culture, so 6.0 is sent as
        // "6".
        param += "&rmb=" + rmb;
        param += "&deviceId=" + deviceID;
        param += "&deviceType=" + deviceName;
        param += "&clientTag=" + clientTag;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }
}
