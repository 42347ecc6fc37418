/*
 * Shows the player's owned mechs and accessory blueprints in one scroll view, split over four
 * grids. init asks the server for the mech list. resultCallBack stores the player's mechs and the
 * blueprint configs from the reply, then calls refresh. refresh clears every grid, rebuilds the
 * panes and stacks the grids and divider lines vertically by row count. Clicking an owned mech
 * hands off to the manor's mech depot, while clicking a blueprint opens either the build screen or
 * the material pathway screen, depending on whether it can be built.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponsDepotUI : PopFVUI
{
    private ArmorIcon ai;
    public UIScrollView scrollView;
    public UIScrollBar scrollBar;
    public UIGrid grid1;
    public UIGrid grid2;
    public UIGrid grid3;
    public UIGrid grid4;
    public UISprite line;
    public UISprite line2;
    public UISprite line3;
    /// <summary>
    /// Blueprint configs from the last server result; refresh reorders this list so buildable
    /// entries come first.
    /// </summary>
    private List<AccessoryConfig> localAcclist = new List<AccessoryConfig>();
    private int mechCount = 0;
    private int blueCount = 0;
    private int zhujianCount = 0;
    private int superMechCount = 0;
    /// <summary>
    /// Owned mechs from the last Player object in a result; it keeps its previous value when a
    /// result has no Player.
    /// </summary>
    private Mech[] localMech;

    void Awake()
    {
        base.Awake();
        scrollView.ResetPosition();
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
        // The root is divided by the design scale here, and refresh multiplies each grid's scale
        // back up by the same factor.
        transform.localScale = Vector3.one / GameRoot.uiScaleWithDesign;
        UIUtil.extendBg("ArenaBG", true, true);
        init();
    }

    public override void onReview()
    {
        UIUtil.extendBg("ArenaBG", true, true);
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }

    public void init()
    {
        UIUtil.extendBg("ArenaBG", true, true);
        // The request is asynchronous: resultCallBack fills the lists and runs refresh, which
        // shows the divider lines again as needed.
        MechAction.viewPlayerMechList(resultCallBack);
        scrollView.ResetPosition();
        line.gameObject.SetActive(false);
        line2.gameObject.SetActive(false);
        line3.gameObject.SetActive(false);
    }

    public void fanhui()
    {
        UIUtil.removeUI(gameObject);
        ManorManager.getInstance().closeMechDepot();
    }

    /// <summary>
    /// Rebuilds all panes from localMech and localAcclist. GameObject.Destroy only takes effect at
    /// the end of the frame, so childCount stays the same inside each clearing loop and every old
    /// child is reached.
    /// </summary>
    public void refresh()
    {
        scrollView.transform.localPosition = new Vector3(0, 0, 0);
        for (var j = 0; j < grid1.transform.childCount; j++)
        {
            GameObject child = grid1.transform.GetChild(j).gameObject;
            GameObject.Destroy(child);
            grid1.repositionNow = true;
        }
        for (var j = 0; j < grid2.transform.childCount; j++)
        {
            GameObject child = grid2.transform.GetChild(j).gameObject;
            GameObject.Destroy(child);
            grid2.repositionNow = true;
        }
        for (var j = 0; j < grid3.transform.childCount; j++)
        {
            GameObject child = grid3.transform.GetChild(j).gameObject;
            GameObject.Destroy(child);
            grid3.repositionNow = true;
        }
        for (var j = 0; j < grid4.transform.childCount; j++)
        {
            GameObject child = grid4.transform.GetChild(j).gameObject;
            GameObject.Destroy(child);
            grid4.repositionNow = true;
        }
        if (localMech != null)
        {
            mechCount = localMech.Length;

            // Three passes over the same list put support mechs first, then command mechs, then
            // every other type, all into grid1.
            for (int y = 0; y < 3; y++)
            {
                foreach (Mech m in localMech)
                {
                    if (y == 0)
                    {
                        if (m.mechType != (int)Mech.MechTypeEnum.SUPPORT)
                        {
                            continue;
                        }
                    }
                    if (y == 1)
                    {
                        
                        if (m.mechType != (int)Mech.MechTypeEnum.COMMAND)
                        {
                            continue;
                        }
                    }
                    if (y == 2)
                    {
                        
                        if (m.mechType == (int)Mech.MechTypeEnum.COMMAND || m.mechType == (int)Mech.MechTypeEnum.SUPPORT)
                        {
                            continue;
                        }
                    }
                    MechPane mechPane = MechPane.CreateMechPane(grid1.gameObject);
                    mechPane.onClick += onClickArmorIcon;
                    mechPane.init(m);
                }
            }
        }
        // Stable split: an accessory counts as buildable when its first requirement is a
        // MaterialReq that is already met, for example current 5 against value 5. Original order
        // is kept within each group.
        List<AccessoryConfig> canmakelist = new List<AccessoryConfig>();
        List<AccessoryConfig> cannotmakelist = new List<AccessoryConfig>();
        foreach (AccessoryConfig ac in localAcclist)
        {
            MaterialReq mr = (ac as AccessoryConfig).requirementList[0] as MaterialReq;
            if (mr != null && mr.currentValue >= mr.value)
            {
                canmakelist.Add(ac);
            }
            else
            {
                cannotmakelist.Add(ac);
            }
        }
        canmakelist.AddRange(cannotmakelist);
        localAcclist = canmakelist;
        // The three counters drive the layout below; accessories of the boost exchange type go
        // into no grid and no count.
        if (localAcclist.Count > 0)
        {
            zhujianCount = 0;
            superMechCount = 0;
            blueCount = 0;
            for (int i = 0; i < localAcclist.Count; i++)
            {
                if (localAcclist[i].mechType == (int)Mech.MechTypeEnum.COMMAND)
                {
                    zhujianCount++;
                    MechPane mechPane = MechPane.CreateMechPane(grid3.gameObject);
                    mechPane.onClick += onClickBlueprintIcon;
                    mechPane.init(localAcclist[i]);
                }
                else if (localAcclist[i].mechType == (int)Mech.MechTypeEnum.SUPPORT)
                {
                    superMechCount++;
                    MechPane mechPane = MechPane.CreateMechPane(grid2.gameObject);
                    mechPane.onClick += onClickBlueprintIcon;
                    mechPane.init(localAcclist[i]);
                }
                else if (localAcclist[i].type != (int)AccessoryConfig.TypeEnum.BOOST_EXCHANGE_ACC)//爆率改变ACC数据，不需要显示
                {
                    blueCount++;
                    MechPane mechPane = MechPane.CreateMechPane(grid4.gameObject);
                    mechPane.onClick += onClickBlueprintIcon;
                    mechPane.init(localAcclist[i]);
                }
            }
        }
        grid1.Reposition();
        grid1.transform.localScale = Vector3.one * GameRoot.uiScaleWithDesign;
        // Rows per section are count / columns + count % columns, which with two columns is half
        // rounded up: 3 items give 1 + 1 = 2 rows, and 4 items give 2 + 0 = 2.
        int columns = 2;
        float spa = 200f * GameRoot.uiScaleWithDesign;
        // Section offsets are recomputed whenever there is at least one owned mech or blueprint;
        // a missing mech list counts as no mechs.
        int ownedCount = localMech != null ? localMech.Length : 0;
        if (ownedCount > 0 || localAcclist.Count > 0)
        {
            grid2.gameObject.SetActive(superMechCount > 0 ? true : false);
            line.gameObject.SetActive(superMechCount > 0 ? true : false);
            line.transform.localPosition = new Vector3(line.transform.localPosition.x, grid1.transform.localPosition.y - ((ownedCount / columns + ownedCount % columns) * spa + 30), 0);
            grid2.transform.localPosition = new Vector3(grid2.transform.localPosition.x, grid1.transform.localPosition.y - ((ownedCount / columns + ownedCount % columns) * spa + 60), 0);

            grid3.gameObject.SetActive(zhujianCount > 0 ? true : false);
            line2.gameObject.SetActive(zhujianCount > 0 ? true : false);
            // With no support blueprints, the empty grid2 adds no rows: line2 sits at grid2.y and
            // grid3 sits 30 below it, so the command section moves up into that space.
            line2.transform.localPosition = new Vector3(line.transform.localPosition.x, grid2.transform.localPosition.y - ((superMechCount / columns + superMechCount % columns) * spa + (superMechCount > 0 ? 30 : 0)), 0);
            grid3.transform.localPosition = new Vector3(grid2.transform.localPosition.x, grid2.transform.localPosition.y - ((superMechCount / columns + superMechCount % columns) * spa + (superMechCount > 0 ? 60 : 30)), 0);
            // line3 and grid4 are placed whenever this branch runs, even with no other blueprints,
            // since grid4 is not hidden here.
            line3.gameObject.SetActive(true);

            line3.transform.localPosition = new Vector3(line.transform.localPosition.x, grid3.transform.localPosition.y - ((zhujianCount / columns + zhujianCount % columns) * spa + (zhujianCount > 0 ? 30 : 0)), 0);
            grid4.transform.localPosition = new Vector3(grid2.transform.localPosition.x, grid3.transform.localPosition.y - ((zhujianCount / columns + zhujianCount % columns) * spa + (zhujianCount > 0 ? 60 : 30)), 0);
        }

        grid2.Reposition();
        grid3.Reposition();
        grid4.Reposition();
        grid2.transform.localScale = Vector3.one * GameRoot.uiScaleWithDesign;
        grid3.transform.localScale = Vector3.one * GameRoot.uiScaleWithDesign;
        grid4.transform.localScale = Vector3.one * GameRoot.uiScaleWithDesign;
        // The scroll view is updated last, once every grid has its final position, layout and
        // scale.
        scrollView.UpdatePosition();

    }
    /// <summary>
    /// Handles the reply to the mech list request: clears the blueprints, keeps the mechs of any
    /// Player object and every AccessoryConfig in result order, then rebuilds the view.
    /// </summary>
    public void resultCallBack(Result r)
    {
        localAcclist.Clear();
        foreach (object o in r.objects)
        {
            Player p = o as Player;
            if (p != null)
            {
                localMech = p.mechs;
            }

            AccessoryConfig ac = o as AccessoryConfig;
            if (ac != null)
            {
                AccessoryConfig acn = o as AccessoryConfig;
                localAcclist.Add(acn);

            }
        }
        refresh();
    }
    /// <summary>
    /// This screen is removed before the depot opens for the clicked mech; WeaponInfo, if it is
    /// found afterward, receives the full owned list.
    /// </summary>
    public void onClickArmorIcon(GameObject gameobj)
    {
        UIUtil.removeUI(gameObject);
        MechPane ai = gameobj.GetComponent<MechPane>();
        if (ai != null)
        {
            ManorManager.getInstance().openMechDepot(ai.mech, false);
            WeaponInfo wi = UIUtil.instance.getFVUIComponent<WeaponInfo>() as WeaponInfo;
            if (wi)
            {
                wi.depotMechList = localMech;
            }
        }
    }
    /// <summary>
    /// Buildable blueprints open AccessoryBuild with a reference back to this screen and load its
    /// config by label. The others open PathwayUI with the first requirement's material and its
    /// current and required amounts, cast to int.
    /// </summary>
    public void onClickBlueprintIcon(GameObject gameobj)
    {
        MechPane ai = gameobj.GetComponent<MechPane>();
        if (ai != null)
        {
            if (ai.canCreate)
            {
                AccessoryBuild ab = UIUtil.createComponentUI("AccessoryBuild") as AccessoryBuild;
                ab.name = "AccessoryBuild";
                ab.weaponsDepotUI = this;
                AccessoryAction.viewAccessoryConfig(ai.config.getLabel(), ab.resultCallBack);
                UIUtil.addBGCB(ab.gameObject, ab.fanhui);
            }
            else
            {
                MaterialReq mr = ai.config.requirementList[0] as MaterialReq;
                if (mr != null)
                {
                    PathwayUI pathwayUI = UIUtil.createComponentUI("PathwayUI") as PathwayUI;
                    pathwayUI.materialLabel = mr.config.getLabel();
                    pathwayUI.localMaterialconfig = mr.config;
                    pathwayUI.localAccconfig = ai.config;
                    pathwayUI.currentvalue = (int)mr.currentValue;
                    pathwayUI.limitvalue = (int)mr.value;
                }
            }
        }
    }
}
