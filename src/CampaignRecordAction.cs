/*
 * Requests one battle record by id from the "CampaignRecordAction" handler, sending the id
 * unescaped after "&id="; the reply arrives only through the callback.
 */
using UnityEngine;

public class CampaignRecordAction
{
    private static string action = "CampaignRecordAction";
    /// <summary>
    /// 查看战报
    /// </summary>
    /// <param name="id"></param>
    /// <param name="actionCallback"></param>
    public static void viewCampaignRecord(string id, HttpCommand.success actionCallback)
    {
        string actionName = "viewCampaignRecord";
        string param = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action,actionName, param, actionCallback);
    }
}
