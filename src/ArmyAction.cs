/*
 * Sends one army adjustment to the "ArmyAction" handler, always including type, mechIds and
 * commandShipId as given, even when empty.
 */
using UnityEngine;

public class ArmyAction
{
    private static string action = "ArmyAction";

    public static void adjustArmy(string type, string mechIds, string commandShipId, HttpCommand.success actionCallback)
    {
        string actionName = "adjustArmy";
        string param = "&type=" + type + "&mechIds=" + mechIds + "&commandShipId=" + commandShipId;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }
}
