/*
 * Shows one mech in the arena: the static factory builds the icon under a parent, then fills level
 * text, portrait sprite and stars from the mech's generation; clicks go to onClick.
 */
using UnityEngine;

public class ArenaMechIcon : MonoBehaviour {
	
	public GameRoot.VVF onClick;
	public UILabel level;
	public UISprite protrait;
	public UISprite[] starList = new UISprite[5];
	
	public void Awake () {
	}
	
	public void OnClick () {
		onClick();
	}
	
	public static void createArenaMechIcon (GameObject parent, Mech mech) {
		ArenaMechIcon armorIcon = UIUtil.createComponentUI ("ArenaMechIcon", parent) as ArenaMechIcon;
		armorIcon.setIconData (mech);
	}
	
	public void setIconData (Mech mech) {
		level.text = "Lv" + mech.level;
		protrait.spriteName = mech.mainBodyPrefab;
		int temp_generation = mech.generation;
		// Generation 3 shows stars 0 to 2 and hides 3 and 4; any generation of 5 or more shows all
		// five.
		for(int i = 0; i < 5; ++i) {
			starList[i].gameObject.SetActive( i < temp_generation);	
		}
	}
}
