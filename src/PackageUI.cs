/*
 * Inventory window that lists one category of items at a time. Awake finds the currency grids and
 * the exchange button, and Start calls init, which creates three currency counters and asks the
 * server for the package with resultCallBack as the reply. resultCallBack copies the player's
 * accessory, soul stone and material arrays and calls refresh, which clears the grid and rebuilds
 * it for the category held in packageType. The category buttons only set packageType and call
 * refresh. Clicking an icon opens a decompose dialog or a compose prompt, and a finished compose
 * fetches the package again, so the same path rebuilds the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PackageUI : PopFVUI
{
    public int packageType;
    public UIGrid grid;
    private UIGrid huobiGrid;
    private UIGrid huobiGrid2;
    public UIToggle allToggle;
    public Accessory[] accessorys;
    public SoulStone[] soulStones;
    public Material79[] materials;
    public UIScrollBar scrollBar;
    public UIScrollView scrollView;

    private AttributeIcon ptBlueSprint_aIcon;
    private AttributeIcon gjBlueSprint_aIcon;
    private AttributeIcon lingjian_aIcon;

    private UIButton goto_Button;
    /// <summary>
    /// Id of the material picked in composeOnclick, kept until the confirm tip calls composeTip.
    /// </summary>
    private string currentID = string.Empty;
    private List<MissionIcon> iconList;

    private void Awake()
    {
        // Each lookup is by child name; if a child is renamed, FindChild returns null and the
        // GetComponent call throws.
        huobiGrid = transform.FindChild("huobiGrid").GetComponent<UIGrid>();
        huobiGrid2 = transform.FindChild("huobiGrid2").GetComponent<UIGrid>();
        goto_Button = transform.FindChild("duihuanButton").GetComponent<UIButton>();
        EventDelegate.Add(goto_Button.onClick, gotoButton);

        base.Awake();
    }

    // Use this for initialization
    private void Start()
    {
        base.Start();
        UIUtil.extendBg("ArenaBG", true, true);
        init();
    }

    // Update is called once per frame
    private void Update()
    {
        base.Update();
    }

    public void init()
    {
        // refresh sets these counters only when a matching material is present, so a currency the
        // player lacks keeps whatever its icon already shows.
        ptBlueSprint_aIcon = AttributeIcon.CreateAttributeIcon(0, PlayerAttribute.ALL_BLUEPRINT_POINT, huobiGrid.gameObject);
        gjBlueSprint_aIcon = AttributeIcon.CreateAttributeIcon(0, PlayerAttribute.HIGH_ALL_BLUEPRINT_POINT, huobiGrid.gameObject);
        lingjian_aIcon = AttributeIcon.CreateAttributeIcon(0, PlayerAttribute.MECH_PART_POINT, huobiGrid2.gameObject);

        huobiGrid.Reposition();
        huobiGrid2.Reposition();

        allToggle.value = true;
        // The package is fetched each time the window opens, and the list appears only after
        // resultCallBack runs refresh.
        PlayerAction.viewPlayerPackage(resultCallBack);
    }

    public void refresh()
    {
        // Old icons are destroyed before new ones are added; Unity's Destroy takes effect at the
        // end of the frame, and repositionNow asks the grid to lay itself out again.
        scrollView.ResetPosition();
        scrollBar.value = 0;
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            GameObject go = grid.transform.GetChild(i).gameObject;
            UnityEngine.Object.Destroy(go);
            grid.repositionNow = true;
        }
        // Currency bar and exchange button by category: 1 shows the first currency grid, 0 and 3
        // show the second, and 2 hides both grids and the button, so gotoButton cannot be reached
        // for 2.
        if (packageType == 1 || packageType == 3 || packageType == 0)
        {
            if (packageType == 1)
            {
                huobiGrid.gameObject.SetActive(true);
                huobiGrid2.gameObject.SetActive(false);
            }
            else
            {
                huobiGrid.gameObject.SetActive(false);
                huobiGrid2.gameObject.SetActive(true);
            }
            goto_Button.gameObject.SetActive(true);
        }
        else
        {
            huobiGrid.gameObject.SetActive(false);
            huobiGrid2.gameObject.SetActive(false);
            goto_Button.gameObject.SetActive(false);
        }

        // The counters are updated whatever the category, so they are current when the bar is
        // shown; for type 7, only the material with that one label is counted.
        if (materials != null)
        {
            for (int i = 0; i < materials.Length; i++)
            {
                if (materials[i].config.type == 5)//普通
                {
                    ptBlueSprint_aIcon.setAmount(materials[i].count, -1, false);
                }
                else if (materials[i].config.type == 6)//高级
                {
                    gjBlueSprint_aIcon.setAmount(materials[i].count, -1, false);
                }
                else if (materials[i].config.type == 7)//机甲零件
                {
                    if (materials[i].config.getLabel() == "MC_CONSUMABLE_ZHUANG_BEI_LING_JIAN")
                    {
                        lingjian_aIcon.setAmount(materials[i].count, -1, false);
                    }
                }
            }
        }

        if (packageType == 1)
        {
            if (materials != null)
            {
                List<Material79> hecheng1list = new List<Material79>();//合成材料1
                List<Material79> hecheng2list = new List<Material79>();//合成材料2
                List<Material79> materiallist = new List<Material79>();//材料
                List<Material79> alllist = new List<Material79>();
                // Sorting into three lists and appending them in order puts type 8 first in the
                // grid, then type 4, then type 0; other types are dropped.
                for (int i = 0; i < materials.Length; i++)
                {
                    if (materials[i].config.type == 8)//合成材料1
                    {
                        hecheng1list.Add(materials[i]);
                    }
                    else if (materials[i].config.type == 4)//合成材料2
                    {
                        hecheng2list.Add(materials[i]);
                    }
                    else if (materials[i].config.type == 0)//材料
                    {
                        materiallist.Add(materials[i]);
                    }
                }

                alllist.AddRange(hecheng1list);
                alllist.AddRange(hecheng2list);
                alllist.AddRange(materiallist);

                for (int i = 0; i < alllist.Count; i++)
                {
                    if (alllist[i].config.type == 0 || alllist[i].config.type == 4
                        || alllist[i].config.type == 8)
                    {
                        MaterialIcon mi = MaterialIcon.CreateMaterialIcon(grid.gameObject);
                        mi.SetData(alllist[i]);
                        // Types 0 and 4 open the decompose dialog, except the item labelled
                        // MC_BP_SENIOR_TITAN, which gets no click handler; type 8 opens the
                        // compose prompt instead.
                        if (alllist[i].config.type == 0 || alllist[i].config.type == 4)
                        {
                            if (alllist[i].config.getLabel() != "MC_BP_SENIOR_TITAN")
                            {
                                mi.onClick += onClickIcon;
                            }
                        }
                        if (alllist[i].config.type == 8)
                        {
                            mi.onClick += composeOnclick;
                        }
                        // The press tip wraps the name in NGUI colour markup, one colour for types
                        // 4 and 8 and another for type 0, closed by [-].
                        string text = (alllist[i].config.type == 4 || alllist[i].config.type == 6
                            || alllist[i].config.type == 8 ? "[ff00ff]" : "[00ffff]") + alllist[i].config.name + "[-]";
                        TipUtil.createPressTip(mi.gameObject, (text), null);
                        mi.transform.localScale = new Vector3(1.28f, 1.28f, 1);
                    }
                }
            }
        }
        else if (packageType == 0)
        {
            // Category 0 lists accessories whose config type is not 0, and each one opens the
            // decompose dialog on click.
            if (accessorys != null)//雇佣兵穿戴品
            {
                for (int i = 0; i < accessorys.Length; i++)
                {
                    if (accessorys[i].config.type != 0)
                    {
                        AccessoryIcon si = AccessoryIcon.CreateAccessoryIcon(grid.gameObject);
                        si.SetAccessoryIconData(accessorys[i]);
                        si.onClick += onClickIcon;
                        TipUtil.createPressTip(si.gameObject, accessorys[i].config.name, null);
                        si.transform.localScale = new Vector3(1.28f, 1.28f, 1);
                    }
                }
            }
        }
        else if (packageType == 2)
        {
            // Soul stones get no click handler and keep their default scale.
            if (soulStones != null)//宝石
            {
                for (int i = 0; i < soulStones.Length; i++)
                {
                    SoulStoneIcon si = SoulStoneIcon.CreateSoulStoneIcon(grid.gameObject);
                    si.SetSoulStoneIconData(soulStones[i]);
                    TipUtil.createPressTip(si.gameObject, soulStones[i].config.name, null);
                }
            }
        }
        else if (packageType == 3)
        {
            if (materials != null)//材料（包括杂物）
            {
                for (int i = 0; i < materials.Length; i++)
                {
                    // Category 3 shows material types 1, 2, 3 and 7 but leaves out the labelled
                    // part already counted in the currency bar; only type 2 opens the decompose
                    // dialog.
                    if (materials[i].config.type == 1 || materials[i].config.type == 2 || materials[i].config.type == 3 || materials[i].config.type == 7)
                    {
                        if (materials[i].config.getLabel() != "MC_CONSUMABLE_ZHUANG_BEI_LING_JIAN")
                        {
                            MaterialIcon mi = MaterialIcon.CreateMaterialIcon(grid.gameObject);
                            mi.SetData(materials[i]);
                            if (materials[i].config.type == 2)
                            {
                                mi.onClick += onClickIcon;
                            }
                            TipUtil.createPressTip(mi.gameObject, materials[i].config.name, null);
                            mi.transform.localScale = new Vector3(1.28f, 1.28f, 1);
                        }
                    }
                }
            }
        }
        // One final layout pass runs after all icons are added.
        grid.Reposition();
    }

    public void resultCallBack(Result r = null)
    {
        // A null result leaves the cached arrays unchanged but still redraws, so calling
        // resultCallBack with no argument only refreshes.
        if (r != null)
        {
            this.accessorys = DataStore.currentPlayer.accessorys;
            this.soulStones = DataStore.currentPlayer.soulStones;
            this.materials = DataStore.currentPlayer.materials;
        }
        refresh();
    }

    public void onAllButton()
    {
        this.packageType = 0;
        refresh();
    }

    public void onAccessoryButton()
    {
        this.packageType = 1;
        refresh();
    }

    public void onSoulStoneButton()
    {
        this.packageType = 2;
        refresh();
    }

    public void onMaterialButton()
    {
        this.packageType = 3;
        refresh();
    }

    public void gotoButton()
    {
        // Both branches open the store and switch it to a tab: blueprints for category 1,
        // accessories for 0 and 3; category 2 does nothing.
        if (packageType == 1)
        {
            StorePanel panel = (StorePanel)(UIUtil.createComponentUI("StorePanel", null, true, false, null));
            panel.bluePrintButtonOnclick();
        }
        else if (packageType == 3 || packageType == 0)
        {
            StorePanel panel = (StorePanel)(UIUtil.createComponentUI("StorePanel", null, true, false, null));
            panel.accessoryButtonOnclick();
        }
    }

    public void onClickIcon(GameObject gameobj)
    {
        AccessoryIcon acIcon = gameobj.GetComponent<AccessoryIcon>();
        MaterialIcon mcIcon = gameobj.GetComponent<MaterialIcon>();
        if (acIcon != null || mcIcon != null)
        {
            // The dialog gets whichever icon component the clicked object has, plus a
            // back-reference to this window.
            DecomposeUI dc = (DecomposeUI)(UIUtil.createComponentUI("DecomposeUI", null, true, false, null));
            if (acIcon != null)
            {
                dc.setData(acIcon);
            }
            if (mcIcon != null)
            {
                dc.setData(mcIcon);
            }
            dc.packageUI = this;
        }
    }

    public void composeOnclick(GameObject gameobj)
    {
        MaterialIcon mcIcon = gameobj.GetComponent<MaterialIcon>();
        if (mcIcon != null)
        {
            // The id is stored before the count check, so it always names the last clicked
            // material.
            this.currentID = mcIcon.material.getStringId();
            // Example: with composeNeed 10, a count of 10 or more asks for confirmation, while a
            // count of 7 shows the shortage tip with 10 filled into the message.
            if (mcIcon.material.count >= mcIcon.material.config.composeNeed)
            {
                TipUtil.createCommonTip(StringConstants.PACKAGE_COMPOSE, composeTip);
            }
            else
            {
                TipUtil.createInfoTip(StringConstants.replace(StringConstants.PACKAGE_COMPOSE_NOT_ENOUTH, new string[] { mcIcon.material.config.composeNeed.ToString() }));
            }
        }
    }

    public void composeTip()
    {
        // The reply goes to callbackUpdate, which ignores the result and fetches the package
        // again, so refresh shows the new counts.
        ItemAction.composeMaterial(this.currentID, callbackUpdate);
    }

    public void callbackUpdate(Result r)
    {
        PlayerAction.viewPlayerPackage(this.resultCallBack);
    }

    public void fanhui()
    {
        UIUtil.removeUI(gameObject);
    }


}
