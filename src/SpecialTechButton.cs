/*
 * A button for researching one special tech of a building. init stores the tech and building and
 * calls refresh, which also serves as the callback for the research request sent by OnClick.
 * refresh shows the tech as unknown or locked while its tech requirements are unmet. Otherwise it
 * shows either a check mark at the level limit or the research button with an attribute-cost icon
 * coloured by whether the cost is met. The button is disabled whenever the building is
 * researching.
 */
using UnityEngine;

public class SpecialTechButton: MonoBehaviour
{
	public UILabel buttonLabel;
	public UIButton techButton;
	public UILabel descriptionLabel;
	public UILabel reqLabel;
	public UISprite gou;
	public UISprite back1;
	public UISprite back2;
	public UISprite protrait;
	private string tId;
	private TechReq techReq;
	private TechReq techReq2;
	private PlayerAttributeReq playerAttributeReq;
	private PlayerAttributeReq playerAtrributeReq2;
	private bool canOpenSpecialTech;
	
	private Tech childTech;
	private Building building;
	private string techPointName;
	
	public void OnClick ()
	{
		BuildingAction.researchBuildingTech (building.getStringId (),childTech.getStringId (),new HttpCommand.success(refresh));
	}
	
	public static SpecialTechButton createSpecialTechButton(GameObject parent,Tech childTech, Building building)
	{
		SpecialTechButton stb = UIUtil.createComponentUI("SpecialTechButton",parent,false,false) as SpecialTechButton;
		stb.init(childTech, building);
		return stb;
	}

	
	public void init(Tech childTech, Building building)
	{
		this.childTech = childTech;
		this.building = building;
		refresh();
	}
	
	public void refresh(Result result = null)
	{
		tId = childTech.getStringId ();
		TechConfig config = childTech.config;
		
		buttonLabel.text = config.name;
		
		canOpenSpecialTech = false;
		
		protrait.spriteName = config.getLabel();
		protrait.color = Color.gray;
		
		
		// Requirements are read by position: three means two tech requirements then one attribute,
		// and two means one tech then one attribute. Other lengths leave the fields as they were,
		// and fields not assigned keep values from earlier calls.
		if(childTech.config.requirementList.Length==3)
		{
			techReq = childTech.config.requirementList[0] as TechReq;
			techReq2 = childTech.config.requirementList[1] as TechReq;
			playerAttributeReq = childTech.config.requirementList[2] as PlayerAttributeReq;
			
		}else if(childTech.config.requirementList.Length==2)
		{
			techReq = childTech.config.requirementList[0] as TechReq;
			playerAttributeReq = childTech.config.requirementList[1] as PlayerAttributeReq;
		}
		
		// A second tech requirement below 1 hides the tech's name as "???". Failing only the first
		// shows the required tech's name and level, e.g. level 5.
		if( techReq2!= null && techReq2.currentValue <1)
		{
			techButton.isEnabled = false;
			buttonLabel.text = "???";
			descriptionLabel.text = StringConstants.UNKNOWN_TECHNOLOGY;
		}else if(techReq.currentValue <techReq.value)
		{
			techButton.isEnabled = false;
			descriptionLabel.text =  string.Format( StringConstants.NEED_LEVEL, techReq.techConfig.name, techReq.value);
		}else
		{
			canOpenSpecialTech = true;
		}
		
		if(canOpenSpecialTech == true)
		{
			descriptionLabel.text = childTech.config.info;
			protrait.color = Color.white;
			if(childTech.level == config.levelLimit)
			{
				back1.enabled = true;
				back2.enabled = false;
				techButton.gameObject.SetActive(false);
				gou.gameObject.SetActive(true);
			}else
			{
				back1.enabled = false;
				back2.enabled = true;
				techButton.gameObject.SetActive(true);
				// Each refresh on a tech below its limit creates another AttributeIcon under this
				// object at the same fixed position.
				AttributeIcon icon = AttributeIcon.CreateAttributeIcon((float)playerAttributeReq.value, (PlayerAttribute)playerAttributeReq.paType, transform.gameObject, 0);
				string label1 = StringConstants.PLAYER_ATTRIBUTE_NAME[playerAttributeReq.paType + 1];
				TipUtil.createPressTip(icon.gameObject, label1, null, "top");
				icon.transform.localPosition = new Vector3(106, 40, 0);
				UILabel valueLabel = icon.GetComponentInChildren<UILabel>();
				// The button is enabled only when the attribute is met; the building-status check
				// below can still disable it.
				if (playerAttributeReq.currentValue < playerAttributeReq.value)
				{
					valueLabel.color = Color.red;
					techButton.isEnabled = false;
				}else
				{
					valueLabel.color = Color.green;
					techButton.isEnabled = true;
				}
			}
			
		}else
		{
			back1.enabled = false;
			back2.enabled = true;
			techButton.gameObject.SetActive(false);
		}
		
		if(building.getBuildingStatus() == BuildingStatus.TECH_RESERCHING)
		{
			techButton.isEnabled = false;
		}
		
	}
	
	
}
