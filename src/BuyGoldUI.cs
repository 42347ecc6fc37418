/*
 * Popup that spends credits to buy gold, either once or as a batch of same-price buys, and lists
 * each purchase's result. A single buy checks the daily limit and credit balance, sends one
 * request, and shows the result as soon as it returns. A batch buy asks for confirmation, then
 * sends requests one after another from the callback and caches each result while a lock blocks
 * both buy buttons. Update waits until every response has arrived, then reveals the cached results
 * one every 0.3 seconds. Results go into a grid sorted newest first by frame-count stamp, and the
 * first one opens the result area.
 */
using UnityEngine;

public class BuyGoldUI : PopFVUI
{

	/// <summary>
	/// Called by fanhui after the UI is removed; it may be left null.
	/// </summary>
	public GameRoot.VVF closeCallback;

	public UILabel infoLabel;
	public UILabel creditCountLabel;
	public UILabel goldCountLabel;

	public UIScrollView resultItemSV;
	public UIGrid resultItemGrid;
	public UIWidget resultWidget;

	private int creditNeed;		// 这次购买需要的抵用劵
	private int goldGetBasic;	// 这次购买得到的铜钱

	private int mutiCountTotal;	// 批量购买的总次数
	/// <summary>
	/// Used in two phases: it counts responses while batch requests run, then, after being reset to
	/// 0, indexes the next cached result to reveal.
	/// </summary>
	private int mutiCountBack;	// 批量购买的返回数

	private buyGoldResultStruct[] resultArray;	// 缓存待显示的购买结果

	private bool mutiBuyLock = false;
	private bool showResult = false;	// 是否开始显示购买结果
	private bool openResultPanel = false;	// 是否扩展了购买结果显示区域
	private float showResultTimer = 0;	// 显示购买结果定时器
	private float RESULT_ITEM_SPACE_TIME = 0.3f;	// 每一个结果显示的时间间隔


	struct buyGoldResultStruct
	{
		public int creditCost;
		public int moneyGet;
		public int bonusRate;
	}


	// Use this for initialization
	void Start () {
		base.Start ();
		init ();
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();

		// While locked, Update only checks whether every batch response has arrived.
		if(mutiBuyLock)
		{
			if(mutiCountBack>=mutiCountTotal)
			{
				mutiBuyLock = false;
				// Reset so the same counter walks resultArray from its first entry during the
				// reveal.
				mutiCountBack = 0;
				// 得到所有结果,开始显示数据
				showMutiBuyResult();
			}
		}
		else if(showResult)
		{
			showResultTimer+=Time.deltaTime;
			if(showResultTimer>=RESULT_ITEM_SPACE_TIME)
			{
				// Subtracting keeps leftover time: with 0.25 s frames the timer reaches 0.5, shows
				// one item and carries 0.2.
				showResultTimer-=RESULT_ITEM_SPACE_TIME;
				// 显示下一个数据
				addBuyResult(resultArray[mutiCountBack]);
				mutiCountBack++;
				if(mutiCountBack>=mutiCountTotal)
				{
					showResult = false;
				}
			}
		}
	}

	public void init()
	{
		resultItemGrid.sorting = UIGrid.Sorting.Custom;
		resultItemGrid.onCustomSort = sortByOrder;

		mutiBuyLock = false;
		showResult = false;
		openResultPanel = false;
		resultWidget.gameObject.SetActive(false);

		refresh ();
	}

	public void refresh()
	{
		Player me = DataStore.currentPlayer;
		// Remaining buys over the limit, e.g. limit 10 and 3 used gives "7/10".
		string leftBuyCountStr = (me.goldPointingTimeLimit - me.goldPointingTimes)+"/"+me.goldPointingTimeLimit;
		infoLabel.text = StringConstants.TODAY_USE + leftBuyCountStr + ")";
		creditNeed = DataStore.currentPlayer.goldPointingPrice;
		goldGetBasic = me.goldPointingBaseMoneyReward;
		creditCountLabel.text = creditNeed.ToString ();
		goldCountLabel.text = goldGetBasic.ToString ();
	}

