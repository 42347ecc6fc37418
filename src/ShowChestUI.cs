/*
 * Reveals the items from a chest opening in stages. setShowChestData stores the Result and starts
 * a 4-second countdown, or none for blueprints, which wait for the manor chest depot's showOver
 * instead. showChest flattens every LootResult's accessory, hero, material, mech and soul-stone
 * arrays into iconlist. It then calls showChestList every 0.3 seconds, adding icons until count
 * reaches the list size. The last tick shows the follow-up buttons for the type and cancels the
 * repetition. goOn re-buys through ChestUI's static chest state, and fanhui returns to the store.
 */
using UnityEngine;
using System.Collections.Generic;
public class ShowChestUI : PopFVUI
{
	
	/// <summary>
	/// Overwritten for each object in showChest, so afterwards it holds the last LootResult.
	/// </summary>
	private LootResult localLootResult;
	public UIGrid gridOne;
	public UIGrid gridTen;
	public UIButton goOnButton;
	public UIButton quedingButton;
	public UIButton quedingButton2;

	public UILabel critical;
	/// <summary>
	/// Stays -1 until setShowChestData. Type 0 builds icons in gridOne and type 1 in gridTen, while
	/// type 2 builds none and only shows quedingButton2 when done.
	/// </summary>
	private int localType = -1;
	/// <summary>
	/// Items in the order accessories, heroes, materials, mechs, soul stones for each LootResult;
	/// nothing in this class clears it.
	/// </summary>
	private List<DataObject> iconlist = new List<DataObject>();

	public UIButton resultButton;
	public UILabel clickWait;   // 点击提示

	public UIWidget mechBack;
	public UILabel mechName;
	public UILabel mechAmount;

	public UILabel autoConvertTipLabel; // 自动转换提示.
	/// <summary>
	/// Counts the showChestList ticks that consumed an item. The reveal ends when count equals
	/// iconlist.Count.
	/// </summary>
	private int count;//计数器
	private string currentID;
	public ChestUI chestui;

	public Renderer backRenderer;
	private Material backMat;
	
	private Result result;

	private bool blueprint;
	// 结果显示时间
	private float resultTimer = -1.0f;
	
	protected override void Awake ()
	{
		base.Awake();
	}
	
	// Use this for initialization
	protected override void Start ()
	{
		
		base.Start();
		init ();

        // Starts with an almost fully transparent black background; Update later raises its alpha.
        UIUtil.changeUIBackgroundStyle(new Color(0f, 0f, 0f, 0.01f), true, UIPanel.RenderQueue.Automatic, 0);

        autoConvertTipLabel.text = StringConstants.CHEST_TIP_AUTO_CONVERT;
        clickWait.text = StringConstants.CHEST_TIP_CLICK;
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		base.Update();

		// 结果背景逐渐消失
		if(resultTimer > 0)
		{
			// resultTimer above 0 is the wait before showChest. Between 0 and -0.7 it drives the
			// background fade, and at -1 (initial and blueprint) nothing happens.
			resultTimer -= Time.deltaTime;
			// Crossing zero reveals the loot once and plays a sound. Later frames fall into the
			// fade branch while the timer is above -0.7.
			if(resultTimer <= 0)
			{
                showChest();
                GameRoot.cameraSound.playAudio(GameRoot.cameraSound.skillCast, -1);
            }
		}
		else if(resultTimer > -0.7f)
		{
			resultTimer -= Time.deltaTime;
            // Alpha equals -resultTimer. For example, at -0.35 the background is 35% opaque black,
            // and the value stops changing once the timer passes -0.7.
            UIUtil.changeUIBackgroundStyle(new Color(0f, 0f, 0f, -resultTimer), true, UIPanel.RenderQueue.Automatic, 0);
		}

		// Clearing the flag makes showChest run only once for a blueprint result.
		if(blueprint && ManorManager.getInstance().chestDepot != null && ManorManager.getInstance().chestDepot.showOver)
		{
		    showChest();
		    blueprint = false;
		}

	}

