/*
 * Shows a named attribute as text: either a formatted amount, or a fixed string set through
 * setString. setAmount stores targets. Update copies them in, or steps them through Util.pushTo,
 * and rebuilds the text when any shown value differs from its target. It does this only while no
 * string is set.
 */
using UnityEngine;

public class AttributeLabel : MonoBehaviour {
	public UILabel amountLabel;
	public UILabel attrLabel;
	/// <summary>
	/// Starting at -1 against targets of 0 makes the first Update draw the label.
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
	/// <summary>
	/// While this is non-null, Update leaves the label alone.
	/// </summary>
	string strValue;
	
	public static AttributeLabel CreateAttributeLabel(string attrName, GameObject parent = null)
	{
		AttributeLabel r = UIUtil.createComponentUI("AttributeLabel", parent) as AttributeLabel;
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

	/// <summary>
	/// Passing null returns the label to numeric mode. It is then redrawn only once a shown value
	/// differs from its target.
	/// </summary>
	public void setString(string  value)
	{
		strValue = value;
		amountLabel.text = value;
	}
	
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		if(strValue == null)
		{
			if(amountValue != targetAmountValue || maxAmountValue != targetMaxAmountValue || topAmountValue != targetTopAmountValue)
			{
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

				// Example: amount 50 with topAmount 40 shows "40" plus "+10" in NGUI color tags.
				// With showMaxAmount on, " / max" is added.
				string str = ((int)topAmountValue)+(amountValue-topAmountValue>0?" [00ff00]+"+(int)(amountValue-topAmountValue)+"[-]":string.Empty);
				if(!showMaxAmount)
					amountLabel.text = str;
				else
					amountLabel.text = str + " / "+((int)maxAmountValue);
			}
		}
	}
}