	public void onClickBuyGoldBtn()
	{
		if(mutiBuyLock)
			return;
		if (DataStore.currentPlayer.goldPointingTimes >= DataStore.currentPlayer.goldPointingTimeLimit) {
			TipUtil.createInfoTip (StringConstants.TODAY_BUY_MONEY_TOPLIMIT, null);
			return;
		}
		else if (DataStore.currentPlayer.goldPointingPrice <= DataStore.currentPlayer.token) {

			PlayerAction.goldPointing (new HttpCommand.success (buyGoldResourceCallback));			
		} else {
			TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO,
			                        RechargeUI.openRechargeUI,
			                        null,
			                        StringConstants.TO_RECHARGE,
			                        null);
		}
	}

	public void onClickBuyGoldMultiBtn()
	{
		if(mutiBuyLock)
			return;
		// The batch size sets both the count and the cost, e.g. price 20 × 5 buys = 100 credits.
		int buyCount = DataStore.currentPlayer.goldPointingSamePriceTimes;
		int needCredit = DataStore.currentPlayer.goldPointingPrice * buyCount;
		int getGold = DataStore.currentPlayer.goldPointingBaseMoneyReward * buyCount;
		int leftBuyCountStr = DataStore.currentPlayer.goldPointingTimeLimit - DataStore.currentPlayer.goldPointingTimes;
		// The batch is refused when fewer daily buys remain than its size; a size of 0 does
		// nothing.
		if(leftBuyCountStr < buyCount)
		{
			TipUtil.createInfoTip(StringConstants.MONEY_NOT_ENOUGH_NO_CLICK, null);
			return;
		}
		if(buyCount>0)
		{
			if(needCredit <= DataStore.currentPlayer.token)
			{
				TipUtil.createCommonTip(string.Format(StringConstants.CONTINUITY_USE_COST_DIAMAND_GET_MONEY,buyCount,needCredit,getGold), buyGoldMulti, null);
			}
			else{
				TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO,
				                        RechargeUI.openRechargeUI,
				                        null,
				                        StringConstants.TO_RECHARGE,
				                        null);
			}
		}
	}

	private void buyGoldMulti()
	{
		// The lock makes both buy buttons return at once until the whole batch has come back.
		mutiBuyLock = true;
		mutiCountTotal = DataStore.currentPlayer.goldPointingSamePriceTimes;
		mutiCountBack = 0;
		resultArray = new buyGoldResultStruct[mutiCountTotal];
		// Only the first request is sent here; buyGoldMultiCallback sends each next one.
		PlayerAction.goldPointing (new HttpCommand.success (buyGoldMultiCallback));
	}

	public void buyGoldResourceCallback(Result res)
	{
		if (res != null && res.objects.Length > 0) {
			LootResult result = null;
			foreach (object o in res.objects) {
				if (o is LootResult) {
					result = (LootResult)o;
					break;
				}
			}
			if(result != null)
			{
				buyGoldResultStruct singleRes = new buyGoldResultStruct();
				singleRes.creditCost = creditNeed;
				singleRes.moneyGet = result.moneyLoot;
				// Integer division, so loot 300 with base 100 gives rate 3, and 250 gives 2.
				singleRes.bonusRate = result.moneyLoot/goldGetBasic;
				addBuyResult(singleRes);
			}
			
			// Re-reads player data so the remaining count and price labels match the purchase.
			refresh();
		}
	}

	public void buyGoldMultiCallback(Result res)
	{
		if (res != null && res.objects.Length > 0) {
			LootResult result = null;
			foreach (object o in res.objects) {
				if (o is LootResult) {
					result = (LootResult)o;
					break;
				}
			}
			if(result != null)
			{
				// 记录查询结果
				buyGoldResultStruct singleRes = new buyGoldResultStruct();
				singleRes.creditCost = creditNeed;
				singleRes.moneyGet = result.moneyLoot;
				singleRes.bonusRate = result.moneyLoot/goldGetBasic;
				// Stored under the response count, so results keep the order they came back in.
				resultArray[mutiCountBack] = singleRes;
				mutiCountBack++;
				// 开始下一次购买点兵
				if(mutiCountBack<mutiCountTotal)
				{
					PlayerAction.goldPointing (new HttpCommand.success (buyGoldMultiCallback));
				}
			}
		}
	}

	public static void openBuyGoldUI()
	{
		BuyGoldUI buyGoldUI = UIUtil.createComponentUI("BuyGoldUI",null) as BuyGoldUI;
		// Registers fanhui as the background callback.
		UIUtil.addBGCB (buyGoldUI.gameObject, buyGoldUI.fanhui);
	}

	public void fanhui()
	{

		UIUtil.removeUI (gameObject, null);

		if (closeCallback != null)
			closeCallback();
	}

	// 开始显示所有查询到的结果
	private void showMutiBuyResult()
	{
		// Batch callbacks skip refresh, so the labels are updated once here, after all responses.
		refresh ();	// 刷新基础信息
		showResult = true;
	}

	// 加入点兵结果
	private void addBuyResult(buyGoldResultStruct result)
	{
		if(!openResultPanel)
		{
			resultWidget.gameObject.SetActive(true);
			// On the first result only, the area is shown and the popup moves up 110 units to make
			// room.
			transform.localPosition += new Vector3(0,110,0);
			openResultPanel = true;
		}
		// The current frame number becomes the stamp that sortByOrder compares.
		BuyGoldResult res = BuyGoldResult.create(Time.frameCount, result.creditCost, result.moneyGet, result.bonusRate, resultItemGrid.gameObject);
		resultItemGrid.Reposition();
		resultItemSV.ResetPosition();
	}
	
	// 根据时间戳顺序排序，晚者排前
	int sortByOrder(Transform a, Transform b)
	{
		BuyGoldResult resultA = a.GetComponent<BuyGoldResult>();
		BuyGoldResult resultB = b.GetComponent<BuyGoldResult>();

		// b minus a, so a later stamp sorts first, e.g. a=100, b=130 gives 30 and b goes before a.
		return resultB.timeStamp-resultA.timeStamp;
	}
}
