/*
 * Runs a multi-tab store panel: each tab handler sets storeType, switches which content widgets,
 * tab buttons and currency counters are visible, and usually calls refreshStore. refreshStore
 * clears the goods grids, then either asks StoreAction.viewStore for the store whose numeric type
 * is sent as a string, or redraws the supply rows locally. The reply reaches showStoreCallBack,
 * which rebuilds the grid for whatever storeType holds at that moment. Purchases go through a
 * confirmation tip, a server action and a callback that reloads through refreshStore, while Update
 * rewrites the currency counters every frame from the cached player. Awake binds child references,
 * and Start then calls init, which creates the supply cost icons and caches the player that Update
 * and showSupplyWidget rely on.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;

/// <summary>
/// Overrides onReview and onClose from PopFVUI; the remaining members are Unity messages, tab and
/// button handlers, and server callbacks.
/// </summary>
public class StorePanel : PopFVUI {
	
	public AttributeIcon creditIcon;
	public UIScrollView scrollView;
	public UIButton vipBtn;
	
	/// <summary>
	/// Set in init from DataStore.currentPlayer; Update reads it every frame, and Unity runs Start,
	/// and so init, before the first Update.
	/// </summary>
	private Player player;
	public UIGrid storeGoodList;
	
	private int resources;
	private PlayerAttribute type;
	/// <summary>
	/// Token price copied from goldPointingPrice when the gold-purchase tip opens; the
	/// parameterless buyGoldResource compares it with the token balance after the player confirms.
	/// </summary>
	private int needToken;
	
	
	
	
	public UILabel description;
	public UILabel goldResource;
	public UILabel creditResource;
	public UILabel goldTimes;
	
	
	public string goodsSoldOut;
	/// <summary>
	/// Chooses the store shown; tab handlers write it before refreshing, and its numeric enum value
	/// is sent to StoreAction as a string.
	/// </summary>
	public StoreType storeType;
	public StoreType currentStoreType;
	public LootTableUI lootTableUI;
	
	public UIGrid storeGoddsPriceList;
	public UIGrid goodsBGList;
	/// <summary>
	/// Children here are the clickable secret-store goods; child i is paired in dictionary with
	/// loot table i.
	/// </summary>
	public UIGrid goodsList;
	public UIGrid limitGoodsList;
	public UIGrid vipGoodsList;
	private string currentGoodsLabel;
	public int currentToken;
	
	public JsonObject infoList;
	/// <summary>
	/// Token cost of a manual refresh, taken from the last secret, blueprint or accessory store
	/// reply and used by both the refresh tip and confirm.
	/// </summary>
	private int refreshPrice;
	
	/// <summary>
	/// Last Store received by showStoreCallBack; onReview reads its lootTableList to bring the
	/// timing icons back in line.
	/// </summary>
	private Store store;
	
	
	public UIWidget chestWidget;
	public UIWidget vipWidget;
	public UIWidget goodsWidget;
	public UIWidget limitGoodsWidget;
	public UIWidget mStoreHintWidget;
	
	//加的状态
	public UIWidget bluePrintWidget;
	public UIGrid bluePrintList;
	
	//补给商店加的状态
	public UIWidget supplyWidget;
	
	public UIButton baoxiangButton;
	public UIButton xianshiButton;
	public UIButton shenmiButton;
	public UIButton vipButton;
	public UIButton blueprintButton;
	public UIButton accessoryButton;
	public UIButton supplyButton;

	//各状态下的Toggle
	public UIToggle blueprintToggle;
	public UIToggle accessoryToggle;
	
	
	public UISprite gasSprite;
	public UISprite crystalSprite;
	
	public UILabel gasLabel;
	public UILabel crystalLabel;
	
	/// <summary>
	/// Receives the next refresh hour as hour followed by ":00" for the secret and exchange stores;
	/// it keeps its old text when nextRefreshHour is 0.
	/// </summary>
	public UILabel shenmiTime;
  
	private StoreGoodIcon goldIcon;
	/// <summary>
	/// Maps each goods GameObject to the LootTable shown at its index; showStoreCallBack rewrites
	/// it, a paid refresh clears it, and ButtonOnClick reads it to find what was clicked.
	/// </summary>
	private	Dictionary<GameObject, LootTable> dictionary = new Dictionary<GameObject,LootTable>();
	
	
	
	/// <summary>
	/// Supply row 1, filled by showSupplyWidget from the player's gold-pointing fields; its cost
	/// icon mIcon lives in xiaohaoWidget1.
	/// </summary>
	public UILabel cishuLabel1;
	public UILabel shouyiLabel1;
	public UILabel xiaohaoLabel1;
	public UIWidget xiaohaoWidget1;
	
	/// <summary>
	/// Supply row 2, filled from the player's gas-purchase fields; its cost icon gIcon lives in
	/// xiaohaoWidget2.
	/// </summary>
	public UILabel cishuLabel2;
	public UILabel shouyiLabel2;
	public UILabel xiaohaoLabel2;
	public UIWidget xiaohaoWidget2;
	
	
	/// <summary>
	/// Supply row 3, filled from the player's crystal-purchase fields; its cost icon cIcon lives in
	/// xiaohaoWidget3.
	/// </summary>
	public UILabel cishuLabel3;
	public UILabel shouyiLabel3;
	public UILabel xiaohaoLabel3;
	public UIWidget xiaohaoWidget3;
	
	/// <summary>
	/// Created by init with amount 0; showSupplyWidget sets their amounts, so it must not run
	/// before init.
	/// </summary>
	private AttributeIcon mIcon;
	private AttributeIcon cIcon;
	private AttributeIcon gIcon;
	
	/// <summary>
	/// Counter labels written by Update from the player's almightyBP, seniorAlmightyBP and
	/// accessoryFragment counts.
	/// </summary>
	public UILabel ptBluePrint;
	public UILabel gjBluePrint;
	public UILabel lingjianLabel;
	
	//三个类型各自的背景
	public UISprite ptBluePrintSprite;
	public UISprite gjBluePrintSprite;
	public UISprite lingjianSprite;
	
	//钻石和金币
	public UISprite zuanshiSprite;
	public UISprite jinbiSprite;
	private UISprite starWarSprite;
	private UILabel starWarLabel;
	
	public void Start(){
		UIUtil.extendBg("ArenaBG", false, true);
		// For the exchange, supply and star-war types the hint widget keeps its scene state; for
		// any other starting type it is hidden.
		if(this.storeType != StoreType.ACCESSORY_EXCHANGE_STORE
			&& this.storeType != StoreType.BLUE_PRINT_EXCHANGE_STORE
			&& this.storeType != StoreType.SUPPLY_STORE
			&& this.storeType != StoreType.STAR_WAR_STORE){
			mStoreHintWidget.gameObject.SetActive(false);
		}
		// init uses the xiaohaoWidget references bound in Awake, which Unity runs before Start.
		this.init();
		
	}
	
	/// <summary>
	/// Binds children by fixed hierarchy paths, overwriting any values set in the inspector; if a
	/// path is missing, FindChild returns null and the GetComponent call on it throws.
	/// </summary>
	public void Awake(){
		
		//补给商店加的状态
		supplyWidget = this.transform.FindChild("StoreFR/bujiWidget").GetComponent<UIWidget>();
		supplyButton = this.transform.FindChild("StoreFR/bujiButton").GetComponent<UIButton>();
		
		cishuLabel1 = this.transform.FindChild("StoreFR/bujiWidget/Sprite1/cishu").GetComponent<UILabel>();
		shouyiLabel1 = this.transform.FindChild("StoreFR/bujiWidget/Sprite1/shouyi").GetComponent<UILabel>();
		xiaohaoLabel1 = this.transform.FindChild("StoreFR/bujiWidget/Sprite1/xiaohao").GetComponent<UILabel>();
		xiaohaoWidget1 = this.transform.FindChild("StoreFR/bujiWidget/Sprite1/Container").GetComponent<UIWidget>();
		
		cishuLabel2 = this.transform.FindChild("StoreFR/bujiWidget/Sprite2/cishu").GetComponent<UILabel>();
		shouyiLabel2 = this.transform.FindChild("StoreFR/bujiWidget/Sprite2/shouyi").GetComponent<UILabel>();
		xiaohaoLabel2 = this.transform.FindChild("StoreFR/bujiWidget/Sprite2/xiaohao").GetComponent<UILabel>();
		xiaohaoWidget2 = this.transform.FindChild("StoreFR/bujiWidget/Sprite2/Container").GetComponent<UIWidget>();
		
		cishuLabel3 = this.transform.FindChild("StoreFR/bujiWidget/Sprite3/cishu").GetComponent<UILabel>();
		shouyiLabel3 = this.transform.FindChild("StoreFR/bujiWidget/Sprite3/shouyi").GetComponent<UILabel>();
		xiaohaoLabel3 = this.transform.FindChild("StoreFR/bujiWidget/Sprite3/xiaohao").GetComponent<UILabel>();
		xiaohaoWidget3 = this.transform.FindChild("StoreFR/bujiWidget/Sprite3/Container").GetComponent<UIWidget>();
		
		
		// Each counter label sits under its own background sprite, and the tab handlers show or
		// hide those sprites per store.
		ptBluePrint = this.transform.FindChild("lantuBG/AllBluePrintAttributeIcon/Label").GetComponent<UILabel>();
		gjBluePrint = this.transform.FindChild("gjlantuBG/HighAllBluePrintAttributeIcon/Label").GetComponent<UILabel>();
		lingjianLabel = this.transform.FindChild("lingjianBG/MechPartAttributeIcon/Label").GetComponent<UILabel>();
		ptBluePrintSprite = this.transform.FindChild("lantuBG").GetComponent<UISprite>();
		gjBluePrintSprite = this.transform.FindChild("gjlantuBG").GetComponent<UISprite>();
		lingjianSprite = this.transform.FindChild("lingjianBG").GetComponent<UISprite>();
		zuanshiSprite = this.transform.FindChild("creaditBG").GetComponent<UISprite>();
		jinbiSprite = this.transform.FindChild("GoldBG").GetComponent<UISprite>();
		starWarSprite = this.transform.FindChild("starWarBG").GetComponent<UISprite>();
		starWarLabel = this.transform.FindChild("starWarBG/StarWarAttributeIcon/Label").GetComponent<UILabel>();
		
	}
	
	/// <summary>
	/// Rewrites every currency counter each frame so purchases show without any explicit refresh; a
	/// missing item holder is shown as 0.
	/// </summary>
	public void Update(){
		this.goldResource.text = this.player.money + "";
		this.creditResource.text = this.player.token + "";
		this.gasLabel.text = this.player.gas + "";
		
		this.crystalLabel.text = this.player.crystal + "";
		this.starWarLabel.text = this.player.starWarToken + "";
		
		if (this.player.almightyBP != null)
		{
			this.ptBluePrint.text = this.player.almightyBP.count + "";
		}
		else
		{
			this.ptBluePrint.text = 0 + "";	
		}
		
		if (this.player.seniorAlmightyBP != null)
		{
			this.gjBluePrint.text = this.player.seniorAlmightyBP.count + "";
		}
		else 
		{
			this.gjBluePrint.text = 0 + "";	
		}
		
		if (this.player.accessoryFragment != null)
		{
			this.lingjianLabel.text = this.player.accessoryFragment.count + "";
		}
		else	
		{
			this.lingjianLabel.text = 0 + "";
		}
		
		// In the supply store the three rows are also redrawn every frame, keeping counts and
		// free-purchase text in step with player data.
		if (storeType == StoreType.SUPPLY_STORE)
		{
			showSupplyWidget();
		}			
	}
	
	/// <summary>
	/// On revisit, hides the shared background and resyncs the timing icons with the cached store:
	/// icon i gets loot table i and is refreshed, and icons past the table count are destroyed.
	/// Example: 5 icons and 3 tables leave icons 0 to 2 refreshed and destroy icons 3 and 4.
	/// </summary>
	public override void onReview(){
		base.onReview();
		GameRoot.uibg.SetActive(false);
		for (int i=0; i<this.limitGoodsList.GetChildList().Count; i++)
		{
			LimitBagIcon limitIcon = this.limitGoodsList.transform.GetChild (i).GetComponent<LimitBagIcon> ();
		
			if(limitIcon != null && i < store.lootTableList.Length)
			{
				limitIcon.localLootTable = store.lootTableList[i];
				limitIcon.refresh();
			}
			
			if(limitIcon != null && i >= store.lootTableList.Length)
			{
				UnityEngine.Object.Destroy(limitIcon.gameObject);
			}	
			
		}
	}
	public override void onClose(){
	
	} 
	/// <summary>
	/// VIP tab: of the content widgets only vipWidget stays active, the extra currency and
	/// blueprint counters are hidden, and refreshStore fetches VIP goods into vipGoodsList.
	/// </summary>
	public void vipButtonOnClick(){
		mStoreHintWidget.gameObject.SetActive(false);
		this.storeType = StoreType.VIP_STORE;
		this.goodsWidget.gameObject.SetActive(false);
		this.limitGoodsWidget.gameObject.SetActive(false);
		this.vipWidget.gameObject.SetActive(true);
		this.chestWidget.gameObject.SetActive(false);
		this.supplyWidget.gameObject.SetActive(false);
		
		gasSprite.gameObject.SetActive(false);
		crystalSprite.gameObject.SetActive(false);
		
		ptBluePrintSprite.gameObject.SetActive(false);
		gjBluePrintSprite.gameObject.SetActive(false);
		lingjianSprite.gameObject.SetActive(false);
		
		this.refreshStore();
	}
	
	/// <summary>
	/// Shows the chest widget created in init without touching storeType or refreshing, so
	/// storeType keeps whatever value it had before.
	/// </summary>
	public void resourceButtonOnClick(){
		mStoreHintWidget.gameObject.SetActive(false);
		this.goodsWidget.gameObject.SetActive(false);
		this.limitGoodsWidget.gameObject.SetActive(false);
		this.vipWidget.gameObject.SetActive(false);
		this.chestWidget.gameObject.SetActive(true);
		this.supplyWidget.gameObject.SetActive(false);
		
		gasSprite.gameObject.SetActive(false);
		crystalSprite.gameObject.SetActive(false);
		ptBluePrintSprite.gameObject.SetActive(false);
		gjBluePrintSprite.gameObject.SetActive(false);
		lingjianSprite.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Timing tab: goods arrive as LimitBagIcons in limitGoodsList.
	/// </summary>
	public void giftBagButtonOnClick(){
		mStoreHintWidget.gameObject.SetActive(false);
		this.storeType = StoreType.TIMING_STORE;
		this.goodsWidget.gameObject.SetActive(false);
		this.chestWidget.gameObject.SetActive(false);
		this.limitGoodsWidget.gameObject.SetActive(true);
		this.vipWidget.gameObject.SetActive(false);
		this.supplyWidget.gameObject.SetActive(false);
		
		gasSprite.gameObject.SetActive(false);
		crystalSprite.gameObject.SetActive(false);
		
		ptBluePrintSprite.gameObject.SetActive(false);
		gjBluePrintSprite.gameObject.SetActive(false);
		lingjianSprite.gameObject.SetActive(false);
		
		
		this.refreshStore();
	}
	
	/// <summary>
	/// The only tab that turns the hint widget on; storeType is set to SECRET_STORE just before
	/// refreshStore, which is where the value is first read.
	/// </summary>
	public void mistycalButtonOnClick(){
		
		this.mStoreHintWidget.gameObject.SetActive(true);
		this.goodsWidget.gameObject.SetActive(true);
		this.chestWidget.gameObject.SetActive(false);
		this.limitGoodsWidget.gameObject.SetActive(false);
		this.supplyWidget.gameObject.SetActive(false);
		this.vipWidget.gameObject.SetActive(false);
		
		gasSprite.gameObject.SetActive(false);
		crystalSprite.gameObject.SetActive(false);
		
		ptBluePrintSprite.gameObject.SetActive(false);
		gjBluePrintSprite.gameObject.SetActive(false);
		lingjianSprite.gameObject.SetActive(false);
		
		this.storeType = StoreType.SECRET_STORE;
		this.refreshStore();
	}
	
	/// <summary>
	/// Turns the tab bar into the exchange set: the regular store tab buttons are hidden, only the
	/// blueprint and accessory buttons remain, both blueprint counters are shown, and the diamond
	/// and gold counters are hidden.
	/// </summary>
	public void bluePrintButtonOnclick()
	{
		goodsWidget.gameObject.SetActive(false);
		limitGoodsWidget.gameObject.SetActive(false);
		vipWidget.gameObject.SetActive(false);
		bluePrintWidget.gameObject.SetActive(true);
		
		baoxiangButton.gameObject.SetActive(false);
		shenmiButton.gameObject.SetActive(false);
		vipButton.gameObject.SetActive(false);
		xianshiButton.gameObject.SetActive(false);
		supplyButton.gameObject.SetActive(false);
		blueprintButton.gameObject.SetActive(true);
		accessoryButton.gameObject.SetActive(true);
		
		ptBluePrintSprite.gameObject.SetActive(true);
		gjBluePrintSprite.gameObject.SetActive(true);
		lingjianSprite.gameObject.SetActive(false);
		
		zuanshiSprite.gameObject.SetActive(false);
		jinbiSprite.gameObject.SetActive(false);
		
		blueprintToggle.value = true;
		
		storeType = StoreType.BLUE_PRINT_EXCHANGE_STORE;
		
		
		refreshStore();
	}
	
	/// <summary>
	/// Same tab-bar layout as the blueprint tab, but shows only the accessory counter and selects
	/// the accessory toggle.
	/// </summary>
	public void accessoryButtonOnclick()
	{
		goodsWidget.gameObject.SetActive(false);
		limitGoodsWidget.gameObject.SetActive(false);
		vipWidget.gameObject.SetActive(false);
		bluePrintWidget.gameObject.SetActive(true);
		
		baoxiangButton.gameObject.SetActive(false);
		shenmiButton.gameObject.SetActive(false);
		vipButton.gameObject.SetActive(false);
		xianshiButton.gameObject.SetActive(false);
		supplyButton.gameObject.SetActive(false);
		blueprintButton.gameObject.SetActive(true);
		accessoryButton.gameObject.SetActive(true);
		
		ptBluePrintSprite.gameObject.SetActive(false);
		gjBluePrintSprite.gameObject.SetActive(false);
		lingjianSprite.gameObject.SetActive(true);
		
		zuanshiSprite.gameObject.SetActive(false);
		jinbiSprite.gameObject.SetActive(false);
		
		accessoryToggle.value = true;
		
		storeType = StoreType.ACCESSORY_EXCHANGE_STORE;
		
		refreshStore();
	}
	
	/// <summary>
	/// Does not call refreshStore itself: viewResourceShop fetches supply data and its callback
	/// doNothingCallback calls refreshStore, which for SUPPLY_STORE only redraws the rows.
	/// </summary>
	public void supplyButtonOnclick()
	{
		mStoreHintWidget.gameObject.SetActive(false);
		this.storeType = StoreType.SUPPLY_STORE;
		this.goodsWidget.gameObject.SetActive(false);
		this.chestWidget.gameObject.SetActive(false);
		this.limitGoodsWidget.gameObject.SetActive(false);
		this.vipWidget.gameObject.SetActive(false);
		this.supplyWidget.gameObject.SetActive(true);
		
		gasSprite.gameObject.SetActive(true);
		crystalSprite.gameObject.SetActive(true);
		PlayerAction.viewResourceShop(doNothingCallback);
	}
	
	/// <summary>
	/// Hides every tab button, including blueprint and accessory, and shows only the star-war
	/// counter; its goods share bluePrintList with the exchange stores.
	/// </summary>
	public void StarWarButtonOnclick()
	{
		mStoreHintWidget.gameObject.SetActive(false);
		goodsWidget.gameObject.SetActive(false);
		limitGoodsWidget.gameObject.SetActive(false);
		vipWidget.gameObject.SetActive(false);
		bluePrintWidget.gameObject.SetActive(true);
		
		baoxiangButton.gameObject.SetActive(false);
		shenmiButton.gameObject.SetActive(false);
		vipButton.gameObject.SetActive(false);
		xianshiButton.gameObject.SetActive(false);
		supplyButton.gameObject.SetActive(false);
		blueprintButton.gameObject.SetActive(false);
		accessoryButton.gameObject.SetActive(false);
		
		ptBluePrintSprite.gameObject.SetActive(false);
		gjBluePrintSprite.gameObject.SetActive(false);
		lingjianSprite.gameObject.SetActive(false);
		
		zuanshiSprite.gameObject.SetActive(false);
		jinbiSprite.gameObject.SetActive(false);
		starWarSprite.gameObject.SetActive(true);
		
		storeType = StoreType.STAR_WAR_STORE;
		
		refreshStore();
	}
	
	/// <summary>
	/// Shows refreshPrice inside the REFRESH_SECRET_STORE text; on confirm, UIUtil checks the token
	/// balance before sureBuyRefresshToken runs.
	/// </summary>
	public void refreshButtonOnClick(){
		TipUtil.createCommonTip(StringConstants.replace(StringConstants.REFRESH_SECRET_STORE,(this.refreshPrice).ToString()),new GameRoot.VVF(this.confirm));
	}
	
	public void confirm()
	{
		UIUtil.judgeTokenEnoughOrNotAndCallBack(refreshPrice, sureBuyRefresshToken);
	}
	
	
	public void sureBuyRefresshToken()
	{
		// The index mapping and secret-store grids are emptied before the request, because the
		// reply rebuilds them from index 0.
		this.dictionary.Clear();
		cleanGoodsList();
		
		// Any type other than the two exchange stores falls through to the secret-store refresh;
		// every reply goes to showStoreCallBack, the same as a normal view.
		if (storeType == StoreType.BLUE_PRINT_EXCHANGE_STORE) {
			StoreAction.refreshBpExchangeStoreGoods(showStoreCallBack);
		} else if (storeType == StoreType.ACCESSORY_EXCHANGE_STORE) {
			StoreAction.refreshAccExchangeStoreGoods(showStoreCallBack);
		} else {
			StoreAction.refreshSecretStoreGoods(showStoreCallBack);	
		}
	}

	/// <summary>
	/// Takes the Store from the first result object and rebuilds the grid for the current
	/// storeType, which is read when the reply arrives, not when the request was sent.
	/// </summary>
	public void showStoreCallBack(Result res = null){
		store = res.objects[0] as Store;
		
		// Secret store: item visuals come from lootTableUI, prices from storeGoddsPriceList, names
		// and sold-out masks from goodsBGList, and click targets from goodsList, all matched by
		// index i.
		if (this.storeType == StoreType.SECRET_STORE) {
			cleanGoodsList();
			// 下一次刷新倒计时
			if (this.store.nextRefreshHour != 0) {
				this.shenmiTime.text = StringConstants.NEXT_REFRESH_TIME +  this.store.nextRefreshHour +":00";
			}
			
			if(this.store.lootTableList != null && this.store.lootTableList.Length > 0)
			{
				this.refreshPrice = this.store.refreshPrice;
				for (int i = 0; i < this.store.lootTableList.Length ;i++) {
					
					// The single lootTableUI is given each table's settings in turn and asked to
					// show its list without press tips.
					lootTableUI.lootSettings = this.store.lootTableList[i].settings;
					lootTableUI.addPressTip = false;
					lootTableUI.showLootList(false);
					
					// Only the first requirement becomes a price icon, cast to PlayerAttributeReq;
					// a table with no requirements adds no price icon.
					if(this.store.lootTableList[i].requirementList!= null && this.store.lootTableList[i].requirementList.Length > 0)
					{
						PlayerAttributeReq require = this.store.lootTableList[i].requirementList[0] as PlayerAttributeReq;
						AttributeIcon goodsResourceIcon = AttributeIcon.CreateAttributeIcon(require.value,(PlayerAttribute) require.paType,this.storeGoddsPriceList.gameObject, 0f);
					}
					
					StoreIcon1 goodsIcon = null;
					// An existing background slot at index i is reused and relabelled; a new icon
					// is created only when no slot exists there.
					if(this.goodsBGList.GetChildList().Count <= i)
					{
						goodsIcon = StoreIcon1.createStoreIcon(this.goodsBGList.gameObject);
						goodsIcon.name.text = this.store.lootTableList[i].name;
						
					}else if(this.goodsBGList.GetChildList().Count > i)
					{
						goodsIcon = this.goodsBGList.GetChild(i).GetComponent<StoreIcon1>();
						goodsIcon.name.text = this.store.lootTableList[i].name;
					}
					// goodsSoldOut is a single string, and a table counts as sold out when its
					// label occurs anywhere in it.
					if(this.store.goodsSoldOut!= null && this.store.goodsSoldOut.Contains(this.store.lootTableList[i].getLabel()))
					{
						goodsIcon.shouqinMask.gameObject.SetActive(true);
					}else
					{
						goodsIcon.shouqinMask.gameObject.SetActive(false);
					}
					// Dictionary.Add throws on a duplicate key, so any old entry for the same
					// child is removed first.
					if(dictionary.ContainsKey(goodsList.GetChild(i).gameObject))
					{
						dictionary.Remove(goodsList.GetChild(i).gameObject);
					}
					dictionary.Add(goodsList.GetChild(i).gameObject,this.store.lootTableList[i]);
				}
				// Lays out the three grids and then attaches ButtonOnClick to every goodsList
				// child.
				lootTableUI.lootItems.Reposition();
				storeGoddsPriceList.Reposition();
				goodsBGList.Reposition();
				addButtonOnClickIcon();
				
			}
		} else if (this.storeType == StoreType.TIMING_STORE) {
			
			cleanLimitGoodsList();
			LootTable[] list = store.lootTableList;
			string goodsSoldOut = store.goodsSoldOut;
			if(list != null && list.Length > 0)
			{
				for (int i = 0; i < list.Length; i++) {
					LimitBagIcon limitIcon = LimitBagIcon.createLimitBagIcon(this.limitGoodsList.gameObject,list[i],store,-1);
					limitIcon.onClick = showLimitBagGoodsList;
				}
			}
			limitGoodsList.Reposition();
			
		} else if (this.storeType == StoreType.VIP_STORE) {
			
			cleanLimitGoodsList();
			LootTable[] list = store.lootTableList;
			string goodsSoldOut = store.goodsSoldOut;
			if(list != null && list.Length > 0)
			{
				for (int i = 0; i < list.Length; i++) {
					LimitBagIcon limitIcon = LimitBagIcon.createLimitBagIcon(this.vipGoodsList.gameObject,list[i],store,-1);
					limitIcon.onClick = showLimitBagGoodsList;
				}
			}
			vipGoodsList.Reposition();
		} else if (this.storeType == StoreType.BLUE_PRINT_EXCHANGE_STORE)	{
			// Exchange stores draw into bluePrintList; sold-out icons get both the visible mask
			// and soldOut set to true.
			cleanLimitGoodsList();
			// 下一次刷新倒计时
			if (this.store.nextRefreshHour != 0) {
				this.shenmiTime.text = StringConstants.NEXT_REFRESH_TIME +  this.store.nextRefreshHour +":00";
			}
			
			// refreshPrice is updated even when the reply has no goods.
			this.refreshPrice = this.store.refreshPrice;
			LootTable[] list = store.lootTableList;
			string goodsSoldOut = store.goodsSoldOut;
			
			if(list != null && list.Length > 0)
			{
				for (int i=0; i<list.Length; i++) {
					LimitBagIcon bpIcon = LimitBagIcon.createLimitBagIcon(this.bluePrintList.gameObject, list[i], store, (int)storeType);

					bpIcon.onClick = showLimitBagGoodsList;

					if(this.store.goodsSoldOut!= null && this.store.goodsSoldOut.Contains(this.store.lootTableList[i].getLabel()))
					{
						bpIcon.shouqinMask.gameObject.SetActive(true);
						bpIcon.soldOut = true;
					}else
					{
						bpIcon.shouqinMask.gameObject.SetActive(false);
					}
				}
			}	
			bluePrintList.Reposition();
		} else if (this.storeType == StoreType.ACCESSORY_EXCHANGE_STORE)	{
			cleanLimitGoodsList();
			// 下一次刷新倒计时
			if (this.store.nextRefreshHour != 0) {
				this.shenmiTime.text = StringConstants.NEXT_REFRESH_TIME +  this.store.nextRefreshHour +":00";
			}
			
			this.refreshPrice = this.store.refreshPrice;
			LootTable[] list = store.lootTableList;
			string goodsSoldOut = store.goodsSoldOut;
			
			if(list != null && list.Length > 0)
			{
				for (int i=0; i<list.Length; i++) {
					LimitBagIcon bpIcon = LimitBagIcon.createLimitBagIcon(this.bluePrintList.gameObject, list[i], store, (int)storeType);

					bpIcon.onClick = showLimitBagGoodsList;

					if(this.store.goodsSoldOut!= null && this.store.goodsSoldOut.Contains(this.store.lootTableList[i].getLabel()))
					{
						bpIcon.shouqinMask.gameObject.SetActive(true);
						bpIcon.soldOut = true;
					}else
					{
						bpIcon.shouqinMask.gameObject.SetActive(false);
					}
				}
			}	
			bluePrintList.Reposition();
		} else if (this.storeType == StoreType.STAR_WAR_STORE)	{
			// The star-war branch leaves the refresh timer and refreshPrice unchanged.
			cleanLimitGoodsList();
			
			
			LootTable[] list = store.lootTableList;
			string goodsSoldOut = store.goodsSoldOut;
			
			if(list != null && list.Length > 0)
			{
				for (int i=0; i<list.Length; i++) {
					LimitBagIcon swIcon = LimitBagIcon.createLimitBagIcon(this.bluePrintList.gameObject, list[i], store, (int)storeType);

					swIcon.onClick = showLimitBagGoodsList;

					if(this.store.goodsSoldOut!= null && this.store.goodsSoldOut.Contains(this.store.lootTableList[i].getLabel()))
					{
						swIcon.shouqinMask.gameObject.SetActive(true);
						swIcon.soldOut = true;
					}else
					{
						swIcon.shouqinMask.gameObject.SetActive(false);
					}
				}
			}	
			bluePrintList.Reposition();
		}
	}
	
	/// <summary>
	/// Opens a LimitBagPanel for the clicked table; a background click closes it without a tween,
	/// and a purchase there calls onBuyGoods, which reloads the current store.
	/// </summary>
	public void showLimitBagGoodsList(LootTable lootTable)
	{
		LimitBagPanel limitBagPanel = UIUtil.createComponentUI("LimitBagPanel", null, true) as LimitBagPanel;
		UIUtil.addBGCB (limitBagPanel.gameObject, limitBagPanel.removeUIWithoutTween);
		// lootTable is assigned before init, so init already has the table when it receives the
		// store type.
		limitBagPanel.lootTable = lootTable;
		limitBagPanel.init(this.storeType);
		limitBagPanel.onBuy = onBuyGoods;
	} 
	
	private void onBuyGoods()
	{
		refreshStore();
	}
	
	/// <summary>
	/// Destroys every child of the VIP, timing and blueprint grids. Object.Destroy waits until the
	/// end of the frame, so child counts stay fixed while each loop runs and every index is
	/// visited.
	/// </summary>
	public void cleanLimitGoodsList(){
		if(vipGoodsList.GetChildList().Count > 0)
		{
			for (int i = 0; i < vipGoodsList.GetChildList().Count; i++) {
				Object.Destroy (vipGoodsList.GetChild (i).gameObject);
			}
		}
		vipGoodsList.Reposition();
		
		if(limitGoodsList.GetChildList().Count > 0)
		{
			for (int i = 0; i < limitGoodsList.GetChildList().Count; i++) {
				Object.Destroy (limitGoodsList.GetChild (i).gameObject);
			}
		}
		limitGoodsList.Reposition();
		
		// bluePrintList is flagged with repositionNow, so its layout happens on the grid's next
		// update rather than immediately.
		for (int i=0; i<bluePrintList.transform.childCount; i++) 
		{
			GameObject go = bluePrintList.transform.GetChild(i).gameObject;
			Object.Destroy(go);
			bluePrintList.repositionNow = true;
		}
	}
	
	/// <summary>
	/// Empties the secret-store goods and price grids and flags both for layout; goodsBGList is
	/// left alone because showStoreCallBack reuses its slots by index.
	/// </summary>
	public void cleanGoodsList(){
		if(goodsList.GetChildList().Count > 0)
		{
			for (int i = 0; i < goodsList.GetChildList().Count; i++) {
				Object.Destroy (goodsList.GetChild ( i).gameObject);
			}
		}
		
		if(storeGoddsPriceList.GetChildList().Count > 0)
		{
			for (int i = 0; i < storeGoddsPriceList.GetChildList().Count; i++) {
				Object.Destroy (storeGoddsPriceList.GetChild (i).gameObject);
			}
		}
		
		goodsList.repositionNow = true;
		storeGoddsPriceList.repositionNow = true;
		
		
	}
	
	/// <summary>
	/// Assigning onClick replaces any earlier handler, so repeated calls after each reload do not
	/// stack handlers.
	/// </summary>
	public void addButtonOnClickIcon()
	{
		if(null != goodsList && goodsList.transform.childCount > 0)
		{
			for (int i = 0; i < goodsList.transform.childCount; i++) {
				GameObject go = goodsList.GetChild(i).gameObject;
				UIEventListener.Get(go).onClick = ButtonOnClick;
			}
		}
	}
	
	/// <summary>
	/// Objects missing from dictionary and tables with no requirements do nothing. Affordability
	/// compares the first requirement with player.getResource. Example: a 200 CREDIT price with 150
	/// tokens opens the recharge prompt, while 250 tokens opens the SURE_BUY tip, whose
	/// confirmation runs buyGoods.
	/// </summary>
	public void ButtonOnClick(GameObject go){
		
		LootTable lootTable;
		Player player = DataStore.currentPlayer;
		PlayerAttributeReq require;
		bool exist = dictionary.TryGetValue(go, out lootTable);
		if(exist){
			// Stored before the checks so that buyGoods, called later from the tip, knows which
			// item to buy.
			currentGoodsLabel = lootTable.getLabel();
			if(lootTable.requirementList != null && lootTable.requirementList.Length > 0)
			{
				
				require = lootTable.requirementList[0] as PlayerAttributeReq;
				float totalResource = player.getResource((PlayerAttribute)require.paType);
				if(totalResource >= require.value){
					
					TipUtil.createCommonTip(StringConstants.SURE_BUY,new GameRoot.VVF(buyGoods));
					
				}else
				{
					PlayerAttribute resourceType = (PlayerAttribute)require.paType;
					if(resourceType == PlayerAttribute.CREDIT){
						TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO,new GameRoot.VVF(RechargeUI.openRechargeUI));
						
					}else if(resourceType == PlayerAttribute.MONEY)
					{
						TipUtil.createCommonTip(StringConstants.MONEY_NOTENOUGH_INFO,new GameRoot.VVF(BuyGoldUI.openBuyGoldUI));
						
					}else
					{
						TipUtil.createInfoTip(StringConstants.RESOURCE_NOT_ENOUGH_BUY);
					}
				}	
			}
		}
	}
	
	/// <summary>
	/// The reply goes to bugGoodsCallBack, which expects the Store at index 0 and the Player at
	/// index 1.
	/// </summary>
	public void buyGoods(){
		StoreAction.buyGood((int)storeType+"",this.currentGoodsLabel,this.bugGoodsCallBack);
	}
	
	/// <summary>
	/// Central reload shared by the tab handlers, purchase callbacks and onBuyGoods: clears both
	/// grid groups, then requests the store from the server or, for SUPPLY_STORE, redraws the rows
	/// locally.
	/// </summary>
	private void refreshStore(){
		cleanLimitGoodsList();
		cleanGoodsList();
		
		if(storeType != StoreType.SUPPLY_STORE)
		{
			StoreAction.viewStore((int)storeType+"",this.showStoreCallBack);
		}else
		{
			showSupplyWidget();
		}
	}
	
	/// <summary>
	/// Fills the three supply rows from DataStore.currentPlayer. The gold row always shows its
	/// price. The gas and crystal rows show a free-count text in place of the cost icon while free
	/// purchases remain: restFreeBuyGasTimes 2 hides gIcon and shows FREE, 2 and COUNT_TIME, while
	/// 0 shows gIcon with buyGasPrice.
	/// </summary>
	public void showSupplyWidget()
	{
		Player player = DataStore.currentPlayer;
		
		cishuLabel1.text = player.goldPointingTimes + "/" + player.goldPointingTimeLimit;
		shouyiLabel1.text = player.goldPointingBaseMoneyReward + "";
		
		mIcon.setAmount(player.goldPointingPrice, -1f, true);	
		
		// The gas and crystal rows share buyResourceLimit as their limit.
		cishuLabel3.text = player.buyCrystalTimes + "/" + player.buyResourceLimit;
		shouyiLabel3.text = player.buyCrystalUnit + "";
		
		if(player.restFreeBuyCrystalTimes > 0)
		{
			xiaohaoLabel3.text = StringConstants.FREE + player.restFreeBuyCrystalTimes + StringConstants.COUNT_TIME;
			cIcon.gameObject.SetActive(false);
			xiaohaoLabel3.gameObject.SetActive(true);

		}else
		{
			cIcon.gameObject.SetActive(true);
			xiaohaoLabel3.gameObject.SetActive(false);
			cIcon.setAmount(player.buyCrystalPrice, -1f, true);	
		}
		
		cishuLabel2.text = player.buyGasTimes + "/" + player.buyResourceLimit;
		shouyiLabel2.text = player.buyGasUnit + "";
		
		if(player.restFreeBuyGasTimes > 0)
		{
			xiaohaoLabel2.text = StringConstants.FREE + player.restFreeBuyGasTimes + StringConstants.COUNT_TIME;
			xiaohaoLabel2.gameObject.SetActive(true);
			gIcon.gameObject.SetActive(false);
		}else
		{
			gIcon.gameObject.SetActive(true);
			xiaohaoLabel2.gameObject.SetActive(false);
			gIcon.setAmount(player.buyGasPrice, -1f, true);	
		}

	}
	
	/// <summary>
	/// The limit is checked before the price: at 5 of 5 purchases the limit tip appears even with
	/// enough tokens. Otherwise a price no higher than the token balance runs buyGas, whose
	/// callback reloads the store, and any higher price opens the recharge prompt.
	/// </summary>
	public void onClickBuyGasBtn()
	{
		if(DataStore.currentPlayer.buyGasTimes >= DataStore.currentPlayer.buyResourceLimit)
		{
			TipUtil.createInfoTip(StringConstants.BUY_GAS_TOPLIMIT);
		}else if(DataStore.currentPlayer.buyGasPrice <= DataStore.currentPlayer.token){
			PlayerAction.buyGas(doNothingCallback);
		}else
		{
			TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO,new GameRoot.VVF(RechargeUI.openRechargeUI), null,StringConstants.TO_RECHARGE);
		}
	}
	
	/// <summary>
	/// Same order of checks as the gas button, using the crystal count and price.
	/// </summary>
	public void onClickBuyCrystalBtn()
	{
		if(DataStore.currentPlayer.buyCrystalTimes >= DataStore.currentPlayer.buyResourceLimit)
		{
			TipUtil.createInfoTip(StringConstants.BUY_CRYSTAL_TOPLIMIT);
		}else if(DataStore.currentPlayer.buyCrystalPrice <= DataStore.currentPlayer.token){
			PlayerAction.buyCrystal(doNothingCallback);		
		}else
		{
			TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO,new GameRoot.VVF(RechargeUI.openRechargeUI), null,StringConstants.TO_RECHARGE);
		}
	}
	
	public void onClickBuyGoldBtn()
	{
		BuyGoldUI buyGoldUI = UIUtil.createComponentUI("BuyGoldUI",null,true) as BuyGoldUI;
	}
	
	/// <summary>
	/// Ignores the result and reloads through refreshStore, which in the supply store redraws the
	/// rows.
	/// </summary>
	public void doNothingCallback(Result res)
	{
		refreshStore();
	}
	
	/// <summary>
	/// Updates the gold and credit labels from the returned Player before reloading the store.
	/// </summary>
	public void bugGoodsCallBack(Result res){
		Store store = res.objects[0] as Store;
		Player player = res.objects[1] as Player;
		goldResource.text = player.money + "";
		this.creditResource.text = player.token  + "";
		
		refreshStore();
	}
	
	
	
	/// <summary>
	/// Creates the three cost icons, resets the scroll view, clears storeGoodList, caches the
	/// player and writes the gold and credit labels. The exchange, supply and star-war types stop
	/// there. Other types also disable the VIP button when PlatformManager.showVIP is false, create
	/// ChestUI under this panel, make its widget the new chestWidget, and hide the goods and timing
	/// widgets.
	/// </summary>
	public void init()
	{
		mIcon = AttributeIcon.CreateAttributeIcon(0f, PlayerAttribute.CREDIT, this.xiaohaoWidget1.gameObject,0f);
		cIcon = AttributeIcon.CreateAttributeIcon(0f, PlayerAttribute.CREDIT, this.xiaohaoWidget3.gameObject,0f);
		gIcon = AttributeIcon.CreateAttributeIcon(0f, PlayerAttribute.CREDIT, this.xiaohaoWidget2.gameObject,0f);
		
		scrollView.ResetPosition();
		clearStoreGoodList();
		this.player = DataStore.currentPlayer;
		this.goldResource.text = player.money + "";
		this.creditResource.text = player.token + "";
		
		if (storeType == StoreType.BLUE_PRINT_EXCHANGE_STORE || storeType == StoreType.ACCESSORY_EXCHANGE_STORE
			|| storeType == StoreType.SUPPLY_STORE || storeType == StoreType.STAR_WAR_STORE)
		{
			return;
		}
	
		if(!PlatformManager.showVIP){
			vipBtn.isEnabled = false;	
			vipBtn.GetComponentInChildren<UILabel>().text = StringConstants.NOT_OPEN;
		}
		
		ChestUI chestUI = UIUtil.createComponentUI("ChestUI",this.gameObject) as ChestUI;
		this.chestWidget = chestUI.GetComponent<UIWidget>();
		this.goodsWidget.gameObject.SetActive(false);
		this.limitGoodsWidget.gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// First step of gold pointing: stores the price in needToken and stops with a limit tip once
	/// goldPointingTimes reaches goldPointingTimeLimit. Otherwise it opens a tip showing price,
	/// amount and currency name, and confirming it calls the parameterless overload.
	/// </summary>
	public void buyGoldResource(int resource,PlayerAttribute type)
	{
		// Stays empty unless type is MONEY, so the tip's currency name is blank for any other
		// type.
		string buyMoney = string.Empty;
		this.needToken = DataStore.currentPlayer.goldPointingPrice;
		if(DataStore.currentPlayer.goldPointingTimes >= DataStore.currentPlayer.goldPointingTimeLimit)
		{
			TipUtil.createInfoTip(StringConstants.TODAY_BUY_MONEY_TOPLIMIT);
			return;
		}
		
		if(type == PlayerAttribute.MONEY){
			buyMoney = StringConstants.GOLD_COIN;
		}
		
		TipUtil.createCommonTip(StringConstants.replace(StringConstants.BUY_GOLD_RESOURCES,this.needToken+"",resource+"",buyMoney),new GameRoot.VVF(this.buyGoldResource));
		
	}
	
	/// <summary>
	/// Confirmation step: checks tokens against needToken set by the overload above; when there are
	/// enough, the goldPointing reply goes to buyGoldResourceCallBack.
	/// </summary>
	public void buyGoldResource()
	{
		
		if(this.needToken <= DataStore.currentPlayer.token)
		{
			PlayerAction.goldPointing(this.buyGoldResourceCallBack );
		}else
		{
			TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO,new GameRoot.VVF(RechargeUI.openRechargeUI), null,StringConstants.TO_RECHARGE);
		}
	}
	
	
	/// <summary>
	/// Expects the Player at index 0 and the LootResult at index 1. The multiplier uses integer
	/// division: a moneyLoot of 3000 over a base reward of 1000 shows X 3, and 2500 shows X 2. The
	/// label is reset to the origin at full opacity, then rises 100 units while fading out over one
	/// second.
	/// </summary>
	public void buyGoldResourceCallBack(Result res = null) {
		Player player = null;
		
		LootResult lootResult = null;
		if(res != null && res.objects.Length > 0)
		{
			player = res.objects[0] as Player;
			lootResult = res.objects[1] as LootResult;
			this.creditResource.text = player.token +"";
			this.goldResource.text = player.money +"";
			this.goldIcon.titleName.text = StringConstants.BUY_MONEY + player.goldPointingTimes + "/" + player.goldPointingTimeLimit +")";
			this.goldIcon.needTokenNum.text = DataStore.currentPlayer.goldPointingPrice +"";
			int times = lootResult.moneyLoot/player.goldPointingBaseMoneyReward;
			
			this.goldIcon.beishuLabel.text = player.goldPointingBaseMoneyReward + StringConstants.GOLD_COIN + " X " + times;
			this.goldIcon.beishuLabel.transform.localPosition = new Vector3(0,0,0);
			goldIcon.beishuLabel.color = new Color(1,1,1,1);
			TweenPosition.Begin(goldIcon.beishuLabel.gameObject, 1, new Vector3(0,100,0));
			TweenAlpha.Begin(goldIcon.beishuLabel.gameObject,1,0);
		}
	}


	/// <summary>
	/// Destroys every child, which Unity removes at the end of the frame, and flags a relayout only
	/// when there were children.
	/// </summary>
	public void clearStoreGoodList(){
		if(storeGoodList.transform.childCount > 0){	
			for (int i = 0; i < storeGoodList.transform.childCount; i++) {
				 GameObject.DestroyObject(storeGoodList.GetChild(i).gameObject);
			}
			storeGoodList.repositionNow = true;
		}
	}
	
	
	public void buyResourceButtonOnClick(int resource,PlayerAttribute type){
		
	}
}
