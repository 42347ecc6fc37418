/*
 * Row showing two token amounts: createRuleRewardItem instantiates the "RuleRewardItem" prefab
 * under a parent and init writes both integers as text into their labels; rankLabel is not set
 * here.
 */
using UnityEngine;


public class RuleRewardItem : MonoBehaviour
{
	public UILabel dultowerToken;
	public UILabel creditToken;
	public UILabel rankLabel;
	
	
	/**
	 * 冲级奖励
	 **/
	public static RuleRewardItem createRuleRewardItem(GameObject parent, int dultowerToken, int creditToken)
	{
		RuleRewardItem t_prefab = UIUtil.createComponentUI ("RuleRewardItem", parent) as RuleRewardItem;
		t_prefab.init (dultowerToken, creditToken);
		return t_prefab;
	}
	
	public void init(int dultowerToken, int creditToken)
	{
		this.dultowerToken.text = dultowerToken + string.Empty;
		this.creditToken.text = creditToken + string.Empty;
	}
}
