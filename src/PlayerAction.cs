/*
 * Builds the player requests: character creation and data loading, purchases, plunder and revenge
 * battles with their result report, monthly login rewards, chat, recharge and profile changes.
 * Each method turns its arguments into a "&key=value" string and sends it with the shared action
 * name through HttpCommand.getInstance(). Only reportPlunderCampaignResult forwards a fail
 * callback; every other method passes null. initData is the one method that reads outside state,
 * adding GameRoot.MID and a version string read from Unity PlayerPrefs. Optional battle and report
 * fields are appended only when non-null.
 */
using System;
using System.Text;
using UnityEngine;

public class PlayerAction
{
    /// <summary>
    /// All player requests go under this action name. Values are appended as given, except the
    /// typed commander name, which is URL encoded so '&amp;' or '=' stay inside the field.
    /// </summary>
    private static string action = "PlayerAction";

    /**
    * 玩家创建角色
    */
    public static void createPlayer(string name, string sex, HttpCommand.success actionCallback)
    {
        string requestAction = "createPlayer";
        // Uri.EscapeDataString throws ArgumentNullException on a null name, so a name is required.
        // A name such as "A&B" is sent as "A%26B", while sex is appended as passed.
        string requestContent = "&name=" + Uri.EscapeDataString(name) + "&sex=" + sex;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 拉取角色数据
    */
    public static void initData(HttpCommand.success actionCallback)
    {
        string requestAction = "initData";
        string requestContent = string.Empty;
        // MID must be non-null because Equals is called on it. When MID equals "0" no mid field is
        // sent; MID "1001" gives "&mid=1001".
        if (!GameRoot.MID.Equals("0"))
        {
            requestContent = "&mid=" + GameRoot.MID;
        }
        // The version field is always appended, so with MID "0" the content begins with "&v=".
        // PlayerPrefs.GetString returns an empty string for a missing key, which leaves "&v=" with
        // no value.
        requestContent += "&v=" + PlayerPrefs.GetString(GameEntry.CurrProgramVersionFlag);
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 玩家第一次获得初始机甲
    */
    public static void gainInitMech(string mechLabel, HttpCommand.success actionCallback)
    {
        string requestAction = "gainInitMech";
        // mechLabel is appended as given, so "m1" gives "&mechLabel=m1".
        string requestContent = "&mechLabel=" + mechLabel;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }    

    /**
    * 更改玩家主体颜色.
    */
    public static void changePlayerColor(string color, HttpCommand.success actionCallback)
    {
        string requestAction = "changePlayerColor";
        string requestContent = "&color=" + color;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 零点更新，花钱添加VIP4服务打工机
    */
    public static void buySCV(HttpCommand.success actionCallback)
    {
        string requestAction = "buySCV";
        // Like the other purchase calls in this class, this sends empty content. The request
        // action name alone selects the purchase, so the client sets no amount or price.
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 查看可侵略的玩家，并创建nextInvadeAblePlayerId.
    */
    public static void viewPlunderAblePlayer(bool searchForNext, HttpCommand.success actionCallback)
    {
        string requestAction = "viewPlunderAblePlayer";
        // A C# bool becomes "True" or "False" when concatenated, so true sends
        // "&searchForNext=True".
        string requestContent = "&searchForNext=" + searchForNext;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 查看某个玩家的委托信息
    */
    public static void visitPlayerManor(string id, HttpCommand.success actionCallback)
    {
        string requestAction = "visitPlayerManor";
        // Sends the same "&id=" field as ManorAction.viewManor, but under this class's action name
        // and request action.
        string requestContent = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 发起机甲战争.
    */
    public static void casPlunderCampaign(string mechIds, string soldierConfigLabels, string commandShipId, string defencerId, HttpCommand.success actionCallback)
    {
        string requestAction = "casPlunderCampaign";
        // The field order is mechIds, soldierConfigLabels, defencerId, then commandShipId only
        // when it is non-null. mechIds "1", labels "s1", defencerId "9" and a null ship give
        // "&mechIds=1&soldierConfigLabels=s1&defencerId=9".
        string requestContent = "&mechIds=" + mechIds + "&soldierConfigLabels=" + soldierConfigLabels + "&defencerId=" + defencerId + (commandShipId != null ? "&commandShipId=" + commandShipId : string.Empty);
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 上报掠夺机甲战争结果
     */
    public static void reportPlunderCampaignResult(string defencerId, string cpgResult, string battleOrderXml, string resourceInfo, string bssInfos, HttpCommand.success actionCallback, HttpCommand.fail failCallback = null)
    {
        string requestAction = "reportPlunderCampaignResult";
        // The resourceInfo parameter is sent under the plural key "resourceInfos". The four
        // leading fields are always present, even when a value is null, which gives an empty
        // field.
        string requestContent = "&defencerId=" + defencerId + "&cpgResult=" + cpgResult + "&battleOrderXml=" + battleOrderXml + "&resourceInfos=" + resourceInfo;
        // bssInfos is optional: a null value leaves the field out, otherwise "&bssInfos=" plus the
        // value is appended last.
        if (bssInfos != null)
        {
            requestContent = requestContent + "&bssInfos=" + bssInfos;
        }
        // The optional failCallback defaults to null and is forwarded as given, so callers of this
        // report can supply their own failure handler.
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, failCallback);
    }

    /*
     * 遍历掠夺战争战报
     */
    public static void viewPlunderCampaignRecordList(HttpCommand.success actionCallback)
    {
        string requestAction = "viewPlunderCampaignRecordList";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 查看复仇目标
     */
    public static void viewRevengeTarget(string cpgRecordId, HttpCommand.success actionCallback)
    {
        string requestAction = "viewRevengeTarget";
        // cpgRecordId is sent alone here; revenge sends the same field together with the attack
        // fields.
        string requestContent = "&cpgRecordId=" + cpgRecordId;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 复仇对方.
     */
    public static void revenge(string mechIds, string soldierConfigLabels, string commandShipId, string cpgRecordId, string defencerId, HttpCommand.success actionCallback)
    {
        string requestAction = "revenge";
        // The layout matches casPlunderCampaign, with cpgRecordId inserted before defencerId.
        // commandShipId is again appended last and only when non-null.
        string requestContent = "&mechIds=" + mechIds + "&soldierConfigLabels=" + soldierConfigLabels + "&cpgRecordId=" + cpgRecordId + "&defencerId=" + defencerId + (commandShipId != null ? "&commandShipId=" + commandShipId : string.Empty);
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 购买精力
     */
    public static void buyStamina(HttpCommand.success actionCallback)
    {
        string requestAction = "buyStamina";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 查看每月登陆奖励
    */
    public static void viewMonthlyRegister(HttpCommand.success actionCallback)
    {
        string requestAction = "viewMonthlyRegister";
        string requestContent = string.Empty;
        // The three monthly login calls send empty content and differ only in the request action
        // name.
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 每月登录奖励进行登录
    */
    public static void registerLoginForReward(HttpCommand.success actionCallback)
    {
        string requestAction = "registerLoginForReward";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /**
    * 补领每月登陆奖励
    */
    public static void replenishRegister(HttpCommand.success actionCallback)
    {
        string requestAction = "replenishRegister";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 聊天监听
     */
    public static void listen(string timestamp, HttpCommand.success actionCallback)
    {
        string requestAction = "listen";
        // timestamp is passed through as a string, so its format is whatever the caller supplies.
        string requestContent = "&timestamp=" + timestamp;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 说话
     */
    public static void talk(string channel, string msg, HttpCommand.success actionCallback)
    {
        string requestAction = "talk";
        // channel comes before msg: channel "1" with msg "hi" gives "&channel=1&msg=hi".
        string requestContent = "&channel=" + channel + "&msg=" + msg;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 充值 返回playerModel
     */
    public static void recharge(string productID, string payment, HttpCommand.success actionCallback)
    {
        string requestAction = "recharge";
        // productID "p1" with payment "x" gives "&productID=p1&payment=x". The result reaches only
        // actionCallback, since no fail callback is passed.
        string requestContent = "&productID=" + productID + "&payment=" + payment;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
    * 删除一个帮助
    */
    public static void removeOneHelp(string helpTag, HttpCommand.success actionCallback)
    {
        string requestAction = "removeOneHelp";
        // helpTag is appended as given under the key "helpTag".
        string requestContent = "&helpTag=" + helpTag;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 遥测次数购买
     */
    public static void buyExploreChance(HttpCommand.success actionCallback)
    {
        string requestAction = "buyExploreChance";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }
    /*
     * 殖民次数购买
     */
    public static void buyPlunderChance(HttpCommand.success actionCallback)
    {
        string requestAction = "buyPlunderChance";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
    * 玩家资源背包
    */
    public static void viewPlayerPackage(HttpCommand.success actionCallback)
    {
        string requestAction = "viewPlayerPackage";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
    * 显示VIP特权信息.
    */
    public static void viewVipServiceInfo(HttpCommand.success actionCallback)
    {
        string requestAction = "viewVipServiceInfo";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
    * 更换头像.
    */
    public static void changeAvatar(string heroId, HttpCommand.success actionCallback)
    {
        string requestAction = "changeAvatar";
        // The avatar is chosen by hero id, so heroId "3" gives "&heroId=3".
        string requestContent = "&heroId=" + heroId;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 赠送免费充值资源
     */
    public static void freeRecharge(HttpCommand.success actionCallback)
    {
        string requestAction = "freeRecharge";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 查看玩家简要信息
     */
    public static void viewPlayerSimple(HttpCommand.success actionCallback)
    {
        string requestAction = "viewPlayerSimple";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 购买金币
     */
    public static void goldPointing(HttpCommand.success actionCallback)
    {
        string requestAction = "goldPointing";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 购买氦气
     */
    public static void buyGas(HttpCommand.success actionCallback)
    {
        string requestAction = "buyGas";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 购买白晶
     */
    public static void buyCrystal(HttpCommand.success actionCallback)
    {
        string requestAction = "buyCrystal";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 资源充值兑换界面
     */
    public static void viewResourceShop(HttpCommand.success actionCallback)
    {
        string requestAction = "viewResourceShop";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
    * 绑定手机号
    */
    public static void bindingPhoneNumber(string phoneNumber, HttpCommand.success actionCallback)
    {
        string requestAction = "bindingPhoneNumber";
        // phoneNumber is appended as passed, so "123" gives "&phoneNumber=123".
        string requestContent = "&phoneNumber=" + phoneNumber;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 选择阵营
     */
    public static void choseSide(string side, HttpCommand.success actionCallback)
    {
        string requestAction = "choseSide";
        // side is sent as given, so side "1" gives "&side=1".
        string requestContent = "&side=" + side;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }
}
