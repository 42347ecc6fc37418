/*
 * A player icon showing avatar sprite, name and one ArmorIcon per mech in starShipArmy, laid out
 * in mechGrid. Clicks are forwarded to onClick with this game object.
 */
using UnityEngine;

public class MechTeamIcon : MonoBehaviour {
	//头像     名字   星甲
	
	public GameRoot.VOF onClick;

	public Player localPlayer;

	public UIGrid mechGrid;

	public UISprite playerTouxiang;

	public UILabel playerName;

	// Use this for initialization
	void Awake () {
			

	}
	
	void Start () {
	
	}
	void Update () {
	}
	public static MechTeamIcon CreateIcon(GameObject parent){
		MechTeamIcon q = UIUtil.createComponentUI("MechTeamIcon",parent,false) as MechTeamIcon;

		return q;
	}
	public void SetData(Player player)
	{
		localPlayer=player;
		disPlay ();
	}
	public void disPlay(){

		if(localPlayer!=null){
			playerTouxiang.spriteName=localPlayer.prefab;

			playerName.text=localPlayer.name;

			if(localPlayer.starShipArmy!=null){
				// Icons are added to mechGrid's existing children, so each disPlay call adds one
				// more per mech.
				for (int i =0; i<localPlayer.starShipArmy.mechList.Length; i++) {
					ArmorIcon ai=ArmorIcon.CreateArmorIcon(mechGrid.gameObject,false,true);
					ai.SetArmorIconData(localPlayer.starShipArmy.mechList[i]);
				}
			}
			mechGrid.Reposition();
		}	
	}
	public void OnClick()
	{
		if(onClick!=null)
			onClick(gameObject);
	}
}
