/*
 * Shows one of several token stores, chosen by storeType, which sets the title, the currency icon
 * and the not-enough tip. Start runs init and then requests the store. The reply rebuilds the
 * goods icons and calls refreshStorePanel, which copies the player's token of that type into the
 * label and into currentToken. A click checks the level and the price against currentToken and
 * asks for confirmation. buyGoods then sends the label saved by that click, and its reply
 * refreshes the panel. The alliance store also has a paid refresh whose reply goes back through
 * showMilitaryStoreCallBack.
 */
using UnityEngine;

///<summary>
/// 演武商城界面
///</summary>
public class MilitaryStoreUI : PopFVUI
{
	public UILabel dulTowerToken;
	public UIGrid goodsBGList;
	private string currentGoodsLabel;
	public StoreType storeType = StoreType.ARENA_STORE;
	public UILabel title;
	public string tipInfo;
	public GameObject FR;
	/// <summary>
	/// Set only in refreshStorePanel. ButtonOnClick compares prices against it, so it stays 0 until
	/// the first store reply arrives.
	/// </summary>
	public int currentToken;
	/// <summary>
	/// The icon clicked last. Only the alliance branch of refreshStorePanel uses it, and then
	/// clears it.
	/// </summary>
	private StoreIcon currentSi;
	private Player player;
	public Store store;
	public UIButton refreshButton;

	/**
	 * 激活
	 */
	public void Start(){
		UIUtil.extendBg("StoreBG",false,true);
		init();
		StoreAction.viewStore(((int)storeType).ToString() + string.Empty,new HttpCommand.success(showMilitaryStoreCallBack));

	}
	/**
	 * 初始化
	 */
	public void init(){

		// Each branch creates a currency icon that starts at 0 and points dulTowerToken at that
		// icon's label, so later refreshes write the real amount there. A storeType matching no
		// branch keeps the inspector's label and title. Only the alliance store shows the refresh
		// button.
		if (storeType == StoreType.BURNING_EXPEDITION_STORE) {
				title.text = StringConstants.CHALLENGE_STORE;
				tipInfo = StringConstants.CHALLENGE_CURRENCY_NOT_ENOUGH;
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon(0, PlayerAttribute.BURNING_EXPEDITION_TOKEN, FR, 0);
				dulTowerToken = ai.GetComponentInChildren<UILabel>();
				ai.transform.localPosition = new Vector3(-420, 275, 0);
				TipUtil.createPressTip(ai.gameObject, StringConstants.CHALLENGE_CURRENCY, null, "top");
		} else if (storeType ==StoreType.ARENA_STORE) {
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon(0, PlayerAttribute.DUEL_TOWER_TOKEN, FR, 0);
				ai.transform.localPosition = new Vector3(-420, 275, 0);
				dulTowerToken = ai.GetComponentInChildren<UILabel>();
				title.text = StringConstants.ARENA_STORE;
				tipInfo = StringConstants.ARENA_CURRENCY_NOT_ENOUGH;
				TipUtil.createPressTip(ai.gameObject, StringConstants.ARENA_CURRENCY, null, "top");
		} else if (storeType == StoreType.PLUNDER_STORE) {
            AttributeIcon ai = AttributeIcon.CreateAttributeIcon(0, PlayerAttribute.PLUNDER_TOKEN, FR, 0);
            ai.transform.localPosition = new Vector3(-420, 275, 0);
            dulTowerToken = ai.GetComponentInChildren<UILabel>();
            title.text = StringConstants.PLUNDER_STORE;
            tipInfo = StringConstants.PLUNDER_CURRENCY_NOT_ENOUGH;
            TipUtil.createPressTip(ai.gameObject, StringConstants.PLUNDER_CURRENCY, null, "top");
        } else if (storeType == StoreType.ALLIANCE_STORE) {
            AttributeIcon ai = AttributeIcon.CreateAttributeIcon(0, PlayerAttribute.ALLIANCE_TOKEN, FR, 0);
            ai.transform.localPosition = new Vector3(-420, 275, 0);
            dulTowerToken = ai.GetComponentInChildren<UILabel>();
            title.text = StringConstants.ALLIANCE_STORE;
            tipInfo = StringConstants.ALLIANCE_CURRENCY_NOT_ENOUGH;
            TipUtil.createPressTip(ai.gameObject, StringConstants.ALLIANCE_CURRENCY, null, "top");
            refreshButton.gameObject.SetActive(true);
        }
		
	}

