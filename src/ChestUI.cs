/*
 * Chest shop panel for three chests, matched by config name: COIN_CHEST, DIAMOND_CHEST and
 * MYTH_CHEST. init requests the mall data. Its callback stores the chests in static fields and
 * starts the cooldown counters, which refreshTime counts down once per second, and refresh redraws
 * prices, free counts and timers every frame. The draw buttons check money or tokens, record the
 * draw kind in the static chestTpye and chestBoxType, and send the request. The static
 * turnOverCallback then updates the stored chest and opens ShowChestUI. Because these fields are
 * static, their values outlive any one panel.
 */
using UnityEngine;

public class ChestUI : MonoBehaviour
{

	public UILabel jinbiTime; 				//金币免费抽取冷却时间
	public UILabel jinbiMoney;				//金币单次消费金额
	public UILabel jinbiMoneyTen;			//金币10次消费金额
	
	public UILabel zuanshiTime;				//钻石免费抽取冷却时间
	public UILabel zuanshiMoney;			//钻时单次消费金额
	public UILabel zuanshiMoneyTen;			//钻时10次消费金额
	
	public UILabel shenmiMoney;				//神秘宝箱单次消费金额
	public UIGrid shenmiGrid;				//神秘宝箱 材料

	public UILabel jinbimianfeicishu;
	public UILabel zuanshimianfeicishu;

	private Player localPlayer;				//local store player

	public static Chest localChestJinbi;	//本地金币宝箱
	public static Chest localChestZuanshi;	//本地钻石宝箱
	public static Chest localChestShenmi;	//本地神秘宝箱
	public static string currentChestID;	//当前宝箱id

	public UIWidget buyOneDiamond;
	public ManorUI manor;

	private LootTableUI shenmiLootTable = new LootTableUI ();

	/// <summary>
	/// Cooldown seconds left, counted down by refreshTime; -1 until the first reply sets them.
	/// </summary>
	private static int timeCountJinbi = -1;
	private static int timeCountZuanshi = -1;

	//chestTpye:宝箱类型 0：单抽宝箱  1：10抽宝箱
	//chestBoxType:宝箱类型 0 金币单抽 1 金币10抽 2 钻石单抽 3 钻石10抽 4 神秘宝箱单抽
	private static int chestTpye = -1;
	public static int chestBoxType = -1;

	// Use this for initialization
	void Start ()
	{
		init ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		refresh ();
	}

	public void init ()
	{
		ChestAction.viewMall (resultCallBack);
		// refreshTime runs once per second starting now, until the object is destroyed.
		// InvokeRepeating finds the method by its name string, so renaming it silently stops the
		// countdown.
		InvokeRepeating ("refreshTime", 0, 1);
	}
	
	//结果回调函数
	public void resultCallBack (Result r = null)
	{
		// The chests are cleared first, so a chest missing from the reply is drawn as 0 by
		// refresh.
		localChestJinbi = null; 
		localChestZuanshi = null;
		localChestShenmi = null;

		if (r != null) {
			// The first result object is taken as the Player; its chestList holds each chest, and
			// entries without a config are skipped.
			localPlayer = r.objects [0] as Player;
			Chest[] chestList = localPlayer.chestList;
			for (int i = 0; i < chestList.Length; i++) {
				if (chestList [i].config != null) {
					//金币宝箱
					if (chestList [i].config.name == StringConstants.COIN_CHEST) {
						localChestJinbi = chestList [i];
						// recoverTime is truncated to whole seconds for the countdown.
						timeCountJinbi = (int)localChestJinbi.recoverTime;
					}
					//钻石宝箱
					if (chestList [i].config.name == StringConstants.DIAMOND_CHEST) {
						localChestZuanshi = chestList [i];
						timeCountZuanshi = (int)localChestZuanshi.recoverTime;
					}
					//神秘宝箱
					if (chestList [i].config.name == StringConstants.MYTH_CHEST) {
						localChestShenmi = chestList [i];

						LootTable lootTable = localChestShenmi.lootTable;
						if (lootTable != null) {
							// Only the MYTH_CHEST loot list is shown, in shenmiGrid at icon depth
							// 3.
							shenmiLootTable.lootSettings = lootTable.settings;
							shenmiLootTable.lootItems = shenmiGrid;
							shenmiLootTable.iconDepth = 3;
							shenmiLootTable.showLootList (true);
						
						}
					}
				}
			}
		}
		refresh ();
	}

