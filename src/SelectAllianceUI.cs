/*
 * Drives a popup for browsing, viewing, joining and founding alliances. On Start it selects the
 * browse tab and requests the alliance list, and resultCallBack rebuilds the grid of AllianceIcon
 * entries from that list or from a number search. Clicking an icon requests that alliance's
 * details, and viewAllianceCallBack stores them in currentAlliance. The checks in joinButton and
 * the branch in joinCallBack both read currentAlliance. The create tab sends name, admittance
 * type, level limit, info and the QQ field to foundAlliance, and a found closes this popup and
 * opens AllianceInfoUI.
 */
using UnityEngine;


public class SelectAllianceUI : PopFVUI
{
	public UIGrid grid;
	public UISprite rightbg;
	
	/// <summary>
	/// Set by viewAllianceCallBack from the first object of a view result. It stays null until a
	/// clicked icon's view request answers, and joinButton does nothing while it is null.
	/// </summary>
	public Alliance currentAlliance;
	
	public UILabel rightInfo;
	public UILabel inputname;
	public UILabel inputinfo;
	public UILabel inputQQ;
	public UIWidget selectWidget;
	public UIWidget createWidget;
	public UIToggle createToggle;
	public UIToggle selectToggle;
	public UILabel allianceType;
	public UILabel limitLevel;
	public UILabel selectNumber;
	public UILabel limitcondition;
	public UIButton applyBtn;
	
	/// <summary>
	/// Highlight object of the previously clicked icon, kept so the next click can switch it off.
	/// </summary>
	private GameObject lastHighLight;
	//调用Awake
	protected override void Awake ()
	{
		base.Awake ();
	}
	
	// 调用start
	protected override void Start ()
	{
		UIUtil.extendBg("ArenaBG", true, true);
		base.Start ();
		init ();
	}
	
	// 调用update
	protected override void Update ()
	{
		base.Update ();
	}

	
	public void init()
	{
		// The list arrives asynchronously through resultCallBack, so the grid stays empty until
		// the request answers.
		selectToggle.value = true;
		AllianceAction.getAllianceList(new HttpCommand.success(resultCallBack));	
		
		// On the platform this check selects, the QQ input drops validation so any text is
		// accepted. quedingButton then sends that text as the last foundAlliance argument instead
		// of the second.
		if (PlatformManager.isMELVOFEN())
		{
			UIInput input = inputQQ.transform.parent.GetComponent<UIInput>();
			if (input != null)
			{
				input.validation = UIInput.Validation.None;
			}
		}
	}
	
	public void refresh()
	{
		
	}
	
	
	/// <summary>
	/// Shared by the list request and the number search. A null result leaves the grid untouched.
	/// Otherwise every child is destroyed and one icon is built per Alliance in r.objects, skipping
	/// other object types. Unity's Destroy is deferred to the end of the frame, so childCount stays
	/// fixed during the loop and each index stays valid.
	/// </summary>
	public void resultCallBack(Result r = null)
	{
		if(r!=null)
		{
			for(int i=0;i<grid.transform.childCount;i++)
			{
				GameObject tempGameobject = grid.transform.GetChild(i).gameObject;
				Destroy(tempGameobject);
				grid.repositionNow = true;
			}
			object[] objects = r.objects;
			foreach(object obj in objects)
			{
				Alliance a = obj as Alliance;
				
				if(a!=null)
				{
					AllianceIcon icon = AllianceIcon.CreateIcon(grid.gameObject,true);
					icon.SetData(a);
					// Clicks go to onClickAllianceIcon, which reads the alliance stored on the
					// icon.
					icon.onClick += onClickAllianceIcon;
				}
			}
			grid.Reposition();
		}
		refresh();
	}
	
