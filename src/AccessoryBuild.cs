/*
 * Shows one accessory blueprint and starts building it. A parent screen opens it and passes
 * resultCallBack to a server request. The callback stores the returned config, and refresh fills
 * the name label and adds a blueprint icon for each "create" material requirement. buildAccessory
 * sends a create request whose success handler depends on the config type. fanhui closes the
 * screen and asks whichever parent reference is set to reload its list.
 */
using UnityEngine;

public class AccessoryBuild : PopFVUI
{
	public Transform accIconPos;
	public UILabel acchp;
	public UILabel accmp;
	public UILabel acname;
	public UIGrid grid;
	public WeaponsDepotUI weaponsDepotUI;
	public AccessoryChoice accessoryChoice;
	private AccessoryConfig Localacconfig;

	protected new void Awake()
	{
		base.Awake();
	}

	private void Start()
	{
		base.Start();
		init();
	}

	private new void Update()
	{
		base.Update();
	}

	private void init()
	{
	}

	public void resultCallBack(Result r = null)
	{
		if (r != null)
		{
			object[] objects = r.objects;
			for (int i = 0; i < (int)objects.Length; i++)
			{
				object obj = objects.GetValue(i);
				// Each pass overwrites the field, so after the loop it holds the last object in
				// r.objects cast to AccessoryConfig, or null if that object is another type.
				Localacconfig = (obj as AccessoryConfig);
			}
		}
		refresh();
	}

	public void refresh()
	{
		if (Localacconfig != null)
		{
			acname.text = Localacconfig.name;
			BaseRequirement[] requirementList = Localacconfig.requirementList;
			if (requirementList != null)
			{
				for (int i = 0; i < (int)requirementList.Length; i++)
				{
					object obj = requirementList.GetValue(i);
					MaterialReq req = obj as MaterialReq;
					if (req != null && req.tip == "create")
					{
						BlueprintIcon blueprintIcon = BlueprintIcon.CreateblueprintIcon(grid.gameObject, true);
						blueprintIcon.SetblueprintIconData(Localacconfig, 1);
						GameRoot.VOF evnt = new GameRoot.VOF(onClickBlueprintIcon);
						blueprintIcon.onClick += evnt;
					}
				}
			}
			grid.Reposition();
		}
	}

	public void fanhui()
	{
		UIUtil.removeUI(gameObject, null, false);
		if (weaponsDepotUI != null)
		{
			// Only parents that set their reference are refreshed; AccessoryChoice sets
			// accessoryChoice before opening this screen.
			MechAction.viewPlayerMechList(new HttpCommand.success(weaponsDepotUI.resultCallBack));
		}
		if (accessoryChoice != null)
		{
			AccessoryAction.viewPlayerSkillAccessoryList(new HttpCommand.success(accessoryChoice.resultCallBack));
		}
	}

	public void fanhuiCallBack(Result r)
	{
		fanhui();
	}

	public void buildMechHandler(Result r)
	{
		// Every open UI is removed first, then the depot opens on the first Mech found in the
		// result; if the result holds no Mech, nothing else opens.
		UIUtil.removeAllUI(null, false);
		Mech mech = null;
		foreach (object obj in r.objects)
		{
			if (obj is Mech)
			{
				mech = (obj as Mech);
				break;
			}
		}
		if (mech != null)
		{
			ManorManager.getInstance().openMechDepot(mech, true);
		}
	}

	public void buildAccessory()
	{
		if (Localacconfig != null)
		{
			// Type 0 builds a mech, whose handler jumps to the mech depot; any other type builds
			// an accessory and returns to the parent screen through fanhuiCallBack.
			if (Localacconfig.type == 0)
			{
				MechAction.createNewMech(Localacconfig.getLabel(), new HttpCommand.success(buildMechHandler));
			}
			else
			{
				AccessoryAction.createNewAccessory(Localacconfig.getLabel(), new HttpCommand.success(fanhuiCallBack));
			}
		}
	}

	public void onClickAccessoryIcon(GameObject gameobj)
	{
		MonoBehaviour.print("onClickAccessoryIcon");
	}

	public void onClickBlueprintIcon(GameObject gameobj)
	{
		MonoBehaviour.print("onClickBlueprintIcon");
	}

	public void onClickMaterialIcon(GameObject gameobj)
	{
		MonoBehaviour.print("onClickMaterialIcon");
	}
}
