/*
 * A store entry that shows the token price for a resource amount and, when clicked, passes that
 * amount and type to an assigned callback.
 */
using UnityEngine;

public class StoreGoodIcon : MonoBehaviour {
	public UILabel titleName;
	public UILabel addResourceNum;
	public UILabel needTokenNum;
	public UISprite ResourceSprite;
	public UILabel beishuLabel;



	private int addResource;
	private PlayerAttribute type;
	public VIF onClick;
	public delegate void VIF(int token,PlayerAttribute type);

	/// <summary>
	/// Does nothing if no callback is set; the resource amount arrives in the parameter named
	/// token.
	/// </summary>
	public void OnClick() {
		if(onClick != null) {
			onClick(addResource,type);
		}
	}

	public static StoreGoodIcon createStoreGoodIcon(int addResource,GameObject father,PlayerAttribute type) {
		StoreGoodIcon t = UIUtil.createComponentUI("StoreGoodIcon",father,false,false,null) as StoreGoodIcon;
		t.init(addResource,type);
		return t;
	}

	public void init(int addResource,PlayerAttribute type) {
		this.addResource = addResource;
		this.type = type;
		// Money uses the current player's gold price regardless of amount; other types convert the
		// amount to gems.
		if(type == PlayerAttribute.MONEY) {
			needTokenNum.text = DataStore.currentPlayer.goldPointingPrice+"";
		}else{
			needTokenNum.text = Util.calcResourceToGems(addResource)+"";

		}
	}
}
