/*
 * Recharge popup with two switchable panes: a grid of purchasable products and a paged strip of
 * sixteen VIP privilege pages. Start extends the background and calls init, which builds the VIP
 * pages and requests VIP service info. Its callback, like onRechargeNotify, runs refresh, which
 * redraws VIP progress and rebuilds the product grid from PlatformManager's product list. Clicking
 * a product either blocks a card renewal, starts a store purchase on Android and iOS, or sends a
 * server recharge elsewhere. vipLevleInt and vipGrid's x offset together track the shown VIP page
 * and are always moved in step.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;
using System.Security;

public class RechargeUI : PopFVUI
{
    /// <summary>
    /// True while the product scroll view is shown and the VIP grid hidden; exchangeButton flips it
    /// together with both widgets, so the scene has to start in that state for the toggle to stay
    /// matched.
    /// </summary>
    public bool isRecharge = true;
    public UIGrid grid;
    public UILabel leftvip;
    public UILabel needRecharge;
    public UISlider vipSlider;
    public UILabel sliderLabel;
    public UIWidget scrollViewWidget;
    public UIWidget vipScrollWidget;
    public UIGrid vipInfoGrid;
    public UIScrollView scrollview;
    public UISprite leftButtonSprite;
    public UISprite rightButtonSprite;

    /// <summary>
    /// One VIP page per level 0 to 15, assigned by init; readVipPrivilegeSetting fills page n's
    /// grid from the vip element whose level is n.
    /// </summary>
    public VIPInfoIcon icon0;
    public VIPInfoIcon icon1;
    public VIPInfoIcon icon2;
    public VIPInfoIcon icon3;
    public VIPInfoIcon icon4;
    public VIPInfoIcon icon5;
    public VIPInfoIcon icon6;
    public VIPInfoIcon icon7;
    public VIPInfoIcon icon8;
    public VIPInfoIcon icon9;
    public VIPInfoIcon icon10;
    public VIPInfoIcon icon11;
    public VIPInfoIcon icon12;
    public VIPInfoIcon icon13;
    public VIPInfoIcon icon14;
    public VIPInfoIcon icon15;
    public UIButton exchangeBtn;
    public UIGrid vipGrid;
    public UIWidget vipGridWidget;
    public UILabel vipLevelLabel;

    /// <summary>
    /// Index of the VIP page on display, 0 to 15; it stays equal to -x/1000 of vipGrid's local
    /// position, so page 3 sits at x = -3000.
    /// </summary>
    public int vipLevleInt = 0;



    void Awake() {
        base.Awake();
    }

    // Use this for initialization
    void Start()
    {
        
        base.Start();
        // Paired with UIUtil.delExtendBg in onClose.
        UIUtil.extendBg("ArenaBG");

        init();
    }

    public override void onClose() {
        UIUtil.delExtendBg();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }


    public void init()
    {
        // Only logs; the product grid is built later, in refresh.
        if (PlatformManager.getProductList().Count > 0)  
        {
            Debug.Log("Refresh products.");
        }

        // The sixteen pages are created one after another under vipGrid, then laid out once by
        // Reposition.
        icon0 = VIPInfoIcon.CreateIcon(vipGrid.gameObject);
        icon1 = VIPInfoIcon.CreateIcon(vipGrid.gameObject);
        icon2 = VIPInfoIcon.CreateIcon(vipGrid.gameObject);
        icon3 = VIPInfoIcon.CreateIcon(vipGrid.gameObject);
        icon4 = VIPInfoIcon.CreateIcon(vipGrid.gameObject);
        icon5 = VIPInfoIcon.CreateIcon(vipGrid.gameObject);
        icon6 = VIPInfoIcon.CreateIcon(vipGrid.gameObject);
        icon7 = VIPInfoIcon.CreateIcon(vipGrid.gameObject);
        icon8 = VIPInfoIcon.CreateIcon(vipGrid.gameObject);
        icon9 = VIPInfoIcon.CreateIcon(vipGrid.gameObject);
        icon10 = VIPInfoIcon.CreateIcon(vipGrid.gameObject);
        icon11 = VIPInfoIcon.CreateIcon(vipGrid.gameObject);
        icon12 = VIPInfoIcon.CreateIcon(vipGrid.gameObject);
        icon13 = VIPInfoIcon.CreateIcon(vipGrid.gameObject);
        icon14 = VIPInfoIcon.CreateIcon(vipGrid.gameObject);
        icon15 = VIPInfoIcon.CreateIcon(vipGrid.gameObject);

        vipGrid.Reposition();

        // The reply drives the first fill: viewVipCallBack calls refresh, which draws VIP progress
        // and builds the product grid.
        PlayerAction.viewVipServiceInfo(viewVipCallBack);

        // When the platform hides VIP, the pane switch, progress text, slider and level label are
        // hidden; the VIP data is still requested and written into them.
        if (!PlatformManager.showVIP) {
            exchangeBtn.gameObject.SetActive(false);
            needRecharge.gameObject.SetActive(false);
            vipSlider.gameObject.SetActive(false);
            leftvip.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Custom sort for grid: tiles compare by order ascending, so order 1 comes before order 2; if
    /// either transform lacks a RechargeIcon the pair counts as equal.
    /// </summary>
    private int sortByOrder(Transform a, Transform b)
    {
        RechargeIcon rechargeIconA = a.GetComponent("RechargeIcon") as RechargeIcon;
        RechargeIcon rechargeIconB = b.GetComponent("RechargeIcon") as RechargeIcon;
        if (rechargeIconA != null && rechargeIconB != null)
        {
            return rechargeIconA.order.CompareTo(rechargeIconB.order);
        }
        return 0;
    }

    /// <summary>
    /// The Result argument is ignored; any reply rebuilds the product tiles.
    /// </summary>
    public void resultCallBack(Result r = null)
    {
        refreshItemGrid();
    }

    public void refreshItemGrid()
    {
        if (grid == null)
        {
            return;
        }

        // Every existing tile is detached and destroyed before rebuilding, so repeated refreshes
        // do not pile up tiles or click handlers.
        List<Transform> transfromList = grid.GetChildList();
        foreach (Transform child in transfromList)
        {
            grid.RemoveChild(child);
            Destroy(child.gameObject);
        }
        // One tile per product. Without json a tile keeps the platform's title, description and
        // price, with type "credit", order 0, no corner mark and an empty icon name.
        foreach (IProduct product in PlatformManager.getProductList())
        {
            string productId = product.identifier;
            string productName = product.title;
            string productInfo = product.description;
            double productMoney = product.price;
            string productMoneyText = product.getPriceText();
            string productIcon = string.Empty;
            RechargeIcon rechargeIcon = RechargeIcon.CreateRechargeIcon(grid.gameObject);
            string productType = "credit";
            bool recommend = false;
            bool limited = false;
            int order = 0;
            // The json overrides title and description and supplies type, recommend, order and
            // limit; each key read on this path is cast directly with no default, including
            // duration for cards and limitedDesc when limit is positive.
            if (!string.IsNullOrEmpty(product.json))
            {
                LitJson.JsonData parsedProductJson = LitJson.JsonMapper.ToObject(product.json);
                if (parsedProductJson != null)
                {
                    productType = (string)parsedProductJson["type"];
                    recommend = (bool)parsedProductJson["recommend"];
                    order = (int)parsedProductJson["order"];
                    productName = (string)parsedProductJson["title"];
                    productInfo = (string)parsedProductJson["desc"];
                    int limit = (int)parsedProductJson["limit"];
                    // A positive limit caps purchases: while the player's buy count for this
                    // product is below it, the tile is flagged limited and shows limitedDesc
                    // instead of desc. Example: limit 1 with 0 buys is limited; after 1 buy the
                    // normal desc shows. A limit of 0 or less never flags.
                    if (limit > 0)
                    {
                        int buyTimes = DataStore.currentPlayer.getIAPProductBuyTimes(productId);
                        if (buyTimes < limit)
                        {
                            limited = true;
                            productInfo = (string)parsedProductJson["limitedDesc"];
                        }
                    }
                    // Card types append the player's remaining days when above zero and take their
                    // duration from json; rechargeIconOnlick compares remaining days with that
                    // duration.
                    if (productType == "month_card")
                    {
                        if (DataStore.currentPlayer.monthCardLastDays > 0)
                        {

                            productInfo += string.Format(StringConstants.MONTH_SURPLUS_DAY, DataStore.currentPlayer.monthCardLastDays);
                        }
                        productIcon = GameConstants.CREDIT_ITEM_ICON_NAME_MONTH_CARD;
                        rechargeIcon.productDuration = (int)parsedProductJson["duration"];                        
                    }
                    else if (productType == "week_card")
                    {
                        if (DataStore.currentPlayer.weekCardLastDays > 0)
                        {

                            productInfo += string.Format(StringConstants.WEEK_SURPLUS, DataStore.currentPlayer.weekCardLastDays);
                        }                        
                        productIcon = GameConstants.CREDIT_ITEM_ICON_NAME_WEEK_CARD;
                        rechargeIcon.productDuration = (int)parsedProductJson["duration"];                        
                    }
                    else
                    {
                        // Higher order picks an earlier icon: with a 7-name array, order 3 gives
                        // index 6 and order 9 gives index 0. Results outside the array, such as
                        // order 10 giving -1 or order 2 giving 7, fall back to index 6.
                        int index = GameConstants.CREDIT_ITEM_ICON_NAMES.Length + 2 - order;
                        if (index >= 0 && index < GameConstants.CREDIT_ITEM_ICON_NAMES.Length)
                        {
                            productIcon = GameConstants.CREDIT_ITEM_ICON_NAMES[index];
                        }
                        else
                        {
                            productIcon = GameConstants.CREDIT_ITEM_ICON_NAMES[6];
                        }
                        rechargeIcon.productDuration = 0;
                    }

                }
            }
            // The corner mark shows only for recommended products, and a limited one gets the
            // double sprite instead of the recommend sprite; a limited product that is not
            // recommended shows no corner.
            if (recommend)
            {
                rechargeIcon.cornerIcon.gameObject.SetActive(true);
                rechargeIcon.cornerIcon.spriteName = limited ? GameConstants.CREDIT_ITEM_CORNER_DOUBLE : GameConstants.CREDIT_ITEM_CORNER_RECOMMEND;
            }else{
                rechargeIcon.cornerIcon.gameObject.SetActive(false);
            }
            rechargeIcon.productType = productType;
            // Type and icon are set straight on the tile; SetRechargeIconData then stores id,
            // price and texts and writes the labels.
            rechargeIcon.icon.spriteName = productIcon;
            // Lets dragging a tile scroll the shared product scroll view.
            rechargeIcon.GetComponent<UIDragScrollView>().scrollView = scrollview;
            rechargeIcon.SetRechargeIconData(productId, productMoney, productMoneyText, productName, productInfo, recommend, order);
            
            // Tiles are new on each rebuild, so each carries exactly one handler.
            rechargeIcon.onClick += rechargeIconOnlick;

        }
		// The custom sort and repositionNow make the grid lay tiles out by order when it next
		// repositions, after all tiles exist.
		grid.sorting = UIGrid.Sorting.Custom;
		grid.onCustomSort = sortByOrder;
        grid.repositionNow = true;
    }

    /// <summary>
    /// Switches panes; after each call exactly one of the product scroll widget and the VIP grid
    /// widget is active.
    /// </summary>
    public void exchangeButton()
    {
        if (isRecharge == true) {
            scrollViewWidget.gameObject.SetActive(false);
            isRecharge = false;
            vipGridWidget.gameObject.SetActive(true);
        } else {
            scrollViewWidget.gameObject.SetActive(true);
            isRecharge = true;
            vipGridWidget.gameObject.SetActive(false);
        }

    }

    public void rechargeIconOnlick(GameObject gameobj)
    {
        Debug.Log("IAP Product click...");
        RechargeIcon icon = gameobj.GetComponent<RechargeIcon>();
        // Renewal guard: a card cannot be bought while remaining days exceed one card's duration.
        // Example: 40 days left on a 30-day month card shows the tip and stops; 25 days left
        // proceeds. Other types skip the check.
        if (icon.productType == "month_card")
        {
            if (DataStore.currentPlayer.monthCardLastDays > icon.productDuration)
            {
                TipUtil.createInfoTip(string.Format(StringConstants.NOT_RENEW_SURPLUS_NOT_MORE, icon.productDuration));
                return;
            }
        }
        else if (icon.productType == "week_card")
        {
            if (DataStore.currentPlayer.weekCardLastDays > icon.productDuration)
            {
                TipUtil.createInfoTip(string.Format(StringConstants.NOT_RENEW_SURPLUS_NOT_MORE, icon.productDuration));
                return;
            }
        }

        // Mobile players buy through the platform with the tile's id, name and numeric price, the
        // literal 1, and player id, name, level, token balance and zone id formatted invariantly;
        // other platforms send the id and price text to the server, whose reply goes to
        // rechargeCallBack.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string palyerId = DataStore.currentPlayer.getStringId();
            string playerName = DataStore.currentPlayer.name;
            int playerLevel = (int)DataStore.currentPlayer.level;
            int balance = DataStore.currentPlayer.token;//金币数
            string zoneid = DataStore.gameConfiguration.zoneid.ToString(CultureInfo.InvariantCulture);
            
            PlatformManager.getInstance().purchaseProduct(icon.productID, icon.localRechargeName, icon.localMoney, 1, palyerId, playerName, playerLevel, balance, zoneid);
        }
        else
        {
            PlayerAction.recharge(icon.productID, icon.localMoney.ToString(), rechargeCallBack);
        }
    }


    public void rechargeCallBack(Result r = null) {
		
	}
	
	public void viewVipCallBack(Result res){
		refresh();
	}
	
	/// <summary>
	/// Public entry that redraws VIP progress and products the same way as the VIP info reply.
	/// </summary>
	public void onRechargeNotify(){
		refresh();
	}
	
    /// <summary>
    /// disPlayVipInfo runs first; the product rebuild is skipped when grid is unset.
    /// </summary>
    private void refresh()
    {
        disPlayVipInfo();
        if (grid != null) {
            refreshItemGrid();
        }

    }

    public void disPlayVipInfo(){
        int playerVIPLevel = DataStore.currentPlayer.vipLevel;
        int totalCredit = DataStore.currentPlayer.totalCredit;
        int creditToNewLevel = DataStore.currentPlayer.creditToNextVipLevel;
        leftvip.text = "VIP" + playerVIPLevel;
        // With credit still needed, the slider shows progress within total plus needed: 300 spent
        // and 200 to go gives "300/500" and 0.6. The float casts keep the division from truncating
        // to 0. With nothing left to reach, the label shows only the total and the slider is full.
        if (creditToNewLevel > 0)
        {
            needRecharge.text = string.Format(StringConstants.RECHARGE,creditToNewLevel.ToString(),(playerVIPLevel + 1).ToString());
            sliderLabel.text = totalCredit.ToString() + "/" + (creditToNewLevel + totalCredit).ToString();
            vipSlider.value = (totalCredit/((float)creditToNewLevel + (float)totalCredit));
        }
        else
        {
            needRecharge.text = string.Empty;
            sliderLabel.text = totalCredit.ToString();
            vipSlider.value = 1;
        }

        // Pages are stepped from page 0, which is reset first. Each step stops at
        // page 15.
        vipLevleInt = 0;
        vipLevelLabel.text = vipLevleInt.ToString();
        // Only x is reset, keeping y and z, so the grid returns to page 0 before stepping.
        vipGrid.transform.localPosition = new Vector3(0, vipGrid.transform.localPosition.y, vipGrid.transform.localPosition.z);
        // Stepping through rithtButton keeps label, offset and arrow sprites matched; level 4 ends
        // at page 4 with x = -4000, and any level above 15 stops at page 15.
        for (int i = 0; i < DataStore.currentPlayer.vipLevel; i++) {
            rithtButton();
        }

        // Rebuilds every page's privilege labels; its closing refreshVipPageBtnStatus also covers
        // level 0, where no step ran.
        readVipPrivilegeSetting(DataStore.currentPlayer.vipServiceSetting);
    }

    /// <summary>
    /// Close handler, also attached as the background callback in openRechargeUI.
    /// </summary>
    public void fanhui() {
        UIUtil.removeUI(gameObject);
    }

    public void leftButton() {
        // Moves one page back by adding 1000 to x, only while x is negative, so page 0 is the left
        // bound.
        if (vipGrid.transform.localPosition.x < 0) {
            vipLevleInt = vipLevleInt - 1;
            vipLevelLabel.text = vipLevleInt.ToString();
            vipGrid.transform.localPosition = new Vector3(vipGrid.transform.localPosition.x + 1000, vipGrid.transform.localPosition.y, vipGrid.transform.localPosition.z);
            refreshVipPageBtnStatus();
        }
    }

    /// <summary>
    /// Both arrows are shown, then the left is hidden on page 0 and the right on page 15.
    /// </summary>
    private void refreshVipPageBtnStatus() {
        leftButtonSprite.gameObject.SetActive(true);
        rightButtonSprite.gameObject.SetActive(true);
        if (vipLevleInt <= 0) {
            leftButtonSprite.gameObject.SetActive(false);
        }
        if (vipLevleInt >= 15) {
            rightButtonSprite.gameObject.SetActive(false);
        }
    }

    public void rithtButton() {
        // Moves one page forward by 1000 only while x > -15000; from x = 0 this allows fifteen
        // steps, ending at page 15.
        if (vipGrid.transform.localPosition.x > -15000) {
            vipLevleInt = vipLevleInt + 1;
            vipLevelLabel.text = vipLevleInt.ToString();
            vipGrid.transform.localPosition = new Vector3(vipGrid.transform.localPosition.x - 1000, vipGrid.transform.localPosition.y, vipGrid.transform.localPosition.z);
            refreshVipPageBtnStatus();
        }
    }

    /// <summary>
    /// Unless a WeaponInfo UI is present, all open UIs are removed first; the new popup then gets
    /// fanhui as its background callback.
    /// </summary>
    public static void openRechargeUI() {
        WeaponInfo up = UIUtil.instance.getFVUIComponent<WeaponInfo>() as WeaponInfo;
        if(up == null){
           UIUtil.removeAllUI();
        }
        RechargeUI rechargeUI = UIUtil.createComponentUI("RechargeUI", null, true) as RechargeUI;
        if (rechargeUI != null) {
            UIUtil.addBGCB(rechargeUI.gameObject, rechargeUI.fanhui);
        }
    }

    /// <summary>
    /// Expects vip elements with a level attribute "0" to "15", each holding privilege elements
    /// with a description. Other tags and levels are skipped. Existing labels are removed first, so
    /// a second call replaces the set.
    /// </summary>
    public void readVipPrivilegeSetting(string setting) {
        if (setting == null) {
            return;
        }
        // Clears the labels of all sixteen pages before parsing; Destroy takes effect at the end
        // of the frame.
        foreach (VIPInfoIcon vipIcon in new VIPInfoIcon[] { icon0, icon1, icon2, icon3, icon4, icon5, icon6, icon7, icon8, icon9, icon10, icon11, icon12, icon13, icon14, icon15 }) {
            foreach (Transform child in vipIcon.grid.gameObject.transform) {
                Destroy(child.gameObject);
            }
        }
        // Only direct children of the root element are read, and each vip element's direct
        // privilege children become one label on the matching page.
        Mono.Xml.SecurityParser parser = new Mono.Xml.SecurityParser();
        parser.LoadXml(setting);
        SecurityElement e = parser.ToXml();
        foreach (SecurityElement vip in e.Children) {
            string tagVip = vip.Tag;
            if (tagVip == "vip") {
                string attributeVip = vip.Attribute("level");
                foreach (SecurityElement privilege in vip.Children) {
                    string tagPrivilege = privilege.Tag;
                    if (tagPrivilege == "privilege") {
                        // Level strings are matched exactly, so "05" or " 5" add nothing. Each
                        // label gets the privilege's description and type 1.
                        if (attributeVip == "0") {
                            string numValue = privilege.Attribute("description");
                            EmquipAttributeLabel label0 = UIUtil.createComponentUI("EmquipAttributeLabel", icon0.grid.gameObject, false) as EmquipAttributeLabel;
                            label0.label.text = numValue;
                            label0.type = 1;
                        }
                        if (attributeVip == "1") {
                            string numValue = privilege.Attribute("description");
                            EmquipAttributeLabel label1 = UIUtil.createComponentUI("EmquipAttributeLabel", icon1.grid.gameObject, false) as EmquipAttributeLabel;
                            label1.label.text = numValue;
                            label1.type = 1;
                        }
                        if (attributeVip == "2") {
                            string numValue = privilege.Attribute("description");
                            EmquipAttributeLabel label = UIUtil.createComponentUI("EmquipAttributeLabel", icon2.grid.gameObject, false) as EmquipAttributeLabel;
                            label.label.text = numValue;
                            label.type = 1;
                        }
                        if (attributeVip == "3") {
                            string numValue = privilege.Attribute("description");
                            EmquipAttributeLabel label = UIUtil.createComponentUI("EmquipAttributeLabel", icon3.grid.gameObject, false) as EmquipAttributeLabel;
                            label.label.text = numValue;
                            label.type = 1;
                        }
                        if (attributeVip == "4") {
                            string numValue = privilege.Attribute("description");
                            EmquipAttributeLabel label = UIUtil.createComponentUI("EmquipAttributeLabel", icon4.grid.gameObject, false) as EmquipAttributeLabel;
                            label.label.text = numValue;
                            label.type = 1;
                        }
                        if (attributeVip == "5") {
                            string numValue = privilege.Attribute("description");
                            EmquipAttributeLabel label = UIUtil.createComponentUI("EmquipAttributeLabel", icon5.grid.gameObject, false) as EmquipAttributeLabel;
                            label.label.text = numValue;
                            label.type = 1;
                        }
                        if (attributeVip == "6") {
                            string numValue = privilege.Attribute("description");
                            EmquipAttributeLabel label = UIUtil.createComponentUI("EmquipAttributeLabel", icon6.grid.gameObject, false) as EmquipAttributeLabel;
                            label.label.text = numValue;
                            label.type = 1;
                        }
                        if (attributeVip == "7") {
                            string numValue = privilege.Attribute("description");
                            EmquipAttributeLabel label = UIUtil.createComponentUI("EmquipAttributeLabel", icon7.grid.gameObject, false) as EmquipAttributeLabel;
                            label.label.text = numValue;
                            label.type = 1;
                        }
                        if (attributeVip == "8") {
                            string numValue = privilege.Attribute("description");
                            EmquipAttributeLabel label = UIUtil.createComponentUI("EmquipAttributeLabel", icon8.grid.gameObject, false) as EmquipAttributeLabel;
                            label.label.text = numValue;
                            label.type = 1;
                        }
                        if (attributeVip == "9") {
                            string numValue = privilege.Attribute("description");
                            EmquipAttributeLabel label = UIUtil.createComponentUI("EmquipAttributeLabel", icon9.grid.gameObject, false) as EmquipAttributeLabel;
                            label.label.text = numValue;
                            label.type = 1;
                        }
                        if (attributeVip == "10") {
                            string numValue = privilege.Attribute("description");
                            EmquipAttributeLabel label = UIUtil.createComponentUI("EmquipAttributeLabel", icon10.grid.gameObject, false) as EmquipAttributeLabel;
                            label.label.text = numValue;
                            label.type = 1;
                        }
                        if (attributeVip == "11") {
                            string numValue = privilege.Attribute("description");
                            EmquipAttributeLabel label = UIUtil.createComponentUI("EmquipAttributeLabel", icon11.grid.gameObject, false) as EmquipAttributeLabel;
                            label.label.text = numValue;
                            label.type = 1;
                        }
                        if (attributeVip == "12") {
                            string numValue = privilege.Attribute("description");
                            EmquipAttributeLabel label = UIUtil.createComponentUI("EmquipAttributeLabel", icon12.grid.gameObject, false) as EmquipAttributeLabel;
                            label.label.text = numValue;
                            label.type = 1;
                        }
                        if (attributeVip == "13") {
                            string numValue = privilege.Attribute("description");
                            EmquipAttributeLabel label = UIUtil.createComponentUI("EmquipAttributeLabel", icon13.grid.gameObject, false) as EmquipAttributeLabel;
                            label.label.text = numValue;
                            label.type = 1;
                        }
                        if (attributeVip == "14") {
                            string numValue = privilege.Attribute("description");
                            EmquipAttributeLabel label = UIUtil.createComponentUI("EmquipAttributeLabel", icon14.grid.gameObject, false) as EmquipAttributeLabel;
                            label.label.text = numValue;
                            label.type = 1;
                        }
                        if (attributeVip == "15") {
                            string numValue = privilege.Attribute("description");
                            EmquipAttributeLabel label = UIUtil.createComponentUI("EmquipAttributeLabel", icon15.grid.gameObject, false) as EmquipAttributeLabel;
                            label.label.text = numValue;
                            label.type = 1;
                        }
                    }                
                }
            }
        }
        // Updates the arrows for the current page, which disPlayVipInfo sets before calling this.
        refreshVipPageBtnStatus();
    }
}
