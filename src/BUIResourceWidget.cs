/*
 * Shows opponent and player crystal and gas amounts, read from the BattleManager singleton.
 * BattleUI calls one of the init methods once, then calls refreshForResource on its timer.
 */
using UnityEngine;

public class BUIResourceWidget : MonoBehaviour {
	
	public UIWidget storeWidget;
	public UIWidget oppoWidget;

	public AttributeIcon resourceOppoCrystal;
	public AttributeIcon resourceOppoGas;
	public AttributeIcon resourceStoreCrystal;
	public AttributeIcon resourceStoreGas;

	/// <summary>
	/// Replay mode hides the player store section and sets its width to zero. Only the opponent
	/// section stays visible.
	/// </summary>
	public void initAsReplay() {
		storeWidget.width = 0;
		storeWidget.gameObject.SetActive (false);
		oppoWidget.gameObject.SetActive (true);
		refreshForResource ();
	}
	
	public void initAsNormal() {
		storeWidget.gameObject.SetActive (true);
		oppoWidget.gameObject.SetActive (true);
		refreshForResource ();
	}
	
	public void refreshForResource() {
		// Once the battle status reaches BATTLE_END, the icons stop updating and keep their last
		// values.
		if(BattleManager.getInstance().battle_status >= BattleManager.BATTLE_END) {
			return;
		}
		
		if(resourceOppoCrystal != null) {
			// Opponent icons get no max, so they show a plain number. Store icons pass current and
			// max values. Both use setAmount's default tween.
			resourceOppoCrystal.setAmount (BattleManager.getInstance().resOpponentCurrCrystal);
		}
		
		if(resourceOppoGas != null) {
			resourceOppoGas.setAmount (BattleManager.getInstance().resOpponentCurrGas);
		}
		
		if(resourceStoreCrystal != null) {
			resourceStoreCrystal.setAmount (BattleManager.getInstance().resPlayerCurrCrystal,
			                                BattleManager.getInstance().resPlayerMaxCrystal);
		}
		
		if(resourceStoreGas != null) {
			resourceStoreGas.setAmount (BattleManager.getInstance().resPlayerCurrGas,
			                            BattleManager.getInstance().resPlayerMaxGas);
		}
	}
}
