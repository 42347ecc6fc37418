/*
 * Draws one list row that shows either an alliance or a player, filling the same labels with
 * different data for each. CreateIcon sets whether clicks are passed on, and SetData stores the
 * value and redraws. refresh picks the mode: a stored alliance wins over a stored player, and with
 * neither the text labels are cleared.
 */
using UnityEngine;

public class AllianceIcon : MonoBehaviour
{
	public GameRoot.VOF onClick;
	public bool responseOnclick;
	public Alliance localAlliance ;
	public UILabel allianceID;
	public UILabel alliancename;
	public UILabel level;
	public UILabel president;
	public UILabel member;
	
	public Player localPlayer;
	public UISprite highlight;
	public UISprite zhenying;
	public AllianceInfoUI infoUI;
	
	
	private void Awake()
	{
	}
	
	private void Start ()
	{
	}
	
	private void Update ()
	{
	
	}

	public static AllianceIcon CreateIcon(GameObject parent, bool response = true){
		AllianceIcon icon = UIUtil.createComponentUI("AllianceIcon", parent ) as AllianceIcon;
		icon.responseOnclick = response;
		return icon;
	}
	

	public void SetData(Alliance alliance)
	{
		// A null argument keeps the alliance stored before but still redraws.
		if(alliance != null)
		{
			localAlliance = alliance;
		}
		refresh();
	}
	public void SetData(Player player)
	{
		if(player != null)
		{
			localPlayer = player;
		}	
		refresh();
	}
	
	public void refresh()
	{
		if( localAlliance != null)
		{
			allianceID.text = localAlliance.number.ToString();
			alliancename.text = localAlliance.name;
			level.text = localAlliance.level.ToString();
			member.text = localAlliance.memberAmount.ToString() + "/"  + localAlliance.memberLimit.ToString() ;
			president.text = localAlliance.leaderName ;
			// The camp marker is only switched on here, never off; the camp side is the index into
			// CAMP_SIDE_ICON.
			if(localAlliance.camp != null)
			{
				zhenying.gameObject.SetActive(true);
				zhenying.spriteName = StringConstants.CAMP_SIDE_ICON[localAlliance.camp.side];
			}
		}
		else if( localPlayer != null)
		{
			// In player mode the labels are reused: the ID label shows the name, president shows
			// plunder cups, member shows contribution and the name label shows the job title.
			allianceID.text = localPlayer.name;
			level.text = localPlayer.level.ToString();
			
			president.text = localPlayer.plunderCup+"";
			if(localPlayer.allianceData != null)
			{
				member.text = localPlayer.allianceData.contribution+"";
			}
			switch(localPlayer.allianceJob)
			{
				case AllianceJob.LEADER:
					alliancename.text = StringConstants.ALLIANCE_LEADER;
					break;
				case AllianceJob.MEMBER:
					alliancename.text = StringConstants.ALLIANCE_MEMBER;
					break;
			
				case AllianceJob.DEPUTY_LEADER:
					alliancename.text = StringConstants.ALLIANCE_DEPUTY_LEADER;
					break;
			}
		}		
		else{
			allianceID.text = string.Empty;
			alliancename.text = string.Empty;
			level.text = string.Empty;
			member.text = string.Empty;
		}
	}
	public void OnClick()
	{
		// onClick must be assigned whenever responseOnclick is true, because it is invoked without
		// a null check.
		if(responseOnclick)
		{
			onClick(gameObject);
		}
	}
}
