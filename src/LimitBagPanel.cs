/*
 * Popup for buying one pack. The caller sets lootTable, then init(storeType) fills the loot list,
 * sizes the back sprite, records the material, currency and vip requirements and places cost icons
 * under the back. buyBagButtonOnClick checks those requirements against the player and sends
 * StoreAction.buyGood with the store type as a numeric string. bugGoodsCallBack then closes the
 * popup and runs onBuy.
 */
using UnityEngine;


public class LimitBagPanel : PopFVUI {

    public UIGrid goodsList;
    public UIGrid resourceList;

    public LootTable lootTable ; 

    public LootTableUI lootTableUI;

    PlayerAttributeReq playerAttributeReq;
    MaterialReq materialReq;
    PlayerAttributeReq vipReq;
    public UILabel buttonName;
    public GameRoot.VVF onBuy ; 


	public UISprite back ; 

    StoreType storeType ; 
	/// <summary>
	/// The material check stands apart from the attribute and vip chain below it; the vip
	/// requirement is only checked when there is no attribute requirement.
	/// </summary>
	public void buyBagButtonOnClick(){

     	if(materialReq != null){
            if(materialReq.currentValue >= materialReq.value){

                StoreAction.buyGood( (int)storeType + "" , lootTable.getLabel(),new HttpCommand.success(bugGoodsCallBack));

            }else{
                // On a material shortage, the tip is chosen by config type 5, 6 or 7; other types
                // show nothing.
                if(materialReq.config.type == 5){
                    TipUtil.createInfoTip(StringConstants.ALL_MECH_BLUEPRINT_NOT_ENOUTH_);
                    
                }else if(materialReq.config.type == 6){
                    TipUtil.createInfoTip(StringConstants.ALL_MECH_HIGH_BLUEPRINT_NOT_ENOUTH_);
                    
                }else if(materialReq.config.type == 7){
                    TipUtil.createInfoTip(StringConstants.FRAGMENT_MECH_HIGH_BLUEPRINT_NOT_ENOUTH_);
                    
                }      
            }
            
        }
        if(playerAttributeReq != null){
            // paType 6 compares with money and offers the gold-buying UI when short. 9 compares
            // with token and offers recharge, and 23 compares with starWarToken. Any other type
            // falls back to the requirement's own currentValue.
            if(playerAttributeReq.paType == 6){
                if(DataStore.currentPlayer.money >= playerAttributeReq.value ){
					StoreAction.buyGood( (int)storeType + "" , lootTable.getLabel(),new HttpCommand.success(bugGoodsCallBack));
                }else{
                    TipUtil.createCommonTip(StringConstants.MONEY_NOTENOUGH_INFO,openStoreGoodUI);
                }


            }else if(playerAttributeReq.paType == 9){
                if(DataStore.currentPlayer.token >= playerAttributeReq.value ){
                    StoreAction.buyGood( (int)storeType + "" , lootTable.getLabel(),new HttpCommand.success(bugGoodsCallBack));
                }else{
                    TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO,openRechargeUI);
                }
            }else if(playerAttributeReq.paType == 23){
                if(DataStore.currentPlayer.starWarToken >= playerAttributeReq.value ){
                    StoreAction.buyGood( (int)storeType + "" , lootTable.getLabel(),new HttpCommand.success(bugGoodsCallBack));
                }else{
                    TipUtil.createInfoTip( StringConstants.STAR_WAR_TOKEN_NOTENOUGH);
                }
            }else if(playerAttributeReq.currentValue >= playerAttributeReq.value ){
                StoreAction.buyGood( (int)storeType + "" , lootTable.getLabel(),new HttpCommand.success(bugGoodsCallBack));
            }else{
                TipUtil.createInfoTip( StringConstants.RESOURCE_NOT_ENOUGH_NO_BUY);
            }
        }else if(playerAttributeReq == null && vipReq != null){

            if(vipReq.value <= DataStore.currentPlayer.vipLevel ){
                StoreAction.buyGood( (int)storeType + "" , lootTable.getLabel(),new HttpCommand.success(bugGoodsCallBack));
            }else{
                TipUtil.createInfoTip(StringConstants.VIP_LEVEL_NOT_ENOUGH);
            }
        }
        
    }


    public void openStoreGoodUI(){
        BuyGoldUI ui = UIUtil.createComponentUI("BuyGoldUI",null,true,false) as BuyGoldUI;
    }   
    
    /// <summary>
    /// Clears every open UI first, so the recharge screen opens alone; a background click calls its
    /// fanhui member.
    /// </summary>
    public static void openRechargeUI()     {
         
        UIUtil.removeAllUI();
        RechargeUI ui = UIUtil.createComponentUI("RechargeUI",null,true,false) as RechargeUI ;
        UIUtil.addBGCB(ui.gameObject,ui.fanhui);

    }

    /// <summary>
    /// Closes this popup without a tween, then runs onBuy if one is set.
    /// </summary>
    public void bugGoodsCallBack(Result res = null ){

        removeUIWithoutTween();
        if(onBuy != null ){
            onBuy();
        }
    }

    public void Start() {

    }
    /// <summary>
    /// lootTable must be set before this call; storeType is kept for the buyGood requests.
    /// </summary>
    public void init(StoreType storeType ) {
    	this.storeType = storeType ;

        lootTableUI.lootSettings = lootTable.settings;
        lootTableUI.addPressTip = true;
        refresh();

        // More than three loot entries use the taller back, and the icon y offset below depends on
        // it: 520 gives -(260-85) = -175, 370 gives -(185-85) = -100.
        if(goodsList.GetChildList().Count >3){
			back.height = 520 ; 
        }else{
            back.height = 370;
        }

        
    

        // A pack with several material or currency requirements keeps only the last in each field,
        // and their icons share one position.
        foreach(BaseRequirement req in lootTable.requirementList){
            if(req is MaterialReq){
                MaterialReq  mreq = req as MaterialReq;
                materialReq = mreq;
                if(mreq.config.type == 5){

                    AttributeIcon ai = AttributeIcon.CreateAttributeIcon(mreq.value,PlayerAttribute.ALL_BLUEPRINT_POINT , gameObject);

                    ai.gameObject.transform.localPosition = new Vector3(-190,-(back.height / 2 - 85),0);

                }else if(mreq.config.type == 6){
                    AttributeIcon ai = AttributeIcon.CreateAttributeIcon(mreq.value,PlayerAttribute.HIGH_ALL_BLUEPRINT_POINT , gameObject);

                    ai.gameObject.transform.localPosition = new Vector3(-190,-(back.height / 2 - 85),0);

                }else if(mreq.config.type == 7){
                    AttributeIcon ai = AttributeIcon.CreateAttributeIcon(mreq.value,PlayerAttribute.MECH_PART_POINT , gameObject);

                    ai.gameObject.transform.localPosition = new Vector3(-190,-(back.height / 2 - 85),0);

                }
            }
            if(req is PlayerAttributeReq){
                PlayerAttributeReq preq = req as PlayerAttributeReq;

                // Only paType 6, 9 and 23 become playerAttributeReq with an icon, and 8 becomes
                // vipReq; other attribute types are not kept.
                if(preq.paType == 9 || preq.paType == 6 || preq.paType == 23){
                    playerAttributeReq = preq;
                    AttributeIcon attributeIcon = AttributeIcon.CreateAttributeIcon(playerAttributeReq.value,(PlayerAttribute)playerAttributeReq.paType , gameObject);

                    attributeIcon.transform.localPosition = new Vector3(-190,-(back.height / 2 - 85),0);


                }else if(preq.paType == 8){
                    vipReq = preq;
                }

            }
        }

        // Both branches show RECEIVE; an unmet vip level only turns the text red, and
        // buyBagButtonOnClick still refuses the purchase.
        if(vipReq != null ){
            if(vipReq.value <= DataStore.currentPlayer.vipLevel ){
                buttonName.text  =  StringConstants.RECEIVE;
            }else{
                buttonName.text  =  StringConstants.RECEIVE;
                buttonName.color = Color.red ; 
            }
        }

    }

    /// <summary>
    /// init calls this before counting goodsList children for the back height.
    /// </summary>
    public void refresh() {

       lootTableUI.showLootList(true);
    }
}
