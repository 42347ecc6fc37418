/// <summary>
/// Sends the promotion requests: the current list, one promotion, prize and chest claims, the
/// lucky-draw ranking and the growth plan purchase. Each goes through HttpCommand.getInstance()
/// under the shared action name, with no fail callback.
/// </summary>
public class PromotionAction
{
    private static string action = "PromotionAction";
    /**
    * 返回现阶段活动的PromotionLinkModel列表. viewPromotionList
    */
    public static void viewPromotionList(HttpCommand.success actionCallback)
    {
        string requestAction = "viewPromotionList";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 查看某个活动. viewPromotion
    * @param promLabel promotion的label信息。
    */
    public static void viewPromotion(string label, HttpCommand.success actionCallback)
    {
        string requestAction = "viewPromotion";
        // The parameter is named label but is sent under the key "promLabel". Every
        // promotion-specific call in this class uses that key.
        string requestContent = "&promLabel=" + label;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
     * 领取活动奖励.
     * @param promLabel
     * @param ltLabel 在promLabel活动下，对某个链接的选择.
     */
    public static void takePromotionPrize(string label, string ltLabel, HttpCommand.success actionCallback)
    {
        string requestAction = "takePromotionPrize";
        // promLabel comes first, then ltLabel: "p1" and "l2" give "&promLabel=p1&ltLabel=l2".
        string requestContent = "&promLabel=" + label + "&ltLabel=" + ltLabel;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
     * 查看鸿运抽奖得分排行榜.
     * @param promLabel
     */
    public static void viewLuckyDrawScoreRanking(string promLabel, HttpCommand.success actionCallback)
    {
        string requestAction = "viewLuckyDrawScoreRanking";
        string requestContent = "&promLabel=" + promLabel;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
     * 领取宝箱.
     * @param promLabel
     */
    public static void takePromotionChest(string label, bool tenMod, HttpCommand.success actionCallback)
    {
        string requestAction = "takePromotionChest";
        // tenMod concatenates as "True" or "False", so label "p1" with true sends
        // "&promLabel=p1&tenMod=True".
        string requestContent = "&promLabel=" + label + "&tenMod=" + tenMod;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
     * 购买成长计划
     */
    public static void buyGrowthPlan(HttpCommand.success actionCallback)
    {
        string requestAction = "buyGrowthPlan";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }
}
