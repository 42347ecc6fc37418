/*
 * One exchangeable goods entry. createStoreMechIcon instantiates the prefab and init fills the
 * name, the amount and a price icon taken from the first requirement. A click reports the goods
 * label and that price through onClick.
 */
using UnityEngine;
///<summary>
/// 机甲商品栏
///</summary>
public class StoreMechIcon : MonoBehaviour {
	//价格
	private double price;
	//头像标签
	public UILabel portrait;
	//名字标签
	public UILabel name;
	//数量标签
	public UILabel amount;
	//兑换物品物品名
	public string goodsLabel;
	//父对象
	public GameObject parent;
	//按钮触发调用事件
	//VSIF（itemLabel:String,itemPrice:double）
	public VSIF onClick;

    public void OnClick() {
        // Reports the saved label and price; price stays 0 when the goods had no requirement.
        onClick(goodsLabel ,price);
    }

    public static StoreMechIcon createStoreMechIcon(GameObject parent , Goods goods) {
        StoreMechIcon si = UIUtil.createComponentUI("StoreMechIcon", parent) as StoreMechIcon;
        si.init(goods);
        return si;
    }
	public void init(Goods goods){
		goodsLabel = goods.getLabel();
		name.text = goods.name;
		amount.text = goods.amount+"";
		
		// Only the first requirement is read, as a player attribute giving currency type and
		// price.
		if (goods.requirementList != null && goods.requirementList.Length > 0) {
			PlayerAttributeReq price = goods.requirementList[0] as PlayerAttributeReq;
			AttributeIcon ai = AttributeIcon.CreateAttributeIcon((float)price.value,(PlayerAttribute)price.paType,this.parent,0);
			// The price icon is placed under the parent field, offset to (-50, -60).
			ai.transform.localPosition = new Vector3(-50,-60,0);
			UILabel label = ai.GetComponentInChildren<UILabel>();
			this.price = price.value;

		}
	}
	
	/// <summary>
	/// 委派
	/// </summary>
	public delegate void VSIF(string label,double price);

}
