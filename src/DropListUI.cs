/*
 * Shows the rewards of one LootResult: every currency amount goes into its own label as text, and
 * one icon per material, mech, hero, accessory and soul stone is created under the dropItem grid.
 * The work runs once from Start, so lootResult has to be assigned before the object's first frame.
 * Each icon array is read through Length, so all of them must be non-null, though they may be
 * empty.
 */
using UnityEngine;

public class DropListUI : MonoBehaviour {

	public LootResult lootResult;
	
	public UIGrid dropLabel;
	public UIGrid dropItem;
	public UILabel money;
	public UILabel token;
	public UILabel experience;
	public UILabel honor;
	public UILabel stamina;
	public UILabel burningToken;
	public UILabel crystal;
	public UILabel gas;
	// Use this for initialization
	void Start () {
		showDropList();
	}
	
	public void showDropList(){
		// Appending string.Empty turns each numeric amount into its text form.
		money.text = lootResult.moneyLoot + string.Empty;
		token.text = lootResult.burningExpeditionTokenLoot + string.Empty;
		experience.text = lootResult.expLoot + string.Empty;
		honor.text = lootResult.honorLoot + string.Empty;
		stamina.text = lootResult.staminaLoot + string.Empty;
		burningToken.text = lootResult.burningExpeditionTokenLoot + string.Empty;
		crystal.text = lootResult.crystalLoot + string.Empty;
		gas.text = lootResult.gasLoot + string.Empty;
		
		if(lootResult.materialLootResult.Length>0){
			foreach(Material79 material in lootResult.materialLootResult){
				ResourceIcon resourceIcon = ResourceIcon.CreateResourceIcon(dropItem.gameObject);
				resourceIcon.SetData(null, material, 2);
			}		
		}
		if(lootResult.mechLootResult.Length>0){
			foreach(Mech mech in lootResult.mechLootResult){
				ArmorIcon armorIcon = ArmorIcon.CreateArmorIcon(dropItem.gameObject, true, true);
				// Mech icons are resized to 128 by 128 after creation.
				armorIcon.GetComponent<UIWidget>().width = 128;
				armorIcon.GetComponent<UIWidget>().height = 128;
				armorIcon.SetArmorIconData(mech);
			}
		}
		if(lootResult.heroLootResult.Length>0){
			foreach(Hero hero in lootResult.heroLootResult){
				HeroIcon heroIcon = HeroIcon.CreateHeroIcon(dropItem.gameObject);
				heroIcon.SetHeroIconData(hero);
			}
		}
		if(lootResult.accLootResult.Length>0){
			foreach(Accessory acc in lootResult.accLootResult){
				AccessoryIcon accessoryIcon = AccessoryIcon.CreateAccessoryIcon(dropItem.gameObject);
				accessoryIcon.SetAccessoryIconData(acc, null);
			}		
		}
		if(lootResult.soulStoneLootResult.Length>0){
			foreach(SoulStone soulStone in lootResult.soulStoneLootResult){
				SoulStoneIcon soulStoneIcon = SoulStoneIcon.CreateSoulStoneIcon(dropItem.gameObject);
				soulStoneIcon.SetSoulStoneIconData(soulStone);
			}		
		}
	}
	public void RemoveUI() {
		// RemoveUI passes this object to UIUtil.removeUI.
		UIUtil.removeUI(gameObject);	
	}
}
