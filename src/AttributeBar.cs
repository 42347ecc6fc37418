/*
 * Shows a named attribute as a number and two stacked sliders, and redraws them only from Update.
 * setAmount just stores target values. Each frame, Update compares the shown values with those
 * targets. When any differ, it either passes the values through Util.pushTo (tween on) or copies
 * them (tween off), then rebuilds the label and both fills. CreateAttributeBar sets showMaxAmount
 * and tween to false, so only a later init call can change them.
 */
using UnityEngine;

public class AttributeBar : MonoBehaviour {
	public UILabel amountLabel;
	public UILabel attrLabel;
	public UISlider bottomSlider;
	public UISlider topSlider;
	public UISprite backSprite;
	public UISprite topOverlay;
	public UISprite bottomOverlay;
	/// <summary>
	/// The shown values start at -1 while the targets start at 0, so the first Update sees a
	/// difference and draws even if setAmount is never called.
	/// </summary>
	float amountValue = -1;
	float topAmountValue = -1;
	float maxAmountValue = 0;
	bool tween = false;
	float targetAmountValue = 0;
	float targetTopAmountValue = 0;
	float targetMaxAmountValue = 0;
	bool showMaxAmount = false;
	Color bottomLabelColor;
	Color topLabelColor;
	
	public static AttributeBar CreateAttributeBar(string attrName, GameObject parent = null)
	{
		AttributeBar r = UIUtil.createComponentUI("AttributeBar", parent) as AttributeBar;
		r.init (attrName,false,false);
		return r;
	}
	
	public void init(string attrName, bool showMaxAmount, bool tween)
	{
		this.showMaxAmount = showMaxAmount;
		this.tween = tween;
		attrLabel.text = attrName;
	}
	
	public void setAmount(float amount, float topAmount, float maxAmount)
	{
		targetAmountValue = amount;
		targetTopAmountValue = topAmount;
		targetMaxAmountValue = maxAmount;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(amountValue != targetAmountValue || maxAmountValue != targetMaxAmountValue || topAmountValue != targetTopAmountValue)
		{
			// With tween on, the loop keeps running each frame until Util.pushTo returns values
			// exactly equal to the targets.
			if(tween)
			{
				amountValue = Util.pushTo(amountValue, targetAmountValue, 5, 1);
				topAmountValue = Util.pushTo(topAmountValue, targetTopAmountValue, 5, 1);
			}
			else
			{
				amountValue = targetAmountValue;
				topAmountValue = targetTopAmountValue;
			}
			maxAmountValue = targetMaxAmountValue;

			// Example: amount 120 and topAmount 100 give "100" followed by "+20" inside NGUI color
			// tags. The "+" part is left out when amount does not exceed topAmount.
			string str = ((int)topAmountValue)+(amountValue-topAmountValue>0?" [00ff00]+"+(int)(amountValue-topAmountValue)+"[-]":string.Empty);
			if(!showMaxAmount)
				amountLabel.text = str;
			else
				amountLabel.text = str + " / "+((int)maxAmountValue);

			// Each fill is its value divided by maxAmount, clamped to 1. With 120 and 100 against
			// a max of 200, the bottom fill is 0.6 and the top fill is 0.5.
			bottomSlider.value = amountValue>maxAmountValue?1:amountValue/maxAmountValue;
			topSlider.value = topAmountValue>maxAmountValue?1:topAmountValue/maxAmountValue;
		}
	}
}
