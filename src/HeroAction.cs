/*
 * Sends hero queries and upgrades to the "HeroAction" handler through the shared HttpCommand
 * instance. viewHero, breakthrough and levelUp all send the same "&id=" fragment and differ only
 * by action name. viewHeroLootScene names a hero type by heroConfigLabel instead of an id. Values
 * are passed unescaped, and parameterless calls send an empty fragment.
 */
using UnityEngine;

public class HeroAction
{
    /// <summary>
    /// Handler name read by all six requests in this class.
    /// </summary>
    private static string action = "HeroAction";

    /// <summary>
    /// 查询英雄列表
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void viewHeroList(HttpCommand.success actionCallback)
    {
        string actionName = "viewHeroList";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 查询具体英雄
    /// </summary>
    /// <param name="id"></param>
    /// <param name="actionCallback"></param>
    public static void viewHero(string id, HttpCommand.success actionCallback)
    {
        string actionName = "viewHero";
        string param = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 英雄掉落场景
    /// </summary>
    /// <param name="heroConfigLabel"></param>
    /// <param name="actionCallback"></param>
    public static void viewHeroLootScene(string heroConfigLabel, HttpCommand.success actionCallback)
    {
        string actionName = "viewHeroLootScene";
        // The key here is heroConfigLabel, not label as in HeroConfigAction.viewHeroConfig.
        string param = "&heroConfigLabel=" + heroConfigLabel;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 获取测试英雄
    /// </summary>
    /// <param name="actionCallback"></param>
    public static void getTestHeroes(HttpCommand.success actionCallback)
    {
        string actionName = "getTestHeroes";
        string param = string.Empty;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 突破英雄
    /// </summary>
    /// <param name="id"></param>
    /// <param name="actionCallback"></param>
    public static void breakthrough(string id, HttpCommand.success actionCallback)
    {
        string actionName = "breakthrough";
        // id "h1" sends "&id=h1" under "breakthrough"; levelUp below builds the identical
        // fragment.
        string param = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }

    /// <summary>
    /// 升级英雄
    /// </summary>
    /// <param name="id"></param>
    /// <param name="actionCallback"></param>
    public static void levelUp(string id, HttpCommand.success actionCallback)
    {
        string actionName = "levelUp";
        string param = "&id=" + id;
        HttpCommand.getInstance().actionRequest(action, actionName, param, actionCallback);
    }
}
