/*
 * Shows details for one owned accessory and lets the player fit it to a mech slot. init creates
 * the icon under accessoryIconPos, resultCallBack keeps the Accessory returned by the server, and
 * refresh writes its icon and its base max HP and defence. xuanzeButton sends the assemble
 * request. On success, both this popup and the AccessoryChoice screen that opened it close.
 */
using System;
using UnityEngine;

public class AccessoryChoiceInfo : PopFVUI
{
	private AccessoryIcon accicon;
	public Transform accessoryIconPos;
	public UILabel shengming;
	public UILabel fangyu;
	public UILabel shanbi;
	public UILabel fuzai;
	public AccessoryChoice accessoryChoice;
	private Accessory localAcc;
	public string localMechId = "null";
	public int localType = -1;
	public int localPosition = -1;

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
		accicon = AccessoryIcon.CreateAccessoryIcon(accessoryIconPos.gameObject);
	}

	public void resultCallBack(Result r = null)
	{
		if (r != null)
		{
			object[] objects = r.objects;
			for (int i = 0; i < (int)objects.Length; i++)
			{
				object obj = objects.GetValue(i);
				Accessory accessory = obj as Accessory;
				if (accessory != null)
				{
					// If several Accessory objects arrive, the last one wins; objects of other
					// types are skipped.
					localAcc = accessory;
				}
			}
		}
		refresh();
	}

	public void refresh()
	{
		if (localAcc != null)
		{
			AccessoryConfig config = localAcc.config;
			BattleData battleData = localAcc.battleData;
			accicon.SetAccessoryIconData(localAcc, null);
			if (battleData.m_attr_basic != null)
			{
				shengming.text = Convert.ToInt64(battleData.m_attr_basic._hpMax).ToString();
				fangyu.text = Convert.ToInt64(battleData.m_attr_basic._defend).ToString();
			}
		}
	}

	public void fanhui()
	{
		UIUtil.removeUI(gameObject, null, false);
	}

	public void onCliciAccessoryIcon()
	{
		MonoBehaviour.print("onCliciAccessoryIcon");
	}

	public void xuanzeButton()
	{
		// All three values must be set: the mech id and position come from AccessoryChoice, and
		// the accessory comes from resultCallBack. Otherwise the click does nothing.
		if (localMechId != "null" && localPosition != -1 && localAcc != null)
		{
			MechAction.assembleAccessory(localMechId, localPosition.ToString(), localAcc.getStringId(), new HttpCommand.success(fanhuiCallBack));
		}
	}

	public void fanhuiCallBack(Result r)
	{
		accessoryChoice.fanhui();
		fanhui();
	}
}
