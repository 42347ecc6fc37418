/*
 * A material icon that draws a sprite, a tinted overlay, a frame and a count from up to three
 * stored sources: a requirement, a material or a raw label. Each SetData overload stores its
 * source and calls disPlay, and Update also calls disPlay every frame, so the icon is redrawn from
 * these fields continuously. When several sources are set, later steps in disPlay overwrite the
 * sprite chosen by earlier ones.
 */
using UnityEngine;
using System;
public class MaterialIcon:MonoBehaviour
{
	public GameRoot.VOF onClick;
	private UISprite materialSprite;
	private UISprite mechSprite;
	private UILabel  blueprintCount;
	private UILabel iconName;
	public UISprite frameSprite;
	public UISprite backSprite;
	public int materialType = 0;
	public int localColor = 0;
	private int locaType;
	public string localLabel=string.Empty;
	public UISprite chips;
	public MaterialReq localMaterialReq = null;
	public bool canEvolute = true;
	public Material79 material;
	void Awake () {
		// The children materialSprite, mechSprite, Count and NameLabel must exist under this
		// object, or these lookups throw.
		materialSprite = transform.FindChild("materialSprite").GetComponent<UISprite>();
		mechSprite = transform.FindChild("mechSprite").GetComponent<UISprite>();
		blueprintCount = transform.Find("Count").GetComponent<UILabel>();
		iconName = transform.FindChild("NameLabel").GetComponent<UILabel>();
		blueprintCount.gameObject.SetActive(true);
	}
	void Start () {
	}
	void Update () {
		disPlay();
	}

	public static MaterialIcon  CreateMaterialIcon(GameObject parent)
	{
		return UIUtil.createComponentUI("MaterialIcon",parent) as MaterialIcon;
	}
	public void SetData(Material79 material = null, bool showBackground = true)
	{
		if (material != null)
			this.material = material;
		backSprite.enabled = showBackground;
		frameSprite.enabled = showBackground;
		disPlay();
	}

	public void SetData(string count, string label, string type, string name, int color = 0, bool showBackground = true)
	{
		// A count of "1" leaves the count label as it was. An empty type keeps the previous
		// materialType, and a non-numeric type makes int.Parse throw.
		if(count != "1")
			blueprintCount.text = count;
		if(type != string.Empty)
			materialType = int.Parse(type);
		this.localLabel = label;
		this.localColor = color;
		backSprite.enabled = showBackground;		//默认打开背景框
		frameSprite.enabled = showBackground;		//默认打开背景框

		disPlay();
	}

	public void SetData(MaterialReq mq)
	{
		localMaterialReq = mq;
		disPlay();
	}

	public void disPlay()
	{
		if(this.localMaterialReq != null)
		{
			string value = localMaterialReq.currentValue + "/" + localMaterialReq.value;
			blueprintCount.text = value;
			// The count reads current/required. It turns red and sets canEvolute false when short,
			// e.g. 3/5, and turns green when met, e.g. 5/5.
			if(localMaterialReq.currentValue < localMaterialReq.value)
			{
				canEvolute = false;
				blueprintCount.color = Color.red;
			}
			else
			{
				canEvolute = true;
				blueprintCount.color = Color.green;
			}
			showMaterialConfig(localMaterialReq.config);
		}
		
		if(material != null)
		{
			// A count of 1 or less keeps whatever the count label already showed.
			if(material.count > 1)
			{
				blueprintCount.text = material.count.ToString();
			}
			showMaterialConfig(material.config);
		}
		if (localLabel != string.Empty)
		{
			showMaterialSprite(localLabel, materialType, localColor);
		}
	}

	public string labelToPrefabName(string label, int type = 1)
	{
		string s = string.Empty;
		//eg.MC_BP_ZHAN_SPA convert to Zhanspa
		s = label;
		// Only the one prefix chosen by type is removed; then underscores go and every letter
		// after the first is lowered. For example, type 2 turns "MC_BP_SENIOR_ZHAN_SPA" into
		// "Zhanspa". At least one character must remain, or Substring throws.
		if (type == 1) {
			s = s.Replace ("MC_BP_",string.Empty);
		} else if (type == 2) {
			s = s.Replace ("MC_BP_SENIOR_",string.Empty);
		} else if (type == 3) {
			s = s.Replace ("MC_BP_SENIOR_SUI_PIAN_",string.Empty);
		}
		s = s.Replace ("_",string.Empty);
		var rest = s.Substring(1);
		var first = s.Substring(0,1);
		s = first + rest.ToLower();
		return s;
	}

	public void showMaterialConfig(MaterialConfig mg)
	{
		
		showMaterialSprite(mg.getLabel(),mg.type,mg.color);
	}

	/*
	 * 使用label显示图标
	 * @param type 图标类型
	 */
	public void showMaterialSprite(string label, int type, int color)
	{
		//MT050 type4是蓝图材料
		materialSprite.spriteName = label;//显示材料图标
		// Types 0, 4 and 8 set the overlay sprite from the label and tint it, while 5 and 6 tint
		// the material sprite; all five use the silver frame. Chips show only for type 8 in this
		// branch and only for type 2 in the other.
		if(type == 0
		   || type == 5
		   || type == 4
		   || type == 6
		   || type == 8)
		{
			if(type == 5)
				materialSprite.color = new Color(0, 1, 1);
			if(type == 0)
			{
				mechSprite.spriteName = labelToPrefabName(label,1);
				mechSprite.color = new Color(0, 1, 1);
			}
			
			if(type == 4)
			{
				mechSprite.spriteName = labelToPrefabName(label,2);
				mechSprite.color = new Color(1, 0, 1);
			}

			if(type == 6)
			{
				materialSprite.color = new Color(1, 0, 1);
			}
			if(type == 8)
			{
				mechSprite.spriteName = labelToPrefabName(label,3);
				mechSprite.color = new Color(1, 0, 1);
				chips.gameObject.SetActive(true);
			}
			else
				chips.gameObject.SetActive(false);

			frameSprite.spriteName = "mech_silver0";//替换材料框	
		}
		else
		{
			// A color of -1 keeps the current frame.
			if (color != -1)
			{
				setFrameColor(color);//替换材料框
			}
			if (type == 2)
			{
				chips.gameObject.SetActive(true);
			}
			else
				chips.gameObject.SetActive(false);

		}

	}

	/// <summary>
	/// Colors 0 through 4 each pick a frame sprite; any other value leaves the frame unchanged.
	/// </summary>
	public void setFrameColor(int color)
	{
		if(color == 0)
			frameSprite.spriteName = "tubiaodibianbai";
		if(color == 1)
			frameSprite.spriteName = "tubiaodibianlv";
		if(color == 2)
			frameSprite.spriteName = "tubiaodibianlan";
		if(color == 3)
			frameSprite.spriteName = "tubiaodibianzi";
		if(color == 4)
			frameSprite.spriteName = "tubiaodibiancheng";
	}

	public void OnClick()
	{
		if (onClick != null)
				onClick(gameObject);
	}
}
