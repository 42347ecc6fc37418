/*
 * One entry in a sign-in list. createSignItem spawns it and sets its index and name label.
 * initLootTable draws the table's rewards into itemGrid and shows the collected tip, playing its
 * tweens only when the entry changes from not collected to collected.
 */
using UnityEngine;

public class SignItem : MonoBehaviour {

    int index;
    [SerializeField]
    UILabel itemNameLabel;
    string name;
    public UIGrid itemGrid;

    LootTable localLootTable;

    LootTableUI ltui;

    public UILabel gotTip;

    /// <summary>
    /// This starts as true, so an entry that is collected on its first initLootTable shows the tip
    /// without animation.
    /// </summary>
    bool prizeGot = true;
    public static SignItem createSignItem(int index,string name,Transform parent=null)
    {
        SignItem item = UIUtil.createComponentUI("SignItem", parent != null ? parent.gameObject : null) as SignItem;
        item.index = index;
        item.name = name;
        item.itemNameLabel.text = name;
        return item;
    }

    public void initLootTable(LootTable lootTable,bool got = false)
    {
        if (ltui != null)
        {
            Destroy(ltui.gameObject);
        }
        localLootTable = lootTable;
        ltui = new LootTableUI();
        ltui.lootSettings = localLootTable.settings;
        ltui.lootItems = itemGrid;
        // Items and labels share itemGrid, so both kinds of reward appear in one grid.
        ltui.lootLabels = itemGrid;
        ltui.showLootList(true);

        //加动画
        UITweener[] tweeners = gotTip.GetComponentsInChildren<UITweener>();
        if (got)
        {
            gotTip.gameObject.SetActive(true);
            if (!prizeGot)
            {
                foreach (UITweener tweener in tweeners)
                {
                    tweener.enabled = true;
                    tweener.PlayForward();
                }
            }
            else
            {
                foreach (UITweener tweener in tweeners)
                {
                    tweener.enabled = false;
                }
            }
        }
        else
        {
            gotTip.gameObject.SetActive(false);
        }
        // This is stored last, so the next call compares against the state from this one.
        prizeGot = got;
    }
}
