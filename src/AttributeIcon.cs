/*
 * Shows a resource amount on an icon prefab, chosen by attribute type or by icon name. It can also
 * show a maximum, a child slider and a "+N" bonus. The factory overloads build the prefab and then
 * call init or initWithAddAmount. setAmount only stores targets, and Update copies or steps the
 * shown amount toward them. Update rebuilds the text and slider only when the shown amount or the
 * max differs from its target. A max of -1 means no maximum.
 */
using UnityEngine;

public class AttributeIcon : MonoBehaviour {
	public UILabel amountLabel;
	public UILabel maxAmountLabel;
	public UISprite icon;
	float amountValue = 0;
	float maxAmountValue = 0;
	bool tween = false;
	float targetAmountValue = 0;
	float targetMaxAmountValue = 0;

	public static AttributeIcon CreateAttributeIcon(float amount, float maxAmount, GameObject parent = null)
	{
		AttributeIcon r = UIUtil.createComponentUI("AttributeIcon", parent) as AttributeIcon;
		r.init (amount,maxAmount);
		return r;
	}
	
	/// <summary>
	/// Attribute types not listed in this switch leave iconName null. The string overloads then
	/// return null instead of an icon.
	/// </summary>
	public static AttributeIcon CreateAttributeIcon(double amount, PlayerAttribute attributeType, GameObject parent = null, float addAmount = 0)
	{
		string iconName = null;
		switch (attributeType) {
		case PlayerAttribute.CRYSTAL:
			iconName = "CrystalAttributeIcon";
			break;
		case PlayerAttribute.GAS:
			iconName = "GasAttributeIcon";
			break;
		case PlayerAttribute.CREDIT:
			iconName = "CreditAttributeIcon";
			break;
		case PlayerAttribute.MONEY:
			iconName = "MoneyAttributeIcon";
			break;
		case PlayerAttribute.MECH_TECH_POINT:
			iconName = "MechPointAttributeIcon";
			break;
		case PlayerAttribute.SOLDIER_TECH_POINT:
			iconName = "SoldierPointAttributeIcon";
			break;
		case PlayerAttribute.BUILDING_TECH_POINT:
			iconName = "BuildingPointAttributeIcon";
			break;
		case PlayerAttribute.EXP:
			iconName = "EXPAttributeIcon";
			break;
		case PlayerAttribute.DUEL_TOWER_TOKEN:
			iconName = "DuelTowerAttributeIcon";
			break;
		case PlayerAttribute.SWEEP_TICKET:
			iconName = "SweepTicketAttributeIcon";
			break;
		case PlayerAttribute.STAMINA:
			iconName = "StaminaAttributeIcon";
			break;
		case PlayerAttribute.BURNING_EXPEDITION_TOKEN:
			iconName = "BuringExpeditionTokenAttributeIcon";
			break;
		case PlayerAttribute.PLUNDER_TOKEN:
			iconName = "PlunderTokenAttributeIcon";
			break;
		case PlayerAttribute.PLUNDER_TIMES:
			iconName = "PlundertimesAttributeIcon";
			break;
		case PlayerAttribute.ALLIANCE_TOKEN:
			iconName = "AllianceTokenAttributeIcon";
			break;
		case PlayerAttribute.IONCANNON_TIMES:
			iconName = "IonCannonTimesAttributeIcon";
			break;
		case PlayerAttribute.MISSIBLEBOMBING_TIMES:
			iconName = "MissibleBombingTimesAttributeIcon";
			break;
		case PlayerAttribute.MASSTREATMENT_TIMES:
			iconName = "MassTreatmentTimesAttributeIcon";
			break;
		case PlayerAttribute.ALL_BLUEPRINT_POINT:
			iconName = "AllBluePrintAttributeIcon";
			break;
		case PlayerAttribute.HIGH_ALL_BLUEPRINT_POINT:
			iconName = "HighAllBluePrintAttributeIcon";
			break;
		case PlayerAttribute.MECH_PART_POINT:
			iconName = "MechPartAttributeIcon";
			break;
		case PlayerAttribute.STAR_WAR_TOKEN:
			iconName = "StarWarAttributeIcon";
			break;
		}


		// Only a positive addAmount selects the "+N" variant. Zero or a negative value falls back
		// to the plain icon.
		if (addAmount > 0) {
			return CreateAttributeIcon ((float)amount, iconName, addAmount, parent);
		} else {
			return CreateAttributeIcon((float)amount, iconName, parent);
		}
	}

