/*
 * Wraps each alliance operation in a static method that fixes the action name, builds the
 * parameter fragment and hands both to the single HttpCommand instance with the caller's success
 * callback. Nothing is returned, so callers learn the outcome only through that callback. Every
 * method reads the shared static action field, so the handler name lives in one place. No method
 * keeps state between calls, and the order of calls is left to the caller and the server. Methods
 * that need no input send string.Empty as the fragment.
 */
using System;
using UnityEngine;

/// <summary>
/// Static request helpers for the server's "AllianceAction" handler. Each one builds a query
/// fragment of "&amp;key=value" pairs and passes it to HttpCommand.actionRequest with the callback.
/// Values are concatenated as given, except typed text (alliance name, QQ, post), which is URL encoded.
/// </summary>
public class AllianceAction
{
    /// <summary>
    /// Handler name read by every request in this class; changing it redirects all of them at once.
    /// </summary>
    private static string action = "AllianceAction";

    /// <summary>
    /// 查看联盟信息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="actionCallback"></param>
    public static void viewAlliance(string id, HttpCommand.success actionCallback)
    {
        // This overload and the parameterless one below share the "viewAlliance" action name; only
        // this one sends an id.
        string actionName = "viewAlliance";
        // The id is appended unencoded, so id "42" gives "&id=42".
        string param = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查看玩家所属联盟信息
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewAlliance(HttpCommand.success actionCallback)
    {
        string actionName = "viewAlliance";
        // The empty fragment is the only thing that tells this request apart from the id overload
        // above.
        HttpCommand.getInstance().actionRequest(action, actionName, string.Empty, actionCallback);
    }

    /// <summary>
    /// 联盟列表
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void getAllianceList(HttpCommand.success actionCallback)
    {
        string actionName = "getAllianceList";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 创建联盟
    /// </summary>
    /// <param name="allianceName"></param>
    /// <param name="allianceQQ"></param>
    /// <param name="aaType"></param>
    /// <param name="admittanceLevel"></param>
    /// <param name="innerPost"></param>
    /// <param name="actionCallback"></param>
    public static void foundAlliance(string allianceName, string allianceQQ, string aaType, string admittanceLevel, string innerPost, HttpCommand.success actionCallback, string mengZhuLine = "")
    {
        string actionName = "foundAlliance";
        // The encoded name and aaType are always sent. With every optional field empty, name "A B"
        // and aaType "1" give just "&allianceName=A%20B&aaType=1".
        string param = "&allianceName=" + Uri.EscapeDataString(allianceName) + "&aaType=" + aaType;
        // Only an exact empty string leaves this field out.
        if (allianceQQ != string.Empty)
        {
            // The check compares against string.Empty only, so a null allianceQQ gets past it and
            // reaches Uri.EscapeDataString, which throws ArgumentNullException before any request
            // is sent.
            param = param + "&allianceQQ=" + Uri.EscapeDataString(allianceQQ);
        }
        // admittanceLevel is appended without encoding, unlike the QQ and post fields around it.
        if (admittanceLevel != string.Empty)
        {
            param = param + "&admittanceLevel=" + admittanceLevel;
        }
        if (innerPost != string.Empty)
        {
            // innerPost follows the same exact-empty rule, so a null value also throws inside
            // Uri.EscapeDataString.
            param = param + "&innerPost=" + Uri.EscapeDataString(innerPost);
        }
        // Only mengZhuLine uses IsNullOrEmpty, so both null and the default "" leave it out.
        // Callers that skip the optional argument send no mengZhuLine key.
        if (!string.IsNullOrEmpty(mengZhuLine))
        {
            param += "&mengZhuLine=" + Uri.EscapeDataString(mengZhuLine);
        }
        // Keys always appear in the order name, aaType, QQ, level, post, mengZhuLine, whichever
        // optional ones are present.
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 可邀请列表
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void getInviteableList(HttpCommand.success actionCallback)
    {
        string actionName = "getInviteableList";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 邀请民众加入
    /// </summary>
    /// <param name="playerName"></param>
    /// <param name="mailTitle"></param>
    /// <param name="mailContent"></param>
    /// <param name="actionCallback"></param>
    public static void inviteJoin(string playerName, string mailTitle, string mailContent, HttpCommand.success actionCallback)
    {
        string actionName = "inviteJoin";
        // All three values go in unencoded and in this fixed order; none of them is optional.
        string param = "&playerName=" + playerName + "&mailTitle=" + mailTitle + "&mailContent=" + mailContent;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 申请加入
    /// </summary>
    /// <param name="name"></param>
    /// <param name="actionCallback"></param>
    public static void applyForJoin(string name, HttpCommand.success actionCallback)
    {
        string actionName = "applyForJoin";
        // Unlike inviteJoin's playerName, this name is escaped, so "A B" is sent as "&name=A%20B".
        string param = "&name=" + Uri.EscapeDataString(name);
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 退出联盟
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void quitAlliance(HttpCommand.success actionCallback)
    {
        string actionName = "quitAlliance";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 踢出成员
    /// </summary>
    /// <param name="playerId"></param>
    /// <param name="actionCallback"></param>
    public static void expelMember(string playerId, HttpCommand.success actionCallback)
    {
        string actionName = "expelMember";
        // The member is named by playerId, the same key changeMemberAllianceJob uses.
        string param = "&playerId=" + playerId;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 更改联盟信息
    /// </summary>
    /// <param name="allianceQQ"></param>
    /// <param name="innerPost"></param>
    /// <param name="aaType"></param>
    /// <param name="admittanceLevel"></param>
    /// <param name="actionCallback"></param>
    public static void modifyAllianceInfo(string allianceQQ, string innerPost, string aaType, string admittanceLevel, HttpCommand.success actionCallback, string mengZhuLine = "")
    {
        string actionName = "modifyAllianceInfo";
        // Same optional-field rules as foundAlliance, but there is no allianceName. Only aaType is
        // always sent, so a call with every optional value empty sends just "&aaType=2" for aaType
        // "2".
        string param = "&aaType=" + aaType;
        if (allianceQQ != string.Empty)
        {
            // As in foundAlliance, a null allianceQQ or innerPost passes the string.Empty check
            // and throws in Uri.EscapeDataString.
            param = param + "&allianceQQ=" + Uri.EscapeDataString(allianceQQ);
        }
        if (admittanceLevel != string.Empty)
        {
            param = param + "&admittanceLevel=" + admittanceLevel;
        }
        if (innerPost != string.Empty)
        {
            param = param + "&innerPost=" + Uri.EscapeDataString(innerPost);
        }
        if (!string.IsNullOrEmpty(mengZhuLine))
        {
            // A null or omitted mengZhuLine leaves the key out entirely rather than sending it
            // empty.
            param += "&mengZhuLine=" + Uri.EscapeDataString(mengZhuLine);
        }
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 解散联盟
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void disbandAlliance(HttpCommand.success actionCallback)
    {
        string actionName = "disbandAlliance";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查看申请列表
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewApplyListForJoin(HttpCommand.success actionCallback)
    {
        string actionName = "viewApplyListForJoin";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 任命联盟官员
    /// </summary>
    /// <param name="playerId"></param>
    /// <param name="allianceJob"></param>
    /// <param name="actionCallback"></param>
    public static void changeMemberAllianceJob(string playerId, string allianceJob, HttpCommand.success actionCallback)
    {
        string actionName = "changeMemberAllianceJob";
        // Both values are sent unencoded: playerId "7" with allianceJob "2" gives
        // "&playerId=7&allianceJob=2".
        string param = "&playerId=" + playerId + "&allianceJob=" + allianceJob;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 通过编号查找联盟
    /// </summary>
    /// <param name="number"></param>
    /// <param name="actionCallback"></param>
    public static void searchAllianceByNumber(string number, HttpCommand.success actionCallback)
    {
        string actionName = "searchAllianceByNumber";
        // The alliance number is sent as given, with no encoding.
        string param = "&number=" + number;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查看联盟科技列表
    /// </summary>
    /// <param name="number"></param>
    /// <param name="actionCallback"></param>
    public static void viewAllianceTechList(string number, HttpCommand.success actionCallback)
    {
        string actionName = "viewAllianceTechList";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 设置默认研究科技
    /// </summary>
    /// <param name="techId"></param>
    /// <param name="actionCallback"></param>
    public static void appointDefaultResearchTech(string techId, HttpCommand.success actionCallback)
    {
        string actionName = "appointDefaultResearchTech";
        string param = "&techId=" + techId;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 研究联盟科技
    /// </summary>
    /// <param name="techId"></param>
    /// <param name="gas"></param>
    /// <param name="crystal"></param>
    /// <param name="buyLackResource"></param>
    /// <param name="actionCallback"></param>
    public static void researchAllianceTech(string techId, string gas, string crystal, string buyLackResource, HttpCommand.success actionCallback)
    {
        string actionName = "researchAllianceTech";
        // All four values are always present and unencoded. buyLackResource is a string, so
        // whatever text the caller passes is sent as is.
        string param = "&techId=" + techId + "&gas=" + gas + "&crystal=" + crystal + "&buyLackResource=" + buyLackResource;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查询异虫入侵关卡相关信息
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewAllianceZergAtkCampaignBlock(HttpCommand.success actionCallback)
    {
        string actionName = "viewAllianceZergAtkCampaignBlock";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 联盟异虫入侵关卡上报战报
    /// </summary>
    /// <param name="cpgLabel"></param>
    /// <param name="actionCallback"></param>
    public static void reportAllianceZergAtkCampaignResult(string cpgLabel, int passedWaves, string bssInfos, HttpCommand.success actionCallback)
    {
        string actionName = "reportAllianceZergAtkCampaignResult";
        // passedWaves is an int converted by concatenation, so cpgLabel "c1" with 3 waves gives
        // "&cpgLabel=c1&passedWaves=3".
        string param = "&cpgLabel=" + cpgLabel + "&passedWaves=" + passedWaves;
        // Only null leaves bssInfos out; an empty string still adds "&bssInfos=" with no value.
        if (bssInfos != null)
        {
            param += "&bssInfos=" + bssInfos;
        }
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 领取击杀玩家的奖励
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void takeDailyAllianceBssReward(HttpCommand.success actionCallback)
    {
        string actionName = "takeDailyAllianceBssReward";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查看联盟战星舰成员状态
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewMemberArmysInStarShip(HttpCommand.success actionCallback)
    {
        string actionName = "viewMemberArmysInStarShip";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查看联盟战数据
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewAllianceStarWarData(HttpCommand.success actionCallback)
    {
        string actionName = "viewAllianceStarWarData";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查看雇佣工坊
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewAllianceEmploymentMech(HttpCommand.success actionCallback)
    {
        string actionName = "viewAllianceEmploymentMech";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 联盟人加入兵团大战
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void joinStarWar(HttpCommand.success actionCallback)
    {
        string actionName = "joinStarWar";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 选定联盟战阵营
    /// </summary>
    /// <param name="side"></param>
    /// <param name="actionCallback"></param>
    public static void choseSide(string side, HttpCommand.success actionCallback)
    {
        string actionName = "choseSide";
        // side is sent unencoded under the key "side".
        string param = "&side=" + side;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }
}