	/// <summary>
	/// Sends the view request, then turns this icon's highlight on and the previous one off.
	/// Clicking the same icon twice turns its highlight on and then off again, because
	/// lastHighLight is that same object.
	/// </summary>
	public void onClickAllianceIcon(GameObject gb)
	{
		AllianceIcon icon = gb.GetComponent<AllianceIcon>();
		AllianceAction.viewAlliance(icon.localAlliance.getStringId(), new HttpCommand.success(viewAllianceCallBack));
		icon.highlight.gameObject.SetActive(true);
		if(lastHighLight!=null)
		{
			lastHighLight.SetActive(false);
		}
		lastHighLight = icon.highlight.gameObject;
	}
	
	/// <summary>
	/// A first object that is not an Alliance sets currentAlliance to null. A null result keeps the
	/// earlier alliance, and the right panel is shown in both cases.
	/// </summary>
	public void viewAllianceCallBack(Result r)
	{
		if(r!=null)
		{
			object[] objects = r.objects;
			currentAlliance = objects[0] as Alliance;
		}
		rightbg.gameObject.SetActive(true);
		displayRightInfo();
	}
	
	/// <summary>
	/// Admittance type 0 shows APPLY_IN, and type 1 shows the level text followed by
	/// admittanceLevel, e.g. "…30". Type 2 shows ACCEPT_NO_ONE, and any other value leaves
	/// limitcondition unchanged.
	/// </summary>
	public void displayRightInfo()
	{
		if(currentAlliance !=null)
		{
			rightInfo.text = currentAlliance.innerPost;
			if(currentAlliance.allianceAdmittanceType ==0)
			{
				limitcondition.text = StringConstants.APPLY_IN;
			}else if(currentAlliance.allianceAdmittanceType ==1)
			{
				limitcondition.text = StringConstants.APPLY_ADMIT_IN_NEED_LEVEL + currentAlliance.admittanceLevel;
			}else if(currentAlliance.allianceAdmittanceType ==2)
			{
				limitcondition.text = StringConstants.ACCEPT_NO_ONE;
			}
		}
	}
	
	/// <summary>
	/// Runs checks in order and stops at the first failure with a tip. The camp side must match,
	/// but only when both camps are set. For type 1 the player's level must reach the requirement.
	/// No quit penalty may remain, and memberAmount must be below memberLimit. Only then is the
	/// join request sent, keyed by alliance name.
	/// </summary>
	public void joinButton()
	{
		Player p =	DataStore.currentPlayer;
		
		if(currentAlliance !=null)
		{
			
			if(currentAlliance.camp!=null&&DataStore.currentPlayer.camp!=null&&currentAlliance.camp.side!=DataStore.currentPlayer.camp.side)
			{
				TipUtil.createInfoTip(StringConstants.ALLIANCE_NOTEQUAL_PLAYER_SIDE,null);
				return;
			}
			
			if(currentAlliance.allianceAdmittanceType ==1&&p.level<currentAlliance.admittanceLevel)
			{
				TipUtil.createInfoTip(StringConstants.LEVEL_NOT_ENOUGH_TO_IN,null);
				return;
			}
			
			if(p.restQuitAlliancePunishTime>0)
			{
				// Splits the remaining penalty seconds into hours, minutes and seconds. For
				// example, 3725 gives 1, 2 and 5. The float is truncated to int before each
				// operation.
				int restHoor = ((int)p.restQuitAlliancePunishTime)/3600;
				int restMin = ((int)p.restQuitAlliancePunishTime%3600)/60;
				int restSec = ((int)p.restQuitAlliancePunishTime%3600)%60;
				TipUtil.createInfoTip(string.Format(StringConstants.BECAUSE_QUIT_STIL ,restHoor,restMin,restSec),null);
				return;
			}
			
			if(currentAlliance.memberAmount >= currentAlliance.memberLimit)
			{
                TipUtil.createInfoTip(StringConstants.ALLIANCE_FULL_NOT_JOIN, null);
				return;
			}
			
			AllianceAction.applyForJoin(currentAlliance.name,new HttpCommand.success(joinCallBack));
		}
	}
		
