using UnityEngine;

public class SkillIcon : MonoBehaviour {

	//操作回调函数
	public GameRoot.VOF onClick = null;

	//技能图标
	public UISprite skillSprite = null;
	
	//技能名
	public UILabel iconName = null;
	
	//技能数量
	public UILabel count = null;

	// Use this for initialization
	void Awake () {
	}
	
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	/**
	 * 创建技能图标 
	 */
	public static SkillIcon CreateSkillIcon(GameObject parent) 
	{
		SkillIcon ih = UIUtil.createComponentUI("SkillIcon", parent, false, false) as SkillIcon;
		return ih;
	}
	
	/**
	 * 设置技能图标的属性
	 */
	public void SetSkillIconData(string count, string lable) 
	{
		// A count of "1" leaves the label as it is, so a single skill shows no number.
		if(count != "1")
		{
			this.count.text = count;
		}
		
		skillSprite.spriteName = lable;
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
