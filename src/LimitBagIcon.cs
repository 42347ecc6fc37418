/*
 * Shop icon for one limited pack. init walks the loot table's requirements, keeps the material,
 * attribute and vip requirements in fields and places a cost icon, then calls refresh. refresh
 * sets the status label, the name, the buy-limit counter through analysisJson, and the avatar. The
 * gotten and soldOut flags it sets are what OnClick checks before passing localLootTable to
 * onClick.
 */
using UnityEngine;
using SimpleJson;

public class LimitBagIcon : MonoBehaviour
{
	public UILabel bagName;
	public UISprite bagSprite;

	public UILabel buyLimitLabel;

	public LootTable localLootTable;

	public UISprite limitMask;
 	public string localGoodsSoldOut;
	public JsonObject infoList;
    public PlayerAttributeReq playerAttributeReq;
     public MaterialReq materialReq;
     public PlayerAttributeReq vipReq;
	public delegate void VLF( LootTable lootTable);

	public VLF onClick = null;

	Store store ;
	public UISprite limintLabelBg;
	public UISprite shouqinMask;

	public UILabel label;

	public int storeType = -1;

	/// <summary>
	/// gotten is checked before soldOut, so a pack that is both shows only the received tip, and
	/// onClick is not called in either case.
	/// </summary>
	public void OnClick()
	{

		if(gotten){
			TipUtil.createInfoTip(StringConstants.RECEIVED_PACKAGE);
			return;
		}

		if(soldOut){
			TipUtil.createInfoTip(StringConstants.NO_MORE_BUY_PACKAGE);
			return;
		}
		if (onClick != null)
		{
			onClick(localLootTable);
		}
		
	}
    


	public static LimitBagIcon createLimitBagIcon(GameObject parent,LootTable lootTable,Store store = null,int sType = -1) {
     
     
		LimitBagIcon ui = UIUtil.createComponentUI("LimitBagIcon", parent, false, false) as LimitBagIcon;
		// storeType is set before init because analysisJson reads it during the first refresh; the
		// default -1 is not 7, 8 or 9, so the counter is shown.
		ui.storeType = sType;
		ui.init(lootTable,store);
		return ui;
      
     }
	/// <summary>
	/// gotten is set only by refresh and soldOut only by analysisJson; nothing here clears them, so
	/// once true they stay true for this icon.
	/// </summary>
	public bool gotten = false ; 
	public bool soldOut = false ; 
    



    public void init(LootTable lootTable,Store store) {
    	this.store = store;
    	localLootTable = lootTable;
    	
    	if(lootTable.requirementList!=null && lootTable.requirementList.Length>0){
    		
             
             // With several requirements of one kind, the last one wins its field, and every cost
             // icon lands on the same spot (-60,-70).
             foreach(BaseRequirement req in lootTable.requirementList){
             	
             	if(req is MaterialReq){
     				MaterialReq  mreq = req as MaterialReq;
                    materialReq = mreq;
                    // Material config types 5, 6 and 7 map to the three point attributes below;
                    // other types are still kept in materialReq but get no icon.
                    if(mreq.config.type == 5){

                        AttributeIcon ai = AttributeIcon.CreateAttributeIcon(mreq.value,PlayerAttribute.ALL_BLUEPRINT_POINT , gameObject);
                        
                        ai.gameObject.transform.localPosition = new Vector3(-60,-70,0);

                    }else if(mreq.config.type == 6){
                        AttributeIcon ai = AttributeIcon.CreateAttributeIcon(mreq.value,PlayerAttribute.HIGH_ALL_BLUEPRINT_POINT , gameObject);
                            
                        ai.gameObject.transform.localPosition = new Vector3(-60,-70,0);

                    }else if(mreq.config.type == 7){
                        AttributeIcon ai = AttributeIcon.CreateAttributeIcon(mreq.value,PlayerAttribute.MECH_PART_POINT , gameObject);

                        ai.gameObject.transform.localPosition = new Vector3(-60,-70,0);

                    }
                }
              	if(req is PlayerAttributeReq){
     				PlayerAttributeReq preq = req as PlayerAttributeReq;

     				// paType 8 is only stored as vipReq and compared with vipLevel in refresh;
     				// every other attribute type gets a cost icon and becomes playerAttributeReq.
     				if(preq.paType == 8){
     					vipReq = preq;
     				}else{

                        
                        AttributeIcon ai = AttributeIcon.CreateAttributeIcon(preq.value,(PlayerAttribute)preq.paType , gameObject);
                        ai.gameObject.transform.localPosition = new Vector3(-60,-70,0);

                        playerAttributeReq = preq;
     				}
                }
             }  
    	}

		
		 
        refresh();
       
    	
    }
    
    public void refresh() {


    	
            // Looks for the label in store.goodsSoldOut, the same text analysisJson parses as
            // JSON. A match marks the pack received only when it has no attribute or material
            // cost; a priced match leaves label untouched and skips the vip branch.
            if (store.goodsSoldOut != null && store.goodsSoldOut.Contains(localLootTable.getLabel() ) )
            {     
            	if(playerAttributeReq == null && materialReq == null){
					label.text  =  StringConstants.RECEIVED ; 
					gotten = true;
				}
            	
            }else if(vipReq != null)
            {
                if(vipReq.value <= DataStore.currentPlayer.vipLevel ){
                    label.text = StringConstants.CAN_RECEIVED;
                    label.color = Color.green;
                }else{
                    label.text = StringConstants.NEED_VIP + vipReq.value ;
                    label.color = Color.red;
                }
            }
        
     
    	bagName.text = localLootTable.name;
    	analysisJson();

    	
    	AvatarIcon avatarIcon = UIUtil.createComponentUI("AvatarIcon",gameObject,false,false) as AvatarIcon ;
    	 
    	     var type = UnityEngine.Random.Range(0,3);
    	if(localLootTable.prefab != string.Empty){
            avatarIcon.init(localLootTable.prefab);
        }else{
            avatarIcon.init(localLootTable);
        }
        
    }

    public void analysisJson()
    {
    
        // Store types 7, 8 and 9 skip the counter entirely, leaving buyLimitLabel and soldOut as
        // they were.
        if (storeType != 7 && storeType != 8 && storeType != 9 )
        {

            object obj;
            SimpleJson.SimpleJson.TryDeserializeObject(store.goodsSoldOut, out obj);
            infoList = obj as JsonObject;
            var key = localLootTable.getLabel();
            var num = 0;
            object val;
            // A missing key, an empty object or unparsable text leaves num at 0. Example: a count
            // of 2 with buyLimit 3 shows LIMIT_BUY followed by 2/3 in the default colour; a count
            // of 3 turns it red.
            if (infoList != null && infoList.Count > 0 && infoList.TryGetValue(key, out val))
            {
                num = int.Parse(val.ToString());
            }
            buyLimitLabel.text = StringConstants.LIMIT_BUY + num + "/" + localLootTable.buyLimit;
            if (num == localLootTable.buyLimit)
            {
                buyLimitLabel.color = Color.red;
            }

            // soldOut needs both the limit reached and an attribute cost; without an attribute
            // cost the label background is hidden whatever num is.
            if (num == localLootTable.buyLimit && playerAttributeReq != null)
            {
                soldOut = true;
            }else if(playerAttributeReq == null){
                limintLabelBg.gameObject.SetActive(false);
            }
        }
    }
    
}
