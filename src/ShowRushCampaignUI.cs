/*
 * Shows the LootResult entries of a Result as icons added to a grid one at a time: setShowRushData
 * collects them and starts a repeating timer, and each showRushList tick adds the next icon until
 * all are shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowRushCampaignUI : PopFVUI
{
    public UIGrid grid;
    public UIScrollBar scrollbar;
    public UIScrollView scrollview;
    /// <summary>
    /// Index of the next entry to show, which is also how many icons exist.
    /// </summary>
    int count = 0;
    List<LootResult> list=new List<LootResult>();
    private void Awake()
    {              
        base.Awake();
    }

    void Start()
    {
        base.Start();
        init();
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }
    public void init()
    {

    }
    public void setShowRushData(Result r=null)
    {
        if (r != null)
        {
            object[] objs = r.objects;
            for (int i = 0; i < objs.Length; i++)
            {
                LootResult res = objs[i] as LootResult;
                if (res != null) {
                    list.Add(res);
                }
            }
            // First tick after 0.3 s, then every 0.5 s, so five entries are all shown by 2.3 s.
            InvokeRepeating("showRushList",0.3f,0.5f);
        }
    }
    public void showRushList()
    {
        if (list.Count != 0 && list.Count != count)
        {
            RushCampaignIcon icon = RushCampaignIcon.CreateIcon(grid.gameObject, false);
            // The rank passed to the icon is 1-based.
            icon.SetData(list[count], count + 1);
            grid.Reposition();
            count++;
        }
        else {
            CancelInvoke();
        }
    }
    public void resultCallBack(Result r = null)
    {
        if (r != null)
        {
        }
        refresh();
    }
    public void refresh()
    {
    }
    public void fanhui()
    {
        UIUtil.removeUI(gameObject, (UITweener)null, false);
    }
}