	/// <summary>
	/// Branches on currentAlliance's admittance type without reading the result. Type 0 closes this
	/// popup and opens AllianceInfoUI, type 1 shows a waiting tip, and any other type shows a
	/// cannot-join tip.
	/// </summary>
	public void joinCallBack(Result r)
	{
		if(currentAlliance.allianceAdmittanceType == 0)
		{
			displayAllianceInfo();
		}else if(currentAlliance.allianceAdmittanceType == 1)
		{
			TipUtil.createInfoTip(StringConstants.APPLIED_WAIT,null);
		}else
		{
			TipUtil.createInfoTip(StringConstants.NOT_JOIN_THIS_ALLIANCE,null);
		}
	}
	/// <summary>
	/// Switches to the create tab by setting its toggle and swapping the two widgets; selectButton
	/// does the reverse.
	/// </summary>
	public void createButton()
	{
		createToggle.value = true;
        selectWidget.gameObject.SetActive(false);
        createWidget.gameObject.SetActive(true);
	}
	
	public void selectButton()
	{
		selectToggle.value = true;
		selectWidget.gameObject.SetActive(true);
        createWidget.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Applies the same quit-penalty check as joinButton, then requires a non-empty name. The
	/// admittance type becomes "0", "1" or "2" by matching the label text, and a label matching
	/// none of the three sends an empty string. The level limit and info are sent as raw label
	/// text.
	/// </summary>
	public void quedingButton()
	{
		Player p =	DataStore.currentPlayer;
		if(p.restQuitAlliancePunishTime>0)
		{
			int restHoor = ((int)p.restQuitAlliancePunishTime)/3600;
			int restMin = ((int)p.restQuitAlliancePunishTime%3600)/60;
			int restSec = ((int)p.restQuitAlliancePunishTime%3600)%60;
			TipUtil.createInfoTip(string.Format(StringConstants.BECAUSE_QUIT_STIL ,restHoor,restMin,restSec),null);
			return;
		}

		if(inputname.text !=string.Empty)
		{
			string admittanceType = string.Empty;
			if(allianceType.text ==StringConstants.ANYONE)
			{
				admittanceType = 0.ToString();
			}else if(allianceType.text ==StringConstants.ADMIT_JOIN_ALLIANCE)
			{
				admittanceType = 1.ToString();
			}else if(allianceType.text ==StringConstants.REFUSE_EVERYONE)
			{
				admittanceType = 2.ToString();
			}
			// On this platform QQ text goes in the last argument with an empty second argument;
			// elsewhere it goes in the second argument with an empty last one.
			if (PlatformManager.isMELVOFEN())
			{
				AllianceAction.foundAlliance(inputname.text, string.Empty, admittanceType, limitLevel.text, inputinfo.text, new HttpCommand.success(foundAllianceCallBack), inputQQ.text);
			}else
			{
				AllianceAction.foundAlliance(inputname.text, inputQQ.text, admittanceType, limitLevel.text, inputinfo.text, new HttpCommand.success(foundAllianceCallBack), string.Empty);
			}
		}else
		{
			TipUtil.createInfoTip(StringConstants.NANE_EMPTY_NOT_CREATE,null);
		}
	}
	
	public void foundAllianceCallBack(Result r)
	{
		displayAllianceInfo();
	}
	
	/// <summary>
	/// Removes this popup before creating AllianceInfoUI, then registers that UI's fanhui as its
	/// background callback.
	/// </summary>
	public void displayAllianceInfo()
	{
		fanhui();
		
		AllianceInfoUI info = UIUtil.createComponentUI("AllianceInfoUI",null,true,false) as AllianceInfoUI;
		UIUtil.addBGCB(info.gameObject,info.fanhui);

	}
	
	
	/// <summary>
	/// The search results replace the grid through resultCallBack. A missing or empty number label
	/// shows an input-error tip instead.
	/// </summary>
	public void selectAllianceButton()
	{
		if(selectNumber != null && selectNumber.text != string.Empty)
		{
			AllianceAction.searchAllianceByNumber(selectNumber.text, new HttpCommand.success(resultCallBack));
		}else
		{
			TipUtil.createInfoTip(StringConstants.INPUT_ERR,null);
		}
	}
	
	public void fanhui()
	{
		UIUtil.removeUI(gameObject);
	}
}