    public static AttributeIcon CreateAttributeIcon(float amount, string iconName, float addAmount, GameObject parent = null)
    {
        if (iconName != null)
        {
            AttributeIcon r = UIUtil.createComponentUI(iconName, parent, false, true, "AttributeIcon") as AttributeIcon;
            r.initWithAddAmount(amount, addAmount);
            return r;
        }

        return null;
    }
    
	/// <summary>
	/// Passing -1 as the max makes Update show the bare amount. Tween is off, so the first Update
	/// simply copies the value in.
	/// </summary>
	public static AttributeIcon CreateAttributeIcon(float amount, string iconName, GameObject parent = null)
	{
		if (iconName != null) {
			AttributeIcon r = UIUtil.createComponentUI (iconName, parent, false, true, "AttributeIcon") as AttributeIcon;
			r.init (amount,-1);
			return r;
		}
		
		return null;
	}
	
	public static AttributeIcon CreatePowerAttributeIcon(float amount, GameObject parent = null)		{
		return CreateAttributeIcon (amount, "PowerAttributeIcon", parent);
	}
	
	/// <summary>
	/// maxAmount defaults to -1, meaning no maximum is shown.
	/// </summary>
	public void init(float amount, float maxAmount = -1)
	{
		setAmount (amount, maxAmount, false);
	}
	
	/// <summary>
	/// Sets the text directly and makes the shown amount equal its target. The max pair is left at
	/// 0 and 0, so Update sees no difference and keeps this "+N" text until setAmount is called
	/// again.
	/// </summary>
	public void initWithAddAmount(float amount, float addAmount) {
		tween = false;
		amountValue = amount;
		targetAmountValue = amount;
		amountLabel.color = Color.white;
		amountLabel.text = (int)amountValue + "[00ee00]+" + (int)addAmount + "[-]";
	}

	/// <summary>
	/// tween defaults to true here. The init path passes false so the value appears at once.
	/// </summary>
	public void setAmount(float amount, float maxAmount = -1, bool tween = true)
	{
		this.tween = tween;
		targetAmountValue = amount;
		targetMaxAmountValue = maxAmount;
	}

	public void setAmountLabelColor(Color c)
	{
		amountLabel.color = c;
	}

	/// <summary>
	/// Update overwrites this color whenever tween is on and a change is being drawn.
	/// </summary>
	public void setSatisfied(bool s){
		if (s) {
			amountLabel.color = Color.green;
		} else {
			amountLabel.color = Color.red;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(amountValue != targetAmountValue || maxAmountValue != targetMaxAmountValue)
		{
			if(tween)
			{
				amountValue = Util.pushTo(amountValue, targetAmountValue, 5, 1);
			}
			else
			{
				amountValue = targetAmountValue;
			}
			maxAmountValue = targetMaxAmountValue;

			// A target max of -1 shows only the amount and skips the slider entirely.
			if(targetMaxAmountValue == -1)
			{
				amountLabel.text = (int)amountValue + "";
			}
			else
			{
				// Without a separate max label, both numbers share one label as "amount/max", e.g.
				// "30/120".
				if(maxAmountLabel == null)
				{
					amountLabel.text = (int)amountValue + "/" + (int)maxAmountValue;
				}
				else
				{
					amountLabel.text = (int)amountValue + "";
					maxAmountLabel.text = (int)maxAmountValue + "";
				}
				UISlider slider = GetComponentInChildren<UISlider>();
				if(slider != null)
				{
					// The fill is amount divided by max, clamped to 1. For example, 30 of 120
					// gives 0.25.
					slider.value = amountValue > maxAmountValue ? 1 : amountValue/maxAmountValue;
				}
			}
			// While tweening, the label is bold yellow until the shown amount reaches the target,
			// then it returns to normal white.
			if(tween)
			{
				if(amountValue != targetAmountValue)
				{
					amountLabel.fontStyle = FontStyle.Bold;
					amountLabel.color = Color.yellow;
				}
				else
				{
					amountLabel.fontStyle = FontStyle.Normal;
					amountLabel.color = Color.white;
				}
			}
		}
	}
}
