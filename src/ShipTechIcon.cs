/*
 * Draws one alliance technology on the ship view: its name, level and percent progress, a ring of
 * tick sprites for progress, a line to its target point and, for three skill technologies, the
 * skill's use count. Update rocks the icon with its rotation tween at random intervals. A click
 * opens ShipTechPanel for the same tech.
 */
using UnityEngine;

public class ShipTechIcon : MonoBehaviour 
{
	public TweenRotation tweener;
	public LineRenderer line;
	public UISprite target;
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel processLabel;
	public UIWidget expSprite;
	public UISprite techSkillIcon;
	public UILabel skillAmount;
	private Tech tech;
	private float nextTweener;
	/// <summary>
	/// Degrees between progress ticks; 360 / 5 gives 72 ticks for a full level.
	/// </summary>
	private static readonly float expInterval = 5f;

	public static ShipTechIcon CreateShipTechIcon(Tech tech, GameObject parent = null)
	{
		ShipTechIcon icon = UIUtil.createComponentUI("ShipTechIcon",parent) as ShipTechIcon;
		icon.init(tech);
		return icon;
	}
	
	private void Start()
	{
		// A random first delay keeps icons from all starting their tween together; the int
		// overload gives 0 to 9 seconds.
		nextTweener = Random.Range(0,10);
	}
	
	public void init(Tech tech)
	{
		this.tech = tech;
		nameLabel.text = tech.config.name;
		if(DataStore.currentPlayer.allianceData!=null && DataStore.currentPlayer.allianceData.defaultResearchTechId==tech.getId())
		{
			nameLabel.color = Color.green;
		}
		levelLabel.text = tech.level + StringConstants.LEVEL;
		double process = (tech.exp-tech.expToCurLevel)/(tech.expNextLevel-tech.expToCurLevel);
		processLabel.text = (int)(process*100)+"%";
		// One tick per 5 degrees of progress: progress 0.5 gives 36 ticks, rotated from 0 to 175
		// degrees around the icon's centre.
		int num = (int)(process*360/expInterval);
		for(int i=0;i<num;i++)
		{
			GameObject expIcon = Instantiate(expSprite.gameObject) as GameObject;
			expIcon.transform.parent = transform;
			expIcon.transform.localPosition = Vector3.zero;
			expIcon.transform.localRotation = Quaternion.Euler(0,0,i*expInterval);
		}
		transform.localPosition = new Vector3(tech.config.shipIconX,tech.config.shipIconY);
		// The target is placed relative to the icon, and the line's second point is set to that
		// offset so the line runs from the icon to its target.
		target.transform.localPosition = new Vector3(tech.config.shipIconTargetX-tech.config.shipIconX,tech.config.shipIconTargetY-tech.config.shipIconY);
		line.SetPosition(1, target.transform.localPosition);
		string skillName = null;
		string info = string.Empty;
		switch(tech.config.getLabel())
		{
			case "TC_ALLIANCE_ION_CANNON":
				skillName = "ION_CANNON_TIMES";
				info = DataStore.currentPlayer.ionCannonTimes + "/" + DataStore.gameConfiguration.battleShipSkillLimit;
				break;
			case "TC_ALLIANCE_MISSILE_BOMBING":
				skillName = "MISSILE_BOMBING_TIMES";
				info = DataStore.currentPlayer.missibleBombingTimes + "/" + DataStore.gameConfiguration.battleShipSkillLimit;
				break;
			case "TC_ALLIANCE_MASS_TREATMENT":
				skillName = "MASS_TREATMENT_TIMES";
				info = DataStore.currentPlayer.massTreatmentTimes + "/" + DataStore.gameConfiguration.battleShipSkillLimit;
				break;
			
		}
		if(skillName != null)
		{
			techSkillIcon.gameObject.SetActive(true);
			techSkillIcon.transform.localPosition = target.transform.localPosition;
			techSkillIcon.spriteName = skillName;
			skillAmount.text = info;
			
		}
		else{
			techSkillIcon.gameObject.SetActive(false);
			
		}
	}
	
	private void Update()
	{
		nextTweener -= Time.deltaTime;
		if( nextTweener <= 0 ){
			if( Random.value < 0.5f ){
				tweener.PlayForward();
			}
			else{
				tweener.PlayReverse();
			}
			// The next delay is 2 to 11 seconds.
			nextTweener = 2+Random.Range(0,10);
		}
	}
	
	public void onClick()
	{
		ShipTechPanel panel = UIUtil.createComponentUI("ShipTechPanel",null) as ShipTechPanel;
		panel.init(tech);
	}
}
