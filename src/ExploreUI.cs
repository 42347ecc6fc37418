/*
 * Starts an explore request when the component starts, and shows the loot that comes back. Each
 * LootResult among the returned objects is laid out into the two grids, and fanhui removes this
 * view's game object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 暴风城大厅游荡场景UI
/// </summary>
public class ExploreUI:PopFVUI
{
    public UIGrid grid;
    public UIGrid labelgrid;

    private LootResult localLootResult;
    private List<DataObject> iconlist = new List<DataObject>();

	void Awake()
	{
        base.Awake();
    }

	// Use this for initialization
	void Start ()
	{
        base.Start();
        init();
	}

	// Update is called once per frame
	void Update () {
        base.Update();
	}

    /// <summary>
    /// 初始化
    /// </summary>
    public void init()
    {
        CampaignAction.explore(resultCallBack);       
    }

    public void resultCallBack(Result r = null)
    {
        if(r != null)
        {
            for(int i = 0 ; i < r.objects.Length ; i ++)
            {
                // Overwritten on each pass, so after the loop it holds only the last object's
                // cast, which is null if that object is not a LootResult.
                localLootResult = r.objects[i] as LootResult;
                if (localLootResult != null)
                {
                    UIUtil.processLootResult(localLootResult, labelgrid, grid);
                }
                // Both grids are repositioned on every pass, even for objects that are not loot.
                labelgrid.Reposition();
                grid.Reposition();
            }
        }
        refresh();
    }

    public void refresh()
    {

    }

    public void fanhui()
    {
        UIUtil.removeUI(this.gameObject);
    }
}