	//刷新场景
	public void refresh ()
	{
		//刷新结果
		if (localPlayer != null) {
			//刷新神秘宝箱
			if (localChestShenmi != null) {
				shenmiMoney.text = localChestShenmi.config.price.ToString ();
			} else {
				shenmiMoney.text = "0";
			}
			//刷新钻石宝箱
			if (localChestZuanshi != null) {
				zuanshiMoney.text = localChestZuanshi.config.price.ToString ();
				zuanshiMoneyTen.text = localChestZuanshi.config.priceOfModeTwo.ToString ();
				// While free draws remain, the time label shows value/valueLimit and the price
				// shows FREE, whatever the countdown is; otherwise the countdown is shown.
				if (localChestZuanshi.value > 0) {
					zuanshiTime.text = localChestZuanshi.value.ToString ()+"/"+localChestZuanshi.valueLimit;
					zuanshimianfeicishu.text = StringConstants.FREE_TIME;
					zuanshiMoney.text = StringConstants.FREE;
				} else {
					zuanshimianfeicishu.text = StringConstants.AFTER_FREE;

					// Countdown split into two-digit fields: 3725 seconds gives h 1, m 2, s 5,
					// shown as 01:02:05.
					int h = timeCountZuanshi / 3600;
					int m = (timeCountZuanshi % 3600) / 60;
					int s = (timeCountZuanshi % 3600) % 60;
					int h1 = h / 10;
					int h2 = h % 10;
					int m1 = m / 10;
					int m2 = m % 10;
					int s1 = s / 10;
					int s2 = s % 10;
					zuanshiTime.text = h1 + "" + h2 + ":" + m1 + "" + m2 + ":" + s1 + "" + s2;
				}
			} else {
				zuanshiTime.text = "0";
				zuanshiMoney.text = "0";
				zuanshiMoneyTen.text = "0";
			}

			//刷新金币宝箱
			if (localChestJinbi != null) {
				jinbiMoney.text = localChestJinbi.config.price.ToString ();
				// The ten-draw price shown is nine times the single price, which matches the check
				// in jinbiTurnOverTenButton.
				jinbiMoneyTen.text = (9 * localChestJinbi.config.price).ToString ();
				// Unlike the DIAMOND_CHEST, the free state here waits for the countdown to reach
				// 0, and FREE is shown only if value is also above 0.
				if (timeCountJinbi <= 0) {
					jinbiTime.text=localChestJinbi.value+"/"+localChestJinbi.valueLimit;

					jinbimianfeicishu.text = StringConstants.FREE_TIME;
					if(localChestJinbi.value > 0)
					{
						jinbiMoney.text = StringConstants.FREE;
					}
				} else {
					jinbimianfeicishu.text = StringConstants.AFTER_FREE;

					int h = timeCountJinbi / 3600;
					int m = (timeCountJinbi % 3600) / 60;
					int s = (timeCountJinbi % 3600) % 60;
					int h1 = h / 10;
					int h2 = h % 10;
					int m1 = m / 10;
					int m2 = m % 10;
					int s1 = s / 10;
					int s2 = s % 10;
					jinbiTime.text = h1 + "" + h2 + ":" + m1 + "" + m2 + ":" + s1 + "" + s2;
				}
			} else {
				jinbiTime.text = "0";
				jinbiMoney.text = "0";
				jinbiMoneyTen.text = "0";
			}
		}
	}

	//每秒钟刷新时间
	public void refreshTime ()
	{
		if (timeCountJinbi > 0) {
			timeCountJinbi--;
		}
		if (timeCountZuanshi > 0) {
			timeCountZuanshi--;
		}
	}

	//---------------------开始打开宝箱
	//打开金币宝箱单抽
	public void jinbiTurnOverButton ()
	{
		if (localChestJinbi != null) {
			// Allowed if the player can pay the price, or if the countdown is over and free draws
			// remain.
			if ((localPlayer.money >= localChestJinbi.config.price) || (timeCountJinbi <= 0 && localChestJinbi.value > 0)) {
				chestTpye = 0;
				chestBoxType = 0;
				ChestAction.turnOver (localChestJinbi.getStringId (), turnOverCallback);
			} else {
				TipUtil.createCommonTip (StringConstants.MONEY_NOTENOUGH_INFO, openStoreGoodUI);
			}
		}
	}

