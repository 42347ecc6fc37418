/*
 * View of one product tile. CreateRechargeIcon instantiates the "RechargeIcon" prefab under a
 * parent and sets whether clicks are answered. SetRechargeIconData stores the product's id, price,
 * texts, recommend flag and sort order, then calls refresh, which writes the price text, name and
 * info into the labels. OnClick passes the tile's GameObject to onClick only while responseOnclick
 * is true.
 */
using UnityEngine;

public class RechargeIcon : MonoBehaviour {
	public GameRoot.VOF onClick;
	public bool responseOnclick;

    public UILabel name;
    public UILabel info;
    public UISprite recommend;
    public UILabel money;
    public UISprite icon;
    public UISprite cornerIcon;
    public string productType;
    public int productDuration;
    public string productID;
    public double localMoney = -1;
    public string localRechargeName = "null";
    public string localRechargeInfo = "null";
    private string localMoneyText = "";
    public bool localRecommend = false;
    public int order = 0;

    void Awake()
    {
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static RechargeIcon CreateRechargeIcon(GameObject parent, bool response=true)
    {
        RechargeIcon rechargeIcon = UIUtil.createComponentUI("RechargeIcon", parent) as RechargeIcon;
		rechargeIcon.responseOnclick = response;
        return rechargeIcon;
    }

    /// <summary>
    /// Only the three texts reach labels here; localMoney, localRecommend and order are kept for
    /// the caller, and RechargeUI sorts its tiles by order.
    /// </summary>
    public void SetRechargeIconData(string prodID, double price = -1, string priceText = "", string rechargeName = "null", 
        string rechargeInfo = "null", bool reco = false, int ord = 0)
    {
        productID = prodID;
        localMoney = price;
        localMoneyText = priceText;
        localRechargeName = rechargeName;
        localRechargeInfo = rechargeInfo;
        localRecommend = reco;
        order = ord;
        refresh();
    }

    public void refresh()
    {
        money.text = localMoneyText;
        name.text = localRechargeName;
        info.text = localRechargeInfo;
    }

	public void OnClick() {
       if(responseOnclick){
		onClick(gameObject);
       }
	}
}
