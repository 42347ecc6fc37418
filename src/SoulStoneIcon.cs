/*
 * Icon for a hero fragment, filled either from a SoulStone or from raw label, color and count
 * strings; both setters end in disPlay, which draws the sprite, frame and count. Awake finds its
 * widgets by name, so the prefab needs children named SoulStoneSprite, Count and NameLabel.
 */
using UnityEngine;

public class SoulStoneIcon : MonoBehaviour {
	
	//操作回调函数
	public GameRoot.VOF onClick = null;
	
	//材料图标
	private UISprite materialSprite = null;
	
	//材料数量
	private UILabel CountLabel = null;
	
	//材料data
	public SoulStone localSoulStone = null;
	
	//材料名
	private UILabel iconName;
	
	public string localLabel = string.Empty;
	public string localColor = string.Empty;
	
	public UISprite frameSprite;

	// Use this for initialization
	void Awake () {
	
		materialSprite = this.transform.FindChild("SoulStoneSprite").GetComponent<UISprite>();
		CountLabel = this.transform.FindChild("Count").GetComponent<UILabel>();
		iconName = this.transform.FindChild("NameLabel").GetComponent<UILabel>();
	}
	
	void Start () {	
		
	}
	
	
	void Update () {	
    
	}
	/**
	 * 创建英雄碎片图标 
	 */
	public static SoulStoneIcon CreateSoulStoneIcon(GameObject parent) 
	{
		SoulStoneIcon ih = UIUtil.createComponentUI("SoulStoneIcon", parent, false, false) as SoulStoneIcon;
		return ih;
	}
	
	
	public void SetSoulStoneIconData(SoulStone soulstone = null)
	{
		// Passing null keeps the stored SoulStone and only redraws.
		if(soulstone != null)
		{
			localSoulStone = soulstone;
		}
		
		disPlay();
		
	}
	
	public void SetSoulStoneIconData(string count, string label, string color , string name)
	{
		
		this.localLabel = label;
		
		// A count of "1" is not written, which matches disPlay, where only counts above 1 are
		// shown.
		if(count != "1")
		{
			CountLabel.text = count;
		}
		
		localColor = color;
		
		disPlay();
		
	}
	


	public void disPlay()
	{
		if(localSoulStone != null)
		{
			if(localSoulStone.config != null)
			{
				materialSprite.spriteName = localSoulStone.config.heroPrefab;
				frameSprite.spriteName = "heroFrame_" + localSoulStone.config.color;
			}
			if(localSoulStone.count > 1)
			{
				CountLabel.text = localSoulStone.count.ToString();
			}
		}
		// A non-empty label overrides the sprite and frame set from the SoulStone; color "3" gives
		// the frame "heroFrame_3".
		if(localLabel != string.Empty)
		{
			materialSprite.spriteName = localLabel;
			frameSprite.spriteName = "heroFrame_" + localColor;
		}
	}
	
	
	/**
	 * 命令按钮点击事件
	 */
	public void OnClick() {
		if(onClick != null) {
			onClick(gameObject);
		}
	}
}