	// screenBase点击处理
	public void OnClick()
	{
		// 如果还在展示背景，提前结果显示
		if (resultTimer > 0)
		{
			// A tap during the wait cuts the remaining time to 0.2 seconds; once the countdown
			// ends it has no effect.
			resultTimer = 0.2f;
		}
	}

	public void init()
	{
		
	}
	
	/// <summary>
	/// A null result is ignored and earlier state is kept. The parameter blueprint shadows the
	/// field of the same name, and the result button is visible only for blueprints.
	/// </summary>
	public void setShowChestData(Result r = null,int type = -1 ,string currentid = null, bool blueprint = false)
	{
		if(r != null)
		{
			this.localType = type;
			this.currentID = currentid;
			result =r;
			if(!blueprint)
			{
			    resultTimer = 4.0f;
			}
			else
			{
                resultTimer = -1.0f;
			}
			this.blueprint = blueprint;
			resultButton.gameObject.SetActive(blueprint);
		}
	}

	/// <summary>
	/// Reads the stored result without a null check, so setShowChestData must have stored one
	/// first; objects that are not LootResult are skipped.
	/// </summary>
	private void showChest()
	{
		Result r = result;
		object[] objects =r.objects;
		for(int i=0;i<objects.Length;i++)//几个LootResult对象则循环几次
		{
			localLootResult = objects[i] as LootResult;
			if(localLootResult!=null)
			{
				
				
				if(localLootResult.accLootResult!=null)
				{
					for(int j = 0; j < localLootResult.accLootResult.Length; j++)
					{
						iconlist.Add(localLootResult.accLootResult[j]);
					}
				}
				if(localLootResult.heroLootResult != null)
				{
					for(int j = 0; j < localLootResult.heroLootResult.Length; j++)
					{
						iconlist.Add(localLootResult.heroLootResult[j]);
					}
				}
				
				if(localLootResult.materialLootResult!=null)
				{
					for(int j = 0; j < localLootResult.materialLootResult.Length; j++)
					{
						iconlist.Add(localLootResult.materialLootResult[j]);
					}
				}
				
				if(localLootResult.mechLootResult != null)
				{
					for(int j = 0; j < localLootResult.mechLootResult.Length; j++)
					{
						iconlist.Add(localLootResult.mechLootResult[j]);
					}
					
				}
				if(localLootResult.soulStoneLootResult != null)
				{
					for(int j = 0; j < localLootResult.soulStoneLootResult.Length; j++)
					{
						iconlist.Add(localLootResult.soulStoneLootResult[j]);
					}
				}
			}
		}
		// The first tick comes after 0.3 seconds, then one every 0.3 seconds until showChestList
		// cancels it.
		InvokeRepeating("showChestList",0.3f,0.3f);
	}
	
