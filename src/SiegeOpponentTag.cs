/*
 * Shows an opponent's name and level. CreateTag builds the tag through UIUtil.createComponentUI,
 * and init fills both labels and makes them visible.
 */
using UnityEngine;

/**
 * 战锤对手标志类
 **/ 
public class SiegeOpponentTag : MonoBehaviour {
	public UILabel nameLabel ;
	public UILabel levelLabel ;



	public void init(Player opponent) {
		nameLabel.text = opponent.name;
		// The level is shown as an integer followed by StringConstants.LEVEL.
		levelLabel.text = opponent.getPlayerLevelAsInt().ToString() + StringConstants.LEVEL;

		nameLabel.gameObject.SetActive(true);
		levelLabel.gameObject.SetActive(true);
	}

	public static SiegeOpponentTag CreateTag(GameObject parent=null){
		SiegeOpponentTag sop = UIUtil.createComponentUI("SiegeOpponentTag", parent, false, false) as SiegeOpponentTag;
		return sop;
	}
}
