/*
 * Shows a short result popup for a gold purchase: create builds the UI named "BuyGoldResult"
 * through UIUtil, then init stores the credit cost, base money, bonus rate and timestamp and
 * writes them into the three labels.
 */
using UnityEngine;
using System.Collections;

public class BuyGoldResult : MonoBehaviour 
{

	public UILabel creditLabel;
	public UILabel moneyLabel;
	public UILabel rateLabel;

	int creditCost;
	int moneyBasic;
	int bonusRate;

	public int timeStamp{get;private set;}

	public static BuyGoldResult create( int time , int creditCost , int moneyBasic , int bonusRate , GameObject parent = null )
	{
		BuyGoldResult result = UIUtil.createComponentUI("BuyGoldResult" , parent , false , false ) as BuyGoldResult;
		result.init (time , creditCost , moneyBasic , bonusRate );
		return result;
	}

	private void init( int time , int creditCost , int moneyBasic , int bonusRate)
	{
		this.creditCost = creditCost;
		this.moneyBasic = moneyBasic;
		this.bonusRate = bonusRate;
		this.timeStamp = time;

		creditLabel.text = StringConstants.USE + this.creditCost;
		moneyLabel.text = this.moneyBasic + "";

		// Only a rate above 1 is displayed. For example, 3 shows BAOJI_X followed by 3, while a
		// rate of 1 or less blanks the label.
		if( this.bonusRate > 1 )
		{
			rateLabel.text = StringConstants.BAOJI_X + this.bonusRate;
		}
		else 
		{
			rateLabel.text = string.Empty;
		}
	}
	
	private IEnumerator delayDestroy()
	{
		yield return new WaitForSeconds(1.5f);
		Destroy (this.gameObject);
	}

}