	public void showChestList()
	{
		// Type 0 always reads iconlist[0] and type 1 reads iconlist[count]. Each tick builds an
		// icon for every class the item matches and advances count. An empty list goes straight to
		// the finishing branch on the first tick.
		if(iconlist.Count!= 0 && iconlist.Count != count)//iconlist和count根据十次抽取或一次抽取不停累加(一次抽取只需要下标为0的遍历一次)
		{
			if(localType == 0)
			{
				Material79 m = iconlist[0] as Material79;
				if(m!= null)
				{
					MaterialIcon icon = MaterialIcon.CreateMaterialIcon(gridOne.gameObject);
					icon.SetData(m);
					icon.transform.localScale = new Vector3(1.28f,1.28f,1);
					TipUtil.createPressTip(icon.gameObject,m.config.name , null , "top");
				}
				
				
				Hero h = iconlist[0] as Hero;
				if(h!=null)
				{
					HeroIcon icon = HeroIcon.CreateHeroIcon(gridOne.gameObject);
					icon.SetHeroIconData(h);
					TipUtil.createPressTip(icon.gameObject,h.config.name , null , "top");
				}
				
				Mech mec = iconlist[0] as Mech;
				if(mec != null)
				{
					ArmorIcon icon = ArmorIcon.CreateArmorIcon(gridOne.gameObject,true,true);
					icon.SetArmorIconData(mec);
					icon.transform.localScale = new Vector3(0.915f,0.915f,1);
					icon.onClick += doNothing;
					TipUtil.createPressTip(icon.gameObject,mec.name , null , "top");
				}
				
				Accessory acc = iconlist[0] as Accessory;
				if(acc != null)
				{
					AccessoryIcon icon = AccessoryIcon.CreateAccessoryIcon(gridOne.gameObject);
					icon.SetAccessoryIconData(acc);
					icon.transform.localScale = new Vector3(1.28f,1.28f,1);
					TipUtil.createPressTip(icon.gameObject,acc.config.name , null , "top");
				}
				
				SoulStone soulStone = iconlist[0] as SoulStone;
				if(soulStone!=null)
				{
					SoulStoneIcon icon = SoulStoneIcon.CreateSoulStoneIcon(gridOne.gameObject);
					icon.SetSoulStoneIconData(soulStone);
					TipUtil.createPressTip(icon.gameObject,soulStone.config.name , null , "top");
				}
				
			}else if(localType == 1)
			{
				Material79 m = iconlist[count] as Material79;
				if(m!= null)
				{
					MaterialIcon icon = MaterialIcon.CreateMaterialIcon(gridTen.gameObject);
					icon.SetData(m);
					icon.transform.localScale = new Vector3(1.28f,1.28f,1);
					TipUtil.createPressTip(icon.gameObject,m.config.name , null , "top");
				}
				
				
				Hero h = iconlist[count] as Hero;
				if(h!=null)
				{
					HeroIcon icon = HeroIcon.CreateHeroIcon(gridTen.gameObject);
					icon.SetHeroIconData(h);
					TipUtil.createPressTip(icon.gameObject,h.config.name , null , "top");
				}
				
				Mech mec = iconlist[count] as Mech;
				if(mec != null)
				{
					ArmorIcon icon = ArmorIcon.CreateArmorIcon(gridTen.gameObject,true,false);
					icon.SetArmorIconData(mec);
					icon.onClick += doNothing;
					icon.transform.localScale = new Vector3(0.915f,0.915f,1);
					TipUtil.createPressTip(icon.gameObject,mec.name , null , "top");
				}
				
				Accessory acc = iconlist[count] as Accessory;
				if(acc != null)
				{
					AccessoryIcon icon = AccessoryIcon.CreateAccessoryIcon(gridTen.gameObject);
					icon.SetAccessoryIconData(acc);
					icon.transform.localScale = new Vector3(1.28f,1.28f,1);
					TipUtil.createPressTip(icon.gameObject,acc.config.name , null , "top");
				}
				
				SoulStone soulStone = iconlist[count] as SoulStone;
				if(soulStone!=null)
				{
					SoulStoneIcon icon = SoulStoneIcon.CreateSoulStoneIcon(gridTen.gameObject);
					icon.SetSoulStoneIconData(soulStone);
					TipUtil.createPressTip(icon.gameObject,soulStone.config.name , null , "top");
				}
				gridTen.Reposition();
			}
			
			count ++;
		}else//当遍历完iconlist下面代码执行
		{
			// Types 0 and 1 show the continue and confirm buttons, and type 2 shows only
			// quedingButton2; the result button is hidden in every case.
			if(localType == 0 || localType == 1)
			{
				goOnButton.gameObject.SetActive(true);
				quedingButton.gameObject.SetActive(true);
			}else if(localType == 2)
			{
				quedingButton2.gameObject.SetActive(true);
			}
			resultButton.gameObject.SetActive(false);
			// CancelInvoke without arguments stops every pending Invoke on this component.
			CancelInvoke();//cancel continue to invoke
		}
	}
	
	
	
	public void resultCallBack(Result r = null)
	{
		if(r != null)
		{

		}
		refresh ();
	}
	
	public void refresh()
	{
		
	}
	
	private void confirmBuyGold()
	{
		fanhui();
		BuyGoldUI.openBuyGoldUI();
	}
	
