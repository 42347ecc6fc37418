/*
 * One reward row built from a loot table. SetData stores the table and an optional day and calls
 * refresh, which draws the rewards into the item and money grids through a private LootTableUI and
 * sets the markers. type chooses the marker rules. Type 2 uses monthHighSprite and vipDouble. Type
 * 1 uses yilingqu and the table's first requirement, which also sets kelingqu and starts or stops
 * highLightEff. These public fields must be set before SetData for refresh to use them.
 */
using UnityEngine;
using System;

public class NoticeInfoItem : MonoBehaviour {
    public GameRoot.VOF onClick;
    public UIGrid moneyGrid;//元宝 + 金币
    public UIGrid itemGrid;
    public UILabel name;
    public UISprite highSprite;
    public ParticleSystem highLightEff;
    public UISprite blueCurrent;
    public string promotionLable;
    public bool yilingqu = false;
    public bool kelingqu = false;
    public LootTable localLootTable;
    public UILabel daysLabel;
    public UIDragScrollView dragView;
    public bool monthHighSprite;
    
    public UILabel vipDoubleLabel;
    public int vipDouble ;

    public UISprite yiqiandaoSprite;

    private LootTableUI lootTableui = new LootTableUI();

    public int days = -1;
    public int type = 1;
    public string amendValue = string.Empty;

    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
     
    }
    public static NoticeInfoItem CreateIcon(GameObject parent)
    {
        NoticeInfoItem listItem = UIUtil.createComponentUI("NoticeInfoItem", parent) as NoticeInfoItem;
        return listItem;
    }
    /// <summary>
    /// A day of -1 means no day label. Otherwise the label shows day + 1, so day 0 displays as day
    /// 1 in the DAY_NO_ format.
    /// </summary>
    public void SetData(LootTable l,int day = -1)
    {
        name.text = l.name;
        localLootTable = l;
        if (day != -1)
        {
            days = day;
            daysLabel.text = String.Format(StringConstants.DAY_NO_, days + 1);
        }
        refresh();
    }
    public void refresh()
    {
        if (type == 2)
        {
            if (monthHighSprite)
            {
                highSprite.gameObject.SetActive(true);
            }
            else
            {
                yiqiandaoSprite.gameObject.SetActive(true);
            }
            // vipDouble 3 gives "VIP3" followed by DOUBLE_, and 0 or less leaves the label as it
            // is.
            if(vipDouble>0)
            {
                vipDoubleLabel.text = "VIP"+ vipDouble + StringConstants.DOUBLE_;
            }
        }
        if (localLootTable != null)
        {
            lootTableui.lootSettings = localLootTable.settings;
            lootTableui.lootItems = itemGrid;
            lootTableui.lootLabels = moneyGrid;
            lootTableui.addPressTip = false;
            // amendValue is passed on only when it is non-empty. Otherwise the LootTableUI keeps
            // its own value.
            if(amendValue != string.Empty)
            {
                lootTableui.amendValue = amendValue;
            }
            lootTableui.showLootList(true);
        }
        if (type == 1)
        {
            if (yilingqu)
            {
                yiqiandaoSprite.gameObject.SetActive(true);
            }
            else
            {
                highSprite.gameObject.SetActive(true);
                // Only requirementList[0] counts. When its currentValue reaches value (5 of 5,
                // say), the row becomes kelingqu and the effect starts if it is stopped. Below
                // that, the effect is cleared and stopped if it is playing.
                if(localLootTable.requirementList != null && localLootTable.requirementList[0]!=null)
                {
                    if(localLootTable.requirementList[0].currentValue>= localLootTable.requirementList[0].value)
                    {
                        blueCurrent.gameObject.SetActive(true);
                        kelingqu = true;
                        if(highLightEff.isStopped)
                        highLightEff.Play();
                    }
                    else
                    {
                        if (highLightEff.isPlaying)
                        {
                            highLightEff.Clear();
                            highLightEff.Stop();
                        }
                        
                        kelingqu = false;
                    }
                }
            }
        }
    }

    public void OnClick()
    {
        if (onClick != null)
        {
            onClick(this.gameObject);
        }
    }
}
