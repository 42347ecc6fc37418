/*
 * Shows an integer that counts toward each new value, with a floating "+N"/"-N" label tweened
 * beside it. setValue(int) stores the target, starts the add-label tweens and sets a hold.
 * Counting in Update resumes only after onTweenFinished clears the hold and pulses the main label.
 * A first call, or a call with showAdd false, sets the number at once.
 */
using UnityEngine;

public class AddingValueLabel : MonoBehaviour
{
	public UILabel orgLabel;
	public UILabel addLabel;

	public TweenPosition tweenPosition;
	public TweenAlpha tweenAlpha;
	public TweenScale tweenScale;
	public TweenScale orgTweenScale;

	/// <summary>初始化状态</summary>
	private bool initValue=false;
	/// <summary>我们的目局value</summary>
	private int targetValue;
	/// <summary>当前我们的value</summary>
	private float orgValue=float.MinValue;

	/// <summary>是否保持当前状态</summary>
	private bool holdOrgValue=false;

	public static AddingValueLabel CreateAddingValueLabel(GameObject parent = null)
	{
		return UIUtil.createComponentUI("AddingValueLabel", parent) as AddingValueLabel;
	}

	void Start () {
		addLabel.alpha = 0;
		tweenPosition.enabled = false;
		tweenAlpha.enabled = false;
		tweenScale.enabled = false;
		orgTweenScale.enabled = false;
	}
	void Update () {
		if(initValue && !holdOrgValue)
			if(orgValue != targetValue)
			{
				orgValue = Util.pushTo(orgValue,targetValue,4f,2f);
				orgLabel.text = (int)orgValue + string.Empty;
			}
	}
	public void setValue(int value,bool showAdd = true)
	{
		if(initValue == false || showAdd == false)
		{
			orgLabel.text = value.ToString();
			orgValue = value;
			targetValue = value;
			initValue = true;
		}
		else if(targetValue != value)
		{
			targetValue = value;
			// The delta is taken from the value currently displayed, which may still be mid-count,
			// not from the previous target. Going from 100 to 130 shows "+30", and from 100 to 90
			// the concatenation yields "-10".
			float addValue = value - orgValue;
			addLabel.text = addValue > 0 ? "+" + addValue : string.Empty + addValue;
			addLabel.transform.localPosition = new Vector3(48,0,0);
			addLabel.alpha = 1;
			tweenPosition.enabled = true;
			tweenAlpha.enabled = true;
			tweenScale.enabled = true;
			tweenPosition.ResetToBeginning();
			tweenPosition.PlayForward();
			tweenAlpha.ResetToBeginning();
			tweenAlpha.PlayForward();
			tweenScale.ResetToBeginning();
			tweenScale.PlayForward();
			holdOrgValue = true;
		}
	}
	public void setValue(string value)
	{
		// Clearing initValue makes the next setValue(int) snap straight to its number instead of
		// animating from the text set here.
		initValue = false;
		targetValue = int.MinValue;
		orgLabel.text = value.ToString();
	}

	public void onTweenFinished()
	{
		holdOrgValue = false;
		orgTweenScale.enabled = true;
		orgTweenScale.ResetToBeginning();
		orgTweenScale.PlayForward();
	}
}