	private void confirmBuyToken()
	{
		fanhui();
		RechargeUI.openRechargeUI();
	}

	/// <summary>
	/// Checks the balance against ChestUI's static chest configs. For type 0, box 0 compares money
	/// with the gold chest price, and boxes 2 and 4 compare token with their prices. For type 1,
	/// box 1 needs nine gold prices, e.g. 1000 needs 9000, and box 3 compares token with
	/// priceOfModeTwo. A shortfall shows a purchase tip and returns with the popup open. Otherwise
	/// the popup closes, including when no branch matched and no request was sent.
	/// </summary>
	public void goOn()
	{
		if(localType == 0)
		{
			if(ChestUI.chestBoxType == 0)
			{
				if(DataStore.currentPlayer.money >= ChestUI.localChestJinbi.config.price)
				{
					ChestAction.turnOver(currentID,new HttpCommand.success( ChestUI.turnOverCallback));
				}else
				{
					TipUtil.createCommonTip(StringConstants.MONEY_NOTENOUGH_INFO,confirmBuyGold,null,null,null);
					return;
				}
			}
			if(ChestUI.chestBoxType == 2)
			{
				
				if(DataStore.currentPlayer.token >= ChestUI.localChestZuanshi.config.price)
				{
					ChestAction.turnOver(currentID,new HttpCommand.success(ChestUI.turnOverCallback));
				}else
				{
					TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO,confirmBuyToken,null,null,null);
					return;
				}
			}
			
			if(ChestUI.chestBoxType == 4)
			{
				if(DataStore.currentPlayer.token >= ChestUI.localChestShenmi.config.price)
				{
					ChestAction.turnOver(currentID,new HttpCommand.success(ChestUI.turnOverCallback));
				}else
				{
					TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO,confirmBuyToken,null,null,null);
					return;
				}
			}
			
		}else if(localType == 1)
		{ 
			if(ChestUI.chestBoxType == 1)
			{
		
				if(DataStore.currentPlayer.money >= ChestUI.localChestJinbi.config.price*9)
				{
					ChestAction.turnOverTenTimes(currentID, new HttpCommand.success(ChestUI.turnOverCallback));
				}else
				{
					TipUtil.createCommonTip(StringConstants.MONEY_NOTENOUGH_INFO,confirmBuyGold,null,null,null);
					return;
				}
			}
			if(ChestUI.chestBoxType == 3)
			{
				
				if(DataStore.currentPlayer.token >= ChestUI.localChestZuanshi.config.priceOfModeTwo)
				{
					ChestAction.turnOverTenTimes(currentID, new HttpCommand.success(ChestUI.turnOverCallback));
				}else
				{
					TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO,confirmBuyToken,null,null,null);
					return;
				}
			}
		}
		
	    goOnButton.gameObject.SetActive(false);
	    quedingButton.gameObject.SetActive(false);
		resultButton.gameObject.SetActive(blueprint);
		UIUtil.removeUI(this.gameObject);
        UIUtil.restoreDefaultUIBackgroundStyle();
	}
	
	/// <summary>
	/// Empty handler attached to mech icons' onClick.
	/// </summary>
	public void doNothing(GameObject g)
	{
		
	}
	
	/// <summary>
	/// Closes this popup, restores the default background, closes the manor chest depot and opens
	/// the store panel. confirmBuyGold and confirmBuyToken call it before opening their purchase
	/// screens.
	/// </summary>
	public void fanhui()
	{
		UIUtil.removeUI(this.gameObject);
		onClose();
		StorePanel sttp = UIUtil.createComponentUI("StorePanel",null,true,false) as StorePanel;
	}
	
	private void onClose()
	{
        UIUtil.restoreDefaultUIBackgroundStyle();
		ManorManager.getInstance().closeChestDepot();
	}

	/// <summary>
	/// For blueprint results, Update calls showChest once the depot reports showOver.
	/// </summary>
	public void onResultClick()
	{
	    ManorManager.getInstance().chestDepot.finishShow();
	}
}
