/// <summary>
/// Builds the star war requests: viewing and joining the war, warping between solar systems, and
/// starting and reporting campaigns against solar systems, rebel planets and cargo ships. It also
/// covers gathering resources, rankings and bonuses. Each method builds a "&amp;key=value" string
/// and sends it with the shared action name through HttpCommand.getInstance(), passing null as the
/// fail callback. Each of the three campaign starts has a matching report method that sends
/// cpgResult back. Optional ids such as commandShipId are appended only when they are non-null.
/// </summary>
public class StarWarAction
{
    private static string action = "StarWarAction";

    /**
    * 查看及开启定时事件.
    */
    public static void viewCurrentStarWar(HttpCommand.success actionCallback)
    {
        string requestAction = "viewCurrentStarWar";
        string requestContent = string.Empty;
        // Sends empty content; the request action name alone selects this view.
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 进入群星战场
     */
    public static void joinStarWar(HttpCommand.success actionCallback)
    {
        string requestAction = "joinStarWar";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
    * 个人跃进某个星系.
    */
    public static void individualWarp(string solarId, string fromSolarId, HttpCommand.success actionCallback)
    {
        string requestAction = "individualWarp";
        // solarId "5" with fromSolarId "2" gives "&solarId=5&fromSolarId=2"; both fields are
        // always sent.
        string requestContent = "&solarId=" + solarId + "&fromSolarId=" + fromSolarId;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 逐个攻占个人领地
     */
    public static void startIndividualSolarCampaign(string solarId, string mechIds, string commandShipId, string superMechId, string fromSolarId, HttpCommand.success actionCallback)
    {
        string requestAction = "startIndividualSolarCampaign";
        // The order is solarId, mechIds, commandShipId if non-null, superMechId if non-null, then
        // fromSolarId. solarId "5", mechIds "1", no ship, superMechId "8" and fromSolarId "2" give
        // "&solarId=5&mechIds=1&superMechId=8&fromSolarId=2".
        string requestContent = "&solarId=" + solarId + "&mechIds=" + mechIds + (commandShipId != null ? "&commandShipId=" + commandShipId : string.Empty) + (superMechId != null ? "&superMechId=" + superMechId : string.Empty)  + "&fromSolarId=" + fromSolarId;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /// <summary>
    /// cpgResult is sent first, followed by the damage percent, which is taken as a float rather
    /// than a preformatted string.
    /// </summary>
    public static void reportIndividualSolarCampaignResult(string cpgResult, float battleDamagePercent, HttpCommand.success actionCallback)
    {
        string requestAction = "reportIndividualSolarCampaignResult";
        // The float is formatted with the invariant culture, so 0.5 is always sent as "0.5",
        // whatever the device locale.
        string requestContent = "&cpgResult=" + cpgResult + "&battleDamagePercent=" + battleDamagePercent.ToString(System.Globalization.CultureInfo.InvariantCulture);
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
      * 查看玩家群星战场信息
      */
    public static void viewPlayerStarWarData(HttpCommand.success actionCallback)
    {
        string requestAction = "viewPlayerStarWarData";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
     * 查看星球叛乱信息.
     */
    public static void viewPlanetRebelInfo(string planetLabel, HttpCommand.success actionCallback)
    {
        string requestAction = "viewPlanetRebelInfo";
        // planetLabel is appended as given, so "p" gives "&planetLabel=p".
        string requestContent = "&planetLabel=" + planetLabel;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
     * 逐个攻击星球
     */
    public static void startPlanetRebelCampaign(string planetLabel, string mechIds, string commandShipId, string superMechId, string soldierConfigLabels, HttpCommand.success actionCallback)
    {
        string requestAction = "startPlanetRebelCampaign";
        // soldierConfigLabels precedes the optional commandShipId, which is appended last.
        // planetLabel "p", mechIds "1", labels "s" and no ship give
        // "&planetLabel=p&mechIds=1&soldierConfigLabels=s".
        string requestContent = "&planetLabel=" + planetLabel + "&mechIds=" + mechIds + "&soldierConfigLabels=" + soldierConfigLabels + (commandShipId != null ? "&commandShipId=" + commandShipId : string.Empty);
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }
    public static void reportPlanetRebelCampaignResult(string planetLabel, string cpgResult, string bssInfos, HttpCommand.success actionCallback)
    {
        string requestAction = "reportPlanetRebelCampaignResult";
        // bssInfos is always appended here, unlike in PlayerAction.reportPlunderCampaignResult. A
        // null value goes out as an empty "&bssInfos=" field because C# concatenation treats null
        // as empty.
        string requestContent = "&planetLabel=" + planetLabel + "&cpgResult=" + cpgResult + "&bssInfos=" + bssInfos;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
    * 查看运输船详细信息.
    */
    public static void viewCargoShip(string cargoShipId, HttpCommand.success actionCallback)
    {
        string requestAction = "viewCargoShip";
        // The view call names its key "cargoShipId", while the campaign start and report send
        // "cargoId".
        string requestContent = "&cargoShipId=" + cargoShipId;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 发起抢劫运输船目标
     */
    public static void startRobCargoShipCampaign(string cargoId, string mechIds, string commandShipId, string superMechId, HttpCommand.success actionCallback)
    {
        string requestAction = "startRobCargoShipCampaign";
        // cargoId "4" and mechIds "1" with both optional ids null give "&cargoId=4&mechIds=1".
        // Each optional id, when present, is appended in the order commandShipId, then
        // superMechId.
        string requestContent = "&cargoId=" + cargoId + "&mechIds=" + mechIds + (commandShipId != null ? "&commandShipId=" + commandShipId : string.Empty) + (superMechId != null ? "&superMechId=" + superMechId : string.Empty);
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 汇报抢劫运输船的结果
     */
    public static void reportRobCargoShipCampaignResult(string cargoId, string cpgResult, HttpCommand.success actionCallback)
    {
        string requestAction = "reportRobCargoShipCampaignResult";
        // cargoId "4" with cpgResult "1" gives "&cargoId=4&cpgResult=1".
        string requestContent = "&cargoId=" + cargoId + "&cpgResult=" + cpgResult;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
     * 收取战争资源.
     */
    public static void gatherStarWarResource(HttpCommand.success actionCallback)
    {
        string requestAction = "gatherStarWarResource";
        // Sends empty content, so the client does not say which or how much resource to gather.
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     *查看某个战场的玩家排行榜
     */
    public static void viewStarWarPlayerRanking(string starWarId, HttpCommand.success actionCallback)
    {
        string requestAction = "viewStarWarPlayerRanking";
        // Both ranking calls send the same "&starWarId=" field and differ only in the request
        // action name.
        string requestContent = "&starWarId=" + starWarId;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     *查看某个战场的联盟排行榜
     */
    public static void viewStarWarAllianceRanking(string starWarId, HttpCommand.success actionCallback)
    {
        string requestAction = "viewStarWarAllianceRanking";
        string requestContent = "&starWarId=" + starWarId;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 查看玩家群星之战bonus信息
    */
    public static void viewPlayerStarWarBonus(HttpCommand.success actionCallback)
    {
        string requestAction = "viewPlayerStarWarBonus";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 购买bonus
    */
    public static void buyStarWarBonus(HttpCommand.success actionCallback)
    {
        // Sends empty content, so the client chooses no bonus or amount; the request action name
        // alone selects the purchase.
        string requestAction = "buyStarWarBonus";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 查看星球排行榜奖励
    */
    public static void viewStarWarRewards(HttpCommand.success actionCallback)
    {
        string requestAction = "viewStarWarRewards";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }
}
