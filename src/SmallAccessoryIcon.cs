/*
 * Small icon for an accessory or a material. Each factory builds the prefab and runs the matching
 * init, which stores the label for clicks, uses that label as the portrait sprite and picks a
 * frame sprite by color 0 to 4. OnClick hands the stored label and the icon to the onClick
 * delegate.
 */
using UnityEngine;

public class SmallAccessoryIcon : MonoBehaviour {

	/**
	 * 图标头像
	 */
	public UISprite proprait = null;
	
	/**
	 * 名称
	 */
	public UILabel label = null;
	
	public string accLabel;
	
	/**
	 * 当前数目或者属性值
	 */
	public UILabel numLabel = null;
	
	/**
	 * 装备值数量
	 */
	public double value = 0;
	
	/**
	 * 当前数值
	 */
	public double currentValue = 0;
	
	public FlashAnimation flashAnimation = null;
	
	/// <summary>
	/// Receives the stored label and the clicked icon's GameObject.
	/// </summary>
	public delegate void VOSF(string label, GameObject icon);
	
	public VOSF onClick = null;
	
	public UISprite frameSprite = null;
	
	public UISprite suipianSprite = null;
	
	/// <summary>
	/// Does nothing unless a FlashAnimation is assigned.
	/// </summary>
	public void flash (float delay = 0)
	{
		if(flashAnimation != null)
		{
			flashAnimation.startAnimation(delay);
		}
	}
	
	/**
	 * 命令按钮点击事件
	 */
	public void OnClick() {
		if(onClick != null) {
			onClick(accLabel, gameObject);
		}
	}
	public static SmallAccessoryIcon createSmallAccessoryIcon(AccessoryConfig aConfig, GameObject parent) {
		SmallAccessoryIcon sai = UIUtil.createComponentUI("SmallAccessoryIcon", parent, false, false) as SmallAccessoryIcon;
		sai.initAConfig(aConfig);
		return sai;
	}
	public void initAConfig(AccessoryConfig aConfig)
	{
		accLabel = aConfig.getLabel();
		proprait.spriteName = aConfig.getLabel();
		// A color outside 0 to 4 keeps the frame sprite the prefab already had.
		if(aConfig.color == 0)
		{
			frameSprite.spriteName = "tubiaodibianbai";
		}
		if(aConfig.color == 1)
		{
			frameSprite.spriteName = "tubiaodibianlv";
		}
		if(aConfig.color == 2)
		{
			frameSprite.spriteName = "tubiaodibianlan";
		}
		if(aConfig.color == 3)
		{
			frameSprite.spriteName = "tubiaodibianzi";
		}
		if(aConfig.color == 4)
		{
			frameSprite.spriteName = "tubiaodibiancheng";
		}
	}
	
	public static SmallAccessoryIcon createSmallAccessoryIcon(MaterialConfig mConfig, GameObject parent) {
		
		SmallAccessoryIcon sai = UIUtil.createComponentUI("SmallAccessoryIcon", parent, false, false) as SmallAccessoryIcon;
		sai.initMConfig(mConfig);
		return sai;
	}			
	
	public void initMConfig(MaterialConfig mConfig)
	{
		accLabel = mConfig.getLabel();
		// Unlike the accessory path, this sets the name label, shows suipianSprite and puts the
		// color frame on the UISprite of the icon's own GameObject instead of frameSprite.
		label.text = mConfig.name;
		proprait.spriteName = mConfig.getLabel();
		suipianSprite.gameObject.SetActive(true);
		if(mConfig.color == 0)
		{
			this.GetComponent<UISprite>().spriteName = "tubiaodibianbai";
		}
		if(mConfig.color == 1)
		{
			this.GetComponent<UISprite>().spriteName = "tubiaodibianlv";
		}
		if(mConfig.color == 2)
		{
			this.GetComponent<UISprite>().spriteName = "tubiaodibianlan";
		}
		if(mConfig.color == 3)
		{
			this.GetComponent<UISprite>().spriteName = "tubiaodibianzi";
		}
		if(mConfig.color == 4)
		{
			this.GetComponent<UISprite>().spriteName = "tubiaodibiancheng";
		}
	}
}