	/**
	 * 刷新商城界面
	 */
	public void refreshStorePanel(){
		if (storeType == StoreType.ARENA_STORE) {
			dulTowerToken.text = string.Empty + player.duelTowerToken;
			currentToken = player.duelTowerToken;
		} else if (storeType == StoreType.BURNING_EXPEDITION_STORE) {
			dulTowerToken.text = string.Empty + player.burningExpeditionToken;
			currentToken = player.burningExpeditionToken;
		} else if (storeType == StoreType.PLUNDER_STORE) {
            dulTowerToken.text = string.Empty + player.plunderToken;
            currentToken = player.plunderToken;
        } else if (storeType == StoreType.ALLIANCE_STORE) {
            // The alliance token is cast to int for both the label and currentToken.
            dulTowerToken.text = string.Empty + (int)(player.allianceToken);
            currentToken = (int)(player.allianceToken);
            // After an alliance purchase, the clicked icon takes the sold-out list from the new
            // store and redraws. It is then cleared, so later refreshes leave it alone.
            if (currentSi != null) {
                currentSi.localGoodsSoldOut = store.goodsSoldOut;
                currentSi.refresh();
                currentSi = null;
            }
        }
	}

	/**
	 * 显示演武商城
	 */
	public void showMilitaryStoreCallBack(Result res){
		// Unity defers object destruction to the end of the frame, so childCount and the indices
		// stay stable while this loop runs.
		for (int i = 0; i < goodsBGList.transform.childCount; i++) {
			GameObject go = goodsBGList.transform.GetChild (i).gameObject;
			DestroyObject(go);
			goodsBGList.repositionNow = true;
		}
		store = res.objects [0] as Store;
		player = DataStore.currentPlayer;
		LootTable[] lt = store.lootTableList;
        // A null or empty list creates no icons, but refreshStorePanel still runs and shows the
        // token amount.
        if (store.lootTableList != null && store.lootTableList.Length > 0) {
			for(int i=0; i< store.lootTableList.Length;i++){
				LootTable l = store.lootTableList[i];
				StoreIcon si = null;
				si = StoreIcon.createStoreIcon(goodsBGList.gameObject,l,store);
				si.onClick = new StoreIcon.VLF(ButtonOnClick);
				si.name.text = l.name;
			}
			goodsBGList.Reposition();
		}
		refreshStorePanel();
	}

	/**
	 * 购买物品按钮事件
	 * @param si
	 */
	public void ButtonOnClick(StoreIcon si){
		LootTable lootTable = si.localLootTable;
		player = DataStore.currentPlayer;
        
        double tokenPrice = 0;
		// With no requirements the item needs level 1 and costs 0, so the confirmation is offered
		// directly.
		int level = 1;
		currentSi = si;

		currentGoodsLabel = lootTable.getLabel ();
		// A LEVEL requirement sets the needed level; any other player attribute is taken as the
		// price, and a later one overwrites an earlier one. Example: [LEVEL 20, token 300] at
		// player level 18 shows the level tip. At level 25 with currentToken 250 it shows tipInfo.
		// With 300 or more it asks for confirmation.
		if (lootTable.requirementList != null && lootTable.requirementList.Length > 0) {
			foreach (BaseRequirement req in lootTable.requirementList) {
				if (req is PlayerAttributeReq) {
					PlayerAttributeReq attribute = req as PlayerAttributeReq;
					if (attribute.paType == (int)PlayerAttribute.LEVEL) {
						level = (int)attribute.value;
                    }
                    else {
						tokenPrice = attribute.value;
					}
				}
			}
		}

		if (player.level < level) {
			TipUtil.createInfoTip(string.Format(StringConstants.REACH_LEVEL,level),null);
		} else if (currentToken >= tokenPrice) {
			TipUtil.createCommonTip(StringConstants.SURE_BUY,new GameRoot.VVF(buyGoods));
		} else {
			TipUtil.createInfoTip(tipInfo,null);
		}
	}

	/**
	 * 购买物品
	 */
	public void buyGoods(){
        // Buys whatever ButtonOnClick saved last in currentGoodsLabel.
        StoreAction.buyGood (((int)storeType).ToString() + string.Empty, currentGoodsLabel, new HttpCommand.success (bugGoodsCallBack));
	}

	/**
	 * 购买物品回调
	 */
	public void bugGoodsCallBack(Result res){
		// Replaces the store with the reply and re-reads the current player before the labels and
		// the clicked icon are redrawn.
		store =  res.objects[0] as Store;
		player = DataStore.currentPlayer;
		refreshStorePanel ();
	}

    public void refreshButtonOnClick() {
        // The refresh price is put into the prompt text; confirm runs only after the user accepts.
        TipUtil.createCommonTip(StringConstants.replace(StringConstants.REFRESH_SECRET_STORE01,
                new string[]{store.refreshPrice+""}), new GameRoot.VVF(confirm));
    }

    public void confirm() {
        // Passes the refresh price to the shared token check, with the refresh request as its
        // callback.
        UIUtil.judgeTokenEnoughOrNotAndCallBack(
            store.refreshPrice, new UIUtil.Confirm(sureBuyRefresshToken));
    }

    public void sureBuyRefresshToken() {
        // The reply reuses showMilitaryStoreCallBack, so the goods grid is rebuilt from the
        // refreshed store.
        StoreAction.refreshAllianceStore(new HttpCommand.success(showMilitaryStoreCallBack));
    }

    override public void removeUIWithoutTween() {
        UIUtil.removeUI(gameObject);
        // Also removes the extended background that Start added.
        UIUtil.delExtendBg(false);
    }
}
