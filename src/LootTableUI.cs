/*
 * Turns an XML loot description into icons. showLootList parses lootSettings with Mono's
 * SecurityParser, visits every grandchild of the root element, and for each one tagged rule
 * switches on its type attribute to build a matching icon. Most money and misc amounts become
 * AttributeIcons in the lootLabels grid; tech points, skills, the alliance token, materials, soul
 * stones, heroes, mechs and accessories go into the lootItems grid. The public fields, set before
 * the call, control tooltips, counts, scaling, depth and an amount override, and showLootList adds
 * icons without removing earlier ones. RemoveUI removes the whole object.
 */
using System;
using UnityEngine;
using System.Security;
using Mono.Xml;

public class LootTableUI : MonoBehaviour {
	
	/// <summary>
	/// XML read by showLootList; null makes the call do nothing. Rules are read only two levels
	/// down, as in root &gt; group &gt; rule.
	/// </summary>
	public string lootSettings;
    public UIGrid lootItems;
    public UIGrid lootLabels;
	
	/// <summary>
	/// Multiplies each icon's base scale: 1.28 for material, hero and accessory icons, 0.915 for
	/// mechs, 1.0 for soul stones, tech points and the alliance token.
	/// </summary>
	public float iconScale = 1;
	/// <summary>
	/// A non-zero value overrides the UIWidget depth of hero icons only.
	/// </summary>
	public int iconDepth;
	/// <summary>
	/// Let only the first tech point rule of each kind add an icon; showLootList sets them and
	/// never clears them, so later calls skip those kinds unless they are reset.
	/// </summary>
	public bool hasTechPointB;
    public bool hasTechPointM;
    public bool hasTechPointS;

    /// <summary>
    /// When false, AttributeIcons get their BoxCollider disabled, while the other icon kinds just
    /// get no tooltip.
    /// </summary>
    public bool addPressTip = true;

    /// <summary>
    /// When false, item, hero, mech and accessory rules ignore their amount attribute and show the
    /// default "1".
    /// </summary>
    public bool showCount = true;

    /// <summary>
    /// Any non-empty value replaces the per-rule amount on item, hero, mech and accessory icons;
    /// money and misc amounts are not affected.
    /// </summary>
    public string amendValue = string.Empty;

	// Use this for initialization
	public void Start () {
		
	}
	
