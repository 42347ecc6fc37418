/*
 * Static helpers that send building requests to the "BuildingAction" handler through the shared
 * HttpCommand instance. Each one fixes an action name and builds a "&key=value" fragment from its
 * arguments without any encoding. Several operations have two overloads that share one action
 * name: the shorter form leaves out buyLackResource or freeOneScv, and the longer one sends them.
 * The server therefore receives the same action with or without those keys. Buildings are always
 * addressed by the "id" key, whatever the parameter is called, and results come back only through
 * the success callback.
 */
using UnityEngine;

public class BuildingAction
{
    /// <summary>
    /// Handler name read by every method in this class.
    /// </summary>
    private static string action = "BuildingAction";

    /// <summary>
    /// 查看建筑商店数据
    /// </summary>
    /// <param name="number"></param>
    /// <param name="actionCallback"></param>
    public static void viewBuildingShop(string number, HttpCommand.success actionCallback)
    {
        string actionName = "viewBuildingShop";
        // number is sent raw under the key "number".
        string param = "&number=" + number;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 根据建筑uid查询建筑
    /// </summary>
    /// <param name="id"></param>
    /// <param name="actionCallback"></param>
    public static void viewBuilding(string id, HttpCommand.success actionCallback)
    {
        string actionName = "viewBuilding";
        string param = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 建造新建筑
    /// </summary>
    /// <param name="bcLabel"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="number"></param>
    /// <param name="buyLackResource"></param>
    /// <param name="freeOneScv"></param>
    /// <param name="actionCallback"></param>
    public static void createNewBuilding(string bcLabel, string x, string y, string number, string buyLackResource, string freeOneScv, HttpCommand.success actionCallback)
    {
        string actionName = "createNewBuilding";
        // All six values are always sent in a fixed order. For example, bcLabel "b1", x "3", y
        // "4", number "1" and "false" for both flags give
        // "&bcLabel=b1&x=3&y=4&number=1&buyLackResource=false&freeOneScv=false". Coordinates
        // arrive as strings, so no number formatting happens here.
        string param = "&bcLabel=" + bcLabel + "&x=" + x + "&y=" + y + "&number=" + number + "&buyLackResource=" + buyLackResource + "&freeOneScv=" + freeOneScv;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 升级建筑
    /// </summary>
    /// <param name="id"></param>
    /// <param name="actionCallback"></param>
    public static void levelUpBuilding(string id, HttpCommand.success actionCallback)
    {
        string actionName = "levelUpBuilding";
        // This form sends only the id, so buyLackResource and freeOneScv are missing from the
        // request, not set to a default.
        string param = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 升级建筑 - 新
    /// </summary>
    /// <param name="id"></param>
    /// <param name="buyLackResource"></param>
    /// <param name="freeOneScv"></param>
    /// <param name="actionCallback"></param>
    public static void levelUpBuilding(string id, string buyLackResource, string freeOneScv, HttpCommand.success actionCallback)
    {
        string actionName = "levelUpBuilding";
        // Same action as the one-argument overload. The overload a caller picks decides whether
        // the two extra keys appear.
        string param = "&id=" + id + "&buyLackResource=" + buyLackResource + "&freeOneScv=" + freeOneScv;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 进化建筑
    /// </summary>
    /// <param name="id"></param>
    /// <param name="bcLabel"></param>
    /// <param name="actionCallback"></param>
    public static void advanceBuilding(string id, string bcLabel, HttpCommand.success actionCallback)
    {
        string actionName = "advanceBuilding";
        // This form has no buyLackResource; the overload below appends it after bcLabel.
        string param = "&id=" + id + "&bcLabel=" + bcLabel;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 进化建筑-新
    /// </summary>
    /// <param name="id"></param>
    /// <param name="bcLabel"></param>
    /// <param name="buyLackResource"></param>
    /// <param name="actionCallback"></param>
    public static void advanceBuilding(string id, string bcLabel, string buyLackResource, HttpCommand.success actionCallback)
    {
        string actionName = "advanceBuilding";
        string param = "&id=" + id + "&bcLabel=" + bcLabel + "&buyLackResource=" + buyLackResource;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 移动建筑
    /// </summary>
    /// <param name="id"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="actionCallback"></param>
    public static void moveBuilding(string id, string x, string y, HttpCommand.success actionCallback)
    {
        string actionName = "moveBuilding";
        // x and y are strings appended as given, so any formatting is up to the caller.
        string param = "&id=" + id + "&x=" + x + "&y=" + y;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查看建筑状态
    /// </summary>
    /// <param name="id"></param>
    /// <param name="actionCallback"></param>
    public static void viewBuildingStatus(string id, HttpCommand.success actionCallback)
    {
        string actionName = "viewBuildingStatus";
        string param = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 资源建筑 - 采集资源
    /// </summary>
    /// <param name="id"></param>
    /// <param name="actionCallback"></param>
    public static void gatherResource(string id, HttpCommand.success actionCallback)
    {
        string actionName = "gatherResource";
        string param = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 取消当前操作（升级，进化等）
    /// </summary>
    /// <param name="id"></param>
    /// <param name="actionCallback"></param>
    public static void cancelCurrentOperation(string id, HttpCommand.success actionCallback)
    {
        // Like gatherResource, doneRightAway and viewBuildingStatus, this sends only the building
        // id; the action name alone selects the operation.
        string actionName = "cancelCurrentOperation";
        string param = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 要塞当前操作立即完成
    /// </summary>
    /// <param name="id"></param>
    /// <param name="actionCallback"></param>
    public static void doneRightAway(string id, HttpCommand.success actionCallback)
    {
        string actionName = "doneRightAway";
        string param = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 根据建筑查询科技
    /// </summary>
    /// <param name="id"></param>
    /// <param name="actionCallback"></param>
    public static void viewBuildingTechs(string id, HttpCommand.success actionCallback)
    {
        string actionName = "viewBuildingTechs";
        string param = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 研究建筑科技
    /// </summary>
    /// <param name="id"></param>
    /// <param name="tId"></param>
    /// <param name="actionCallback"></param>
    public static void researchBuildingTech(string id, string tId, HttpCommand.success actionCallback)
    {
        string actionName = "researchBuildingTech";
        // id names the building and tId the tech, so "9" and "t3" give "&id=9&tId=t3".
        string param = "&id=" + id + "&tId=" + tId;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 研究建筑科技 - 新
    /// </summary>
    /// <param name="id"></param>
    /// <param name="tId"></param>
    /// <param name="buyLackResource"></param>
    /// <param name="actionCallback"></param>
    public static void researchBuildingTech(string id, string tId, string buyLackResource, HttpCommand.success actionCallback)
    {
        string actionName = "researchBuildingTech";
        // Same action as the two-value overload, with buyLackResource added last.
        string param = "&id=" + id + "&tId=" + tId + "&buyLackResource=" + buyLackResource;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 要塞专用，设置防守机甲
    /// </summary>
    /// <param name="buildingId"></param>
    /// <param name="mechId"></param>
    /// <param name="actionCallback"></param>
    public static void appointDefenceMech(string buildingId, string mechId, HttpCommand.success actionCallback)
    {
        string actionName = "appointDefenceMech";
        // buildingId goes under "id". mechId is dropped when null or empty, so ("9", "") sends
        // "&id=9" and ("9", "m2") sends "&id=9&mechId=m2".
        string param = "&id=" + buildingId + (string.IsNullOrEmpty(mechId) ? string.Empty : "&mechId=" + mechId);
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    public static void removeBuilding(string buildingId, string buyLackResource, HttpCommand.success actionCallback)
    {
        string actionName = "removeBuilding";
        // Two overloads share "removeBuilding"; this one adds buyLackResource after the id.
        string param = "&id=" + buildingId + "&buyLackResource=" + buyLackResource;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    public static void removeBuilding(string buildingId, HttpCommand.success actionCallback)
    {
        string actionName = "removeBuilding";
        // This overload sends only the id, with no buyLackResource key.
        string param = "&id=" + buildingId;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }
}