	//打开金币宝箱10连抽
	public void jinbiTurnOverTenButton ()
	{
		if (localChestJinbi != null) {
			if (localPlayer.money >= localChestJinbi.config.price * 9) {
				chestTpye = 1;
				chestBoxType = 1;
				ChestAction.turnOverTenTimes (localChestJinbi.getStringId (), turnOverCallback);
			} else {
				TipUtil.createCommonTip (StringConstants.MONEY_NOTENOUGH_INFO, openStoreGoodUI);
			}
		}
	}

	//打开钻石宝箱单抽
	public void zuanshiTurnOverButton ()
	{
		if (localChestZuanshi != null) {
			// Here any remaining free draw is enough, without looking at the countdown.
			if (localPlayer.token >= localChestZuanshi.config.price || localChestZuanshi.value > 0) {
				chestTpye = 0;
				chestBoxType = 2;
				ChestAction.turnOver (localChestZuanshi.getStringId (), turnOverCallback);
			} else {
				TipUtil.createCommonTip (StringConstants.TOEKN_NOTENOUGH_INFO, RechargeUI.openRechargeUI);
			}
		}
	}

	//打开钻石宝箱10连抽
	public void zuanshiTurnOverTenButton ()
	{
		if (localChestZuanshi != null) {
			if (localPlayer.token >= localChestZuanshi.config.priceOfModeTwo) {
				chestTpye = 1;
				chestBoxType = 3;
				ChestAction.turnOverTenTimes (localChestZuanshi.getStringId (), turnOverCallback);
			} else {
				TipUtil.createCommonTip (StringConstants.TOEKN_NOTENOUGH_INFO, RechargeUI.openRechargeUI);
			}
		}
	}

	//神秘宝箱单抽
	public void shenmiTurnOverButton ()
	{
		if (localChestShenmi != null) {
			if (localPlayer.token >= localChestShenmi.config.price) {
				chestTpye = 0;
				chestBoxType = 4;
				ChestAction.turnOver (localChestShenmi.getStringId (), turnOverCallback);
			} else {
				TipUtil.createCommonTip (StringConstants.TOEKN_NOTENOUGH_INFO, RechargeUI.openRechargeUI);
			}
		}
	}
//---------------------结束打开宝箱


	//导航到打开宝箱页面
	public static void turnOverCallback (Result r = null)
	{
		if (r != null) {
			Chest localChest = r.objects [0] as Chest;

			if (localChest != null && localChest.config != null) {
				//得到当前打开宝箱id
				//打开的宝箱是否是金币宝箱
				if (localChest.config.name == StringConstants.COIN_CHEST) {
					localChestJinbi = localChest;
					currentChestID = localChest.getStringId ();
					// Only a COIN_CHEST draw restarts the local countdown and passes recoverTime
					// on to ManorUI and GameManager.
					timeCountJinbi = (int)localChestJinbi.recoverTime;
					ManorUI.needRecoverTime = true;

					GameManager.getInstance ().goldBoxTime = localChestJinbi.recoverTime;

				}
				//打开的宝箱是否是钻石宝箱
				if (localChest.config.name == StringConstants.DIAMOND_CHEST) {
					localChestZuanshi = localChest;
					currentChestID = localChest.getStringId ();
				}
				//打开的宝箱是否是神秘宝箱
				if (localChest.config.name == StringConstants.MYTH_CHEST) {
					localChestShenmi = localChest;
					currentChestID = localChest.getStringId ();
				}
			}

			// All UI is removed before the chest depot and ShowChestUI are opened.
			UIUtil.removeAllUI ();

			// isTenDraw is true for chestBoxType 2 and 3, the two DIAMOND_CHEST draws, and is
			// handed to both openChestDepot and ShowChestUI.
			bool isTenDraw =(chestBoxType == 2 || chestBoxType == 3);
			ManorManager.getInstance().openChestDepot(isTenDraw,r);

			ShowChestUI showChestUI = UIUtil.createComponentUI ("ShowChestUI", null, true) as ShowChestUI;
			UIUtil.addBGCB (showChestUI.gameObject,showChestUI.fanhui);
			showChestUI.setShowChestData(r, chestTpye, currentChestID, isTenDraw);			//初始化翻牌界面
			ManorManager.getInstance().chestDepot.showChestUI = showChestUI;

			GameRoot.cameraSound.playAudio(GameRoot.cameraSound.openChest, -1);
		}
	}

	//打开金币商店
	public void openStoreGoodUI ()
	{
		BuyGoldUI buyGoldUI = UIUtil.createComponentUI ("BuyGoldUI", null, true) as BuyGoldUI;
	}

	public void fanhui()
	{
		UIUtil.removeUI(this.gameObject);
	}
}
