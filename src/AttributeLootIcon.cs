/*
 * Small loot icon that shows a player-attribute sprite and an optional count. createSoulStoneIcon
 * creates the AttributeLootIcon component UI under parent and then calls init. init picks the
 * sprite name from the attribute type and sets or hides the count label.
 */
using UnityEngine;
using System;

public class AttributeLootIcon : MonoBehaviour {

    public GameRoot.VOF onClick;

    public UISprite attributeSprite;
    public UILabel countLabel;

	void Update () {
	}

    /// <summary>
    /// parent defaults to null. The icon is only usable after init, and this factory calls it
    /// before returning.
    /// </summary>
    public static AttributeLootIcon createSoulStoneIcon(float amount, PlayerAttribute attributeType, GameObject parent = null)
    {
        AttributeLootIcon soulStoneIcon = UIUtil.createComponentUI("AttributeLootIcon", parent, false, false) as AttributeLootIcon;
        soulStoneIcon.init(amount, attributeType);
        return soulStoneIcon;
    }

    private void init(float amount, PlayerAttribute attributeType)
    {
        String attributeSprite = null;
        // Attribute types without a case here leave the sprite name null.
        switch (attributeType) {
            case PlayerAttribute.CRYSTAL:
                attributeSprite = "crystal";
                break;
            case PlayerAttribute.GAS:
                attributeSprite = "gas";
                break;
            case PlayerAttribute.CREDIT:
                attributeSprite = "diamond";
                break;
            case PlayerAttribute.MONEY:
                attributeSprite = "money";
                break;
            case PlayerAttribute.MECH_TECH_POINT:
                attributeSprite = "mechPoint";
                break;
            case PlayerAttribute.SOLDIER_TECH_POINT:
                attributeSprite = "soldierPoint";
                break;
            case PlayerAttribute.BUILDING_TECH_POINT:
                attributeSprite = "buildingPoint";
                break;
            case PlayerAttribute.EXP:
                attributeSprite = "EXP";
                break;
            case PlayerAttribute.DUEL_TOWER_TOKEN:
                attributeSprite = "jingjibi";
                break;
            case PlayerAttribute.SWEEP_TICKET:
                attributeSprite = "saodangquan";
                break;
            case PlayerAttribute.STAMINA:
                attributeSprite = "stamina";
                break;
            case PlayerAttribute.BURNING_EXPEDITION_TOKEN:
                attributeSprite = "yuanzhengbi";
                break;
            case PlayerAttribute.PLUNDER_TOKEN:
                attributeSprite = "lvduobi";
                break;
            case PlayerAttribute.PLUNDER_TIMES:
                attributeSprite = "lueduoIcon";
                break;
            case PlayerAttribute.ALLIANCE_TOKEN:
                attributeSprite = "gonghuibi";
                break;
        }
        this.attributeSprite.spriteName = attributeSprite;

        // A zero amount hides the label; any other amount is shown truncated toward zero, so 2.7
        // shows "2" and 0.4 shows "0".
        if (amount == 0)
        {
            countLabel.gameObject.SetActive(false);
        }
        else
        {
            countLabel.gameObject.SetActive(true);
            countLabel.text = ((int)amount).ToString();
        }
    }
}
