/// <summary>
/// Views a store of a given type, buys goods from a store, and refreshes several stores. Each
/// request goes through HttpCommand.getInstance() under the shared action name, with no fail
/// callback.
/// </summary>
public class StoreAction
{
    private static string action = "StoreAction";
    public static void viewStore(string type, HttpCommand.success actionCallback)
    {
        string requestAction = "viewStore";
        // type is sent as given, so "1" gives "&type=1".
        string requestContent = "&type=" + type;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }
    /*
     * 商店购买
     */
    public static void buyGood(string type, string label, HttpCommand.success actionCallback)
    {
        string requestAction = "buyGood";
        // Sends the same "&type=" field as viewStore, followed by the good's label: type "1" with
        // label "g" gives "&type=1&label=g".
        string requestContent = "&type=" + type + "&label=" + label;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 手动刷新秘密商店
     */
    public static void refreshSecretStoreGoods(HttpCommand.success actionCallback)
    {
        string requestAction = "refreshSecretStoreGoods";
        // The refresh calls take no arguments and send empty content. They differ only in the
        // request action name, which alone fixes the store being refreshed.
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 手动刷新服务商店地块
     */
    public static void refreshAllianceStore(HttpCommand.success actionCallback)
    {
        string requestAction = "refreshAllianceStore";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     *手动刷新兑换点数商店
     */
    public static void refreshBpExchangeStoreGoods(HttpCommand.success actionCallback)
    {
        string requestAction = "refreshBpExchangeStoreGoods";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }

    /*
     * 手动刷新酒馆商店地块
     */
    public static void refreshAccExchangeStoreGoods(HttpCommand.success actionCallback)
    {
        string requestAction = "refreshAccExchangeStoreGoods";
        string requestContent = string.Empty;
        HttpCommand.getInstance().actionRequest(action, requestAction, requestContent, actionCallback, null);
    }
}