	/// <summary>
	/// withBackground reaches only material and accessory icons.
	/// </summary>
	public void showLootList (bool withBackground = true) {
		
		if(lootSettings == null) return;
		
		string xmla = lootSettings;
		SecurityParser psr = new SecurityParser();
		psr.LoadXml(xmla);		
	
		// The root element; its children are groups whose children are the rules.
		SecurityElement se = psr.ToXml();	
			
		foreach(SecurityElement lvse in se.Children) {
			foreach(SecurityElement lvnode in lvse.Children) {
				string lvName = lvnode.Tag;
				// Elements with other tags are skipped, and unknown type values fall into the
				// empty default case.
				if(lvName == "rule") {
					string lootType = lvnode.Attribute("type");
					// Per-rule defaults reset on every rule: amount "1", invisible empty so the
					// icon shows, and empty color, material type and name.
					string label = null;
					string amount = "1";
					string invisible = string.Empty;
					string color = string.Empty;
					string materialType = string.Empty;
					string name = string.Empty;
					switch(lootType) {
					case "MONEY":
						// MONEY rules keep the currency type and amount on their first child
						// element, while invisible sits on the rule element itself.
						SecurityElement item = lvnode.Children[0] as SecurityElement;
						string moneyType = item.Attribute("type");
						amount = item.Attribute("amount");
						// Attribute returns null when absent, so invisible keeps its empty default
						// and the icon is shown; only the exact value "1" hides it.
						if(lvnode.Attribute("invisible") != null) {
							invisible = lvnode.Attribute("invisible");
						}
						if(invisible != "1") {
							// Each currency maps to a PlayerAttribute and a fixed index into
							// PLAYER_ATTRIBUTE_NAME for the tooltip text, e.g. GAME uses index 6
							// and TOKEN index 9.
							if(moneyType == "GAME") {
								// int.Parse needs amount as an integer string; a missing or
								// non-numeric amount throws and ends the whole listing.
								AttributeIcon icon = AttributeIcon.CreateAttributeIcon(int.Parse(amount), PlayerAttribute.MONEY, lootLabels.gameObject, 0);				
								if(addPressTip) {
									TipUtil.createPressTip(icon.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[6], null, "top");
								}
								else {
									// Without a tooltip the collider is switched off, so the icon
									// stops receiving NGUI input.
									BoxCollider box = icon.GetComponent<BoxCollider>();
									box.enabled = false;
								}
							} else if(moneyType == "TOKEN") {
								AttributeIcon icon2 = AttributeIcon.CreateAttributeIcon(int.Parse(amount),PlayerAttribute.CREDIT, lootLabels.gameObject, 0);				
								if(addPressTip) {
									TipUtil.createPressTip(icon2.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[9], null, "top");
								}
								else {
									BoxCollider box = icon2.GetComponent<BoxCollider>();
									box.enabled = false;
								}
							} else if(moneyType == "DUEL_TOWER_TOKEN") {
								AttributeIcon icon3 = AttributeIcon.CreateAttributeIcon(int.Parse(amount),PlayerAttribute.DUEL_TOWER_TOKEN, lootLabels.gameObject, 0);				
								if(addPressTip) {
									TipUtil.createPressTip(icon3.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[15], null, "top");
								}
								else {
									BoxCollider box = icon3.GetComponent<BoxCollider>();
									box.enabled = false;
								}
							} else if(moneyType == "DUEL_EXPEDITION_TOWER") {
								AttributeIcon icon = AttributeIcon.CreateAttributeIcon(int.Parse(amount),PlayerAttribute.BURNING_EXPEDITION_TOKEN, lootLabels.gameObject, 0);				
								if(addPressTip) {
									TipUtil.createPressTip(icon.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[16], null, "top");
								}
								else {
									BoxCollider box = icon.GetComponent<BoxCollider>();
									box.enabled = false;
								}
							} else if(moneyType == "PLUNDER_TOKEN") {
								AttributeIcon icon = AttributeIcon.CreateAttributeIcon(int.Parse(amount),PlayerAttribute.PLUNDER_TOKEN, lootLabels.gameObject, 0);				
								if(addPressTip) {
									TipUtil.createPressTip(icon.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[17], null, "top");
								}
								else {
									BoxCollider box = icon.GetComponent<BoxCollider>();
									box.enabled = false;
								}
							} else if(moneyType == "ALLIANCE_TOKEN") {
								// Unlike the other currencies, the alliance token ignores amount
								// and passes 0, goes into lootItems as an AttributeLootIcon scaled
								// by iconScale, and keeps its collider when addPressTip is false.
								AttributeLootIcon icon31 = AttributeLootIcon.createSoulStoneIcon(0, PlayerAttribute.ALLIANCE_TOKEN, lootItems.gameObject) as AttributeLootIcon;
								icon31.transform.localScale = new Vector3(iconScale, iconScale, 1.0f);
								if(addPressTip) {
									TipUtil.createPressTip(icon31.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[22], null, "top");
								}
							} else if(moneyType == "STAR_WAR_TOKEN") {
								AttributeIcon icon = AttributeIcon.CreateAttributeIcon(int.Parse(amount),PlayerAttribute.STAR_WAR_TOKEN, lootLabels.gameObject, 0);				
								if(addPressTip) {
									TipUtil.createPressTip(icon.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[26], null, "top");
								}
								else {
									BoxCollider box = icon.GetComponent<BoxCollider>();
									box.enabled = false;
								}
							}
						}						
						break;
					case "MISC":
						// MISC rules follow the MONEY layout, and the child element also supplies
						// a label, which only the skill icons use.
						SecurityElement miscItem = lvnode.Children[0] as SecurityElement;
						string miscType = miscItem.Attribute("type");
						amount = miscItem.Attribute("amount");
						label = miscItem.Attribute("label");
						if(lvnode.Attribute("invisible") != null) {
							invisible = lvnode.Attribute("invisible");
						}
						if(invisible != "1") {
							// Tooltip indices: EXP 1, SWEEP_TICKET 12, STAMINA 7, GAS 14, CRYSTAL
							// 13, PLUNDER_TIMES 21.
							if(miscType == "EXP") {
								AttributeIcon icon = AttributeIcon.CreateAttributeIcon(int.Parse(amount), PlayerAttribute.EXP, lootLabels.gameObject, 0);				
								if(addPressTip) {
									TipUtil.createPressTip(icon.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[1], null, "top");
								}
								else {
									BoxCollider box = icon.GetComponent<BoxCollider>();
									box.enabled = false;
								}
							} else if(miscType == "SWEEP_TICKET") {
								AttributeIcon icon = AttributeIcon.CreateAttributeIcon(int.Parse(amount), PlayerAttribute.SWEEP_TICKET, lootLabels.gameObject, 0);				
								if(addPressTip) {
									TipUtil.createPressTip(icon.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[12], null, "top");
								}
								else {
									BoxCollider box = icon.GetComponent<BoxCollider>();
									box.enabled = false;
								}
							} else if(miscType == "STAMINA") {
								AttributeIcon icon = AttributeIcon.CreateAttributeIcon(int.Parse(amount), PlayerAttribute.STAMINA, lootLabels.gameObject, 0);				
								if(addPressTip) {
									TipUtil.createPressTip(icon.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[7], null, "top");
								}
								else {
									BoxCollider box = icon.GetComponent<BoxCollider>();
									box.enabled = false;
								}
							} else if(miscType == "GAS") {
								AttributeIcon icon = AttributeIcon.CreateAttributeIcon(int.Parse(amount), PlayerAttribute.GAS, lootLabels.gameObject, 0);				
								if(addPressTip) {
									TipUtil.createPressTip(icon.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[14], null, "top");
								}
								else {
									BoxCollider box = icon.GetComponent<BoxCollider>();
									box.enabled = false;
								}
							} else if(miscType == "CRYSTAL") {
								AttributeIcon icon = AttributeIcon.CreateAttributeIcon(int.Parse(amount), PlayerAttribute.CRYSTAL, lootLabels.gameObject, 0);				
								if(addPressTip) {
									TipUtil.createPressTip(icon.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[13], null, "top");
								}
								else {
									BoxCollider box = icon.GetComponent<BoxCollider>();
									box.enabled = false;
								}
							} else if(miscType == "PLUNDER_TIMES") {
								AttributeIcon icon = AttributeIcon.CreateAttributeIcon(int.Parse(amount), PlayerAttribute.PLUNDER_TIMES, lootLabels.gameObject, 0);				
								if(addPressTip) {
									TipUtil.createPressTip(icon.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[21], null, "top");
								}
								else {
									BoxCollider box = icon.GetComponent<BoxCollider>();
									box.enabled = false;
								}
							} else if(miscType == "SOLDIER_TECH_POINT") {
								// The flag is set before the icon is made, so a second
								// SOLDIER_TECH_POINT rule, in this list or a later call, adds
								// nothing; amount is ignored and 0 passed.
								if(!hasTechPointS) {
									hasTechPointS = true;									
									AttributeLootIcon icon = AttributeLootIcon.createSoulStoneIcon(0, PlayerAttribute.SOLDIER_TECH_POINT, lootItems.gameObject) as AttributeLootIcon;
									icon.transform.localScale = new Vector3(iconScale, iconScale, 1.0f);
									if(addPressTip) {
										TipUtil.createPressTip(icon.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[18], null, "top");
									}		
								} 						
							} else if(miscType == "MECH_TECH_POINT") {
								// Same first-only rule as soldier tech points, using hasTechPointM
								// and tooltip index 19.
								if(!hasTechPointM) {
									hasTechPointM = true;
									AttributeLootIcon icon32 = AttributeLootIcon.createSoulStoneIcon(0, PlayerAttribute.MECH_TECH_POINT, lootItems.gameObject) as AttributeLootIcon;
									icon32.transform.localScale = new Vector3(iconScale, iconScale, 1.0f);
									if(addPressTip) {
										TipUtil.createPressTip(icon32.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[19], null, "top");
									}		
								} 						
							} else if(miscType == "BUILDING_TECH_POINT") {
								// Same first-only rule, using hasTechPointB and tooltip index 20.
								if(!hasTechPointB) {
									hasTechPointB = true;
									AttributeLootIcon icon33 = AttributeLootIcon.createSoulStoneIcon(0, PlayerAttribute.BUILDING_TECH_POINT, lootItems.gameObject) as AttributeLootIcon;
									icon33.transform.localScale = new Vector3(iconScale, iconScale, 1.0f);
									if(addPressTip) {
										TipUtil.createPressTip(icon33.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[20], null, "top");
									}		
								} 										
							} else if(miscType == "ION_CANNON_TIMES") {
								// The three skill-count types build the same SkillIcon from the
								// raw amount string and the child's label; only the tooltip index
								// differs (23, 24, 25).
								SkillIcon icon = SkillIcon.CreateSkillIcon(lootItems.gameObject) as SkillIcon;
								icon.SetSkillIconData(amount, label);
								if(addPressTip) {
									TipUtil.createPressTip(icon.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[23], null, "top");
								}
							} else if(miscType == "MISSILE_BOMBING_TIMES") {
								SkillIcon icon = SkillIcon.CreateSkillIcon(lootItems.gameObject) as SkillIcon;
								icon.SetSkillIconData(amount, label);
								if(addPressTip) {
									TipUtil.createPressTip(icon.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[24], null, "top");
								}
							} else if(miscType == "MASS_TREATMENT_TIMES") {
								SkillIcon icon = SkillIcon.CreateSkillIcon(lootItems.gameObject) as SkillIcon;
								icon.SetSkillIconData(amount, label);
								if(addPressTip) {
									TipUtil.createPressTip(icon.gameObject, StringConstants.PLAYER_ATTRIBUTE_NAME[25], null, "top");
								}
							}
						}						
						break;
					case "ITEM_COMPLETE":
						// ITEM_COMPLETE keeps every attribute on the rule element itself;
						// className picks a material or soul stone icon, and any other class name
						// shows nothing.
						string className = lvnode.Attribute("className");						
						string prefabName = lvnode.Attribute("prefab");						
						label = lvnode.Attribute("label");						
						if(showCount) {
							amount = lvnode.Attribute("amount");							
						}
						if(lvnode.Attribute("color") != null) {
							color = lvnode.Attribute("color");
						} else {
							// A missing color becomes "0" so the material branch's int.Parse has a
							// value; a non-numeric color still throws there.
							color = "0";
						}
						if(lvnode.Attribute("invisible") != null) {
							invisible = lvnode.Attribute("invisible");
						}
						if(lvnode.Attribute("Name") != null) {
							name = lvnode.Attribute("Name");
						}
						if(invisible != "1") {
							if(className == "MaterialConfig") {
								if(lvnode.Attribute("materialType") != null) {
									materialType = lvnode.Attribute("materialType");
								}
								if(lvnode.Attribute("Name") != null) {
									name = lvnode.Attribute("Name");
								}
								MaterialIcon icon = MaterialIcon.CreateMaterialIcon(lootItems.gameObject);
								// With amendValue set, e.g. "x2", that text is shown instead of
								// the rule's amount.
								if(amendValue != string.Empty) {
									icon.SetData(amendValue, label, materialType, name, int.Parse(color), withBackground);
								}else {
									icon.SetData(amount, label, materialType, name, int.Parse(color), withBackground);
								}
								// Material icons use base scale 1.28, so iconScale 0.5 gives 0.64.
								icon.transform.localScale = new Vector3( (1.28f * iconScale), (1.28f * iconScale), 1.0f);
								if(addPressTip) {
									// The tooltip shows the Name attribute, which is empty when
									// the rule has none.
									TipUtil.createPressTip(icon.gameObject, name, null, "top");
								}
							} else if(className == "SoulStoneConfig") {
								SoulStoneIcon icon = SoulStoneIcon.CreateSoulStoneIcon(lootItems.gameObject);
								if(amendValue != string.Empty) {
									// Soul stone icons take color as the raw string, with "0" when
									// absent.
									icon.SetSoulStoneIconData(amendValue, prefabName, color, name);
								} else {
									icon.SetSoulStoneIconData(amount, prefabName, color, name);
								}
								icon.transform.localScale = new Vector3( (1.0f * iconScale), (1.0f* iconScale), 1.0f);
								if(addPressTip) {
									TipUtil.createPressTip(icon.gameObject, name, null, "top");
								}
							}
						}						
						break;
					case "HERO" :
						label = lvnode.Attribute("label");						
						if(showCount) {
							amount = lvnode.Attribute("amount");							
						}
						prefabName = lvnode.Attribute("prefab");
						// Unlike ITEM_COMPLETE, a missing color is passed on as null.
						color = lvnode.Attribute("color");
						if(lvnode.Attribute("invisible") != null) {
							invisible = lvnode.Attribute("invisible");
						}
						if(lvnode.Attribute("Name") != null) {
							name = lvnode.Attribute("Name");
						}
						if(invisible != "1") {
							HeroIcon icon = HeroIcon.CreateHeroIcon(lootItems.gameObject);
							if(amendValue != string.Empty) {
								icon.SetHeroIconData(amendValue, prefabName, color, name, label);
							}else {
								icon.SetHeroIconData(amount, prefabName, color, name, label);
							}
							icon.transform.localScale = new Vector3( (1.28f * iconScale), (1.28f * iconScale), 1.0f);
							// The hero highlight sprite is always hidden in loot lists.
							icon.lightSprite.gameObject.SetActive(false);
							if(iconDepth != 0) {
								icon.GetComponent<UIWidget>().depth = iconDepth;
							}
							if(addPressTip) {
								TipUtil.createPressTip(icon.gameObject, name, null, "top");
							}
						}
						break;
					case "MECH" :	
						label = lvnode.Attribute("label");						
						if(showCount) {
							amount = lvnode.Attribute("amount");							
						}
						prefabName = lvnode.Attribute("prefab");
						if(lvnode.Attribute("invisible") != null) {
							invisible = lvnode.Attribute("invisible");
						}
						if(lvnode.Attribute("Name") != null) {
							name = lvnode.Attribute("Name");
						}
						if(invisible != "1") {
							// Mech icons read no color, and their base scale is 0.915.
							ArmorIcon icon = ArmorIcon.CreateArmorIcon(lootItems.gameObject);
							icon.transform.localScale = new Vector3( (0.915f* iconScale), (0.915f* iconScale), 1.0f);
							if(amendValue != string.Empty) {
								icon.SetArmorIconData(amendValue, prefabName, name);
							} else {
								icon.SetArmorIconData(amount, prefabName, name);
							}
							
							if(addPressTip) {
								TipUtil.createPressTip(icon.gameObject, name, null, "top");
							}
						}
						break;
					case "ACCESSORY" :
						label = lvnode.Attribute("label");						
						if(showCount) {
							amount = lvnode.Attribute("amount");							
						}
						// A missing color is passed on as null, as for heroes.
						color = lvnode.Attribute("color");
						if(lvnode.Attribute("Name") != null) {
							name = lvnode.Attribute("Name");
						}
						if(lvnode.Attribute("invisible") != null) {
							invisible = lvnode.Attribute("invisible");
						}
						if(invisible != "1") {
							AccessoryIcon icon = AccessoryIcon.CreateAccessoryIcon(lootItems.gameObject);
							icon.transform.localScale = new Vector3( (1.28f * iconScale), (1.28f * iconScale), 1.0f);							
							if(amendValue != string.Empty) {
								icon.SetAccessoryIconData(amendValue, label, color, name, withBackground);
							} else {
								icon.SetAccessoryIconData(amount, label, color, name, withBackground);
							}
							
							if(addPressTip) {
								TipUtil.createPressTip(icon.gameObject, name, null, "top");
							}
						}
						break;
					default:
						break;
					}
				}
			}			
		}
	}
	
	/// <summary>
	/// Removes this component's whole GameObject along with every icon created under its grids.
	/// </summary>
	public void RemoveUI() {
		UIUtil.removeUI(this.gameObject);
	}
}
