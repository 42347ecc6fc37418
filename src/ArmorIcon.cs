/*
 * Displays one mech as a clickable icon: body sprite, a frame picked by color and strengthen
 * level, up to five generation stars, a level label, a red point, an HP bar and a dead mask. The
 * CreateArmorIcon factories build the prefab through UIUtil, set flags and load data from either a
 * live Mech or a TempMechStruct. Each SetArmorIconData stores its source and calls disPlay, which
 * Update also calls every frame. disPlay picks one source in a fixed order: lochMech, then
 * localSpriteLabel, then tempMechData's avatar, otherwise a blank icon.
 */
using UnityEngine;
using System;

public class ArmorIcon : MonoBehaviour {
	public string iconId = "null";
	public GameRoot.VOF onClick;
	private UISprite armorSprite;
	public UISprite frameSprite;
	public UISprite baseboardSprite;
	public UISprite[] stars;
	private UISprite hero;
	private UISprite heroRank;
	private UILabel levelLabel;
	private UILabel iconName;
	public Mech lochMech;
	public TempMechStruct tempMechData;
	public UISprite redPoint;
	public bool showRedPoint;
	public bool showMechRedPoint;
	public UISprite selectedFlagSpr;
	public UISprite hpBarBGSpr;
	public UISprite hpBarSpr;
	public UISprite disableMask;
	public UILabel disableInfoLabel;
	public bool showHPBar;
	public bool showDead;
	public bool responseOnclick;
	public string localSpriteLabel = string.Empty;

	/// <summary>
	/// Indexed first by color (rows 0–5), then by strengthen (0–4). For example, color 2 with
	/// strengthen 3 gives "mech_blue3".
	/// </summary>
	public static readonly string[][] frameName =
	{
		new string[]{ "mech_silver0","mech_silver0","mech_silver0","mech_silver0","mech_silver0"},
		new string[]{ "mech_green0","mech_green1","mech_green2","mech_green2","mech_green2"},
		new string[]{ "mech_blue0","mech_blue1","mech_blue2","mech_blue3","mech_blue3"},
		new string[]{ "mech_violet0","mech_violet1","mech_violet2","mech_violet3","mech_violet4"},
		new string[]{ "mech_orange0","mech_orange1","mech_orange2","mech_orange3","mech_orange4"},
		new string[]{ "mech_red0","mech_red0","mech_red0","mech_red0","mech_red0"}
	};

	/// <summary>
	/// Width given to hpBarSpr at full HP.
	/// </summary>
	public static readonly int HPBarLength = 103;

	#region function
	public Mech getMech()
	{
		return lochMech;
	}
	#endregion

	#region UI

	void Awake()
	{
		armorSprite = transform.FindChild("ArmorSprite").GetComponent<UISprite>();
		levelLabel = transform.FindChild("Level").GetComponent<UILabel>();
		iconName = transform.FindChild("NameLabel").GetComponent<UILabel>();
		showHPBar = false;
		showDead = false;
		// An empty avatar keeps disPlay out of the temp-mech branch until a filled TempMechStruct
		// is set.
		tempMechData = new TempMechStruct(string.Empty);
	}

	// Use this for initialization
	void Start () 
	{
		// The HP bar background stays hidden until disPlay sees showHPBar.
		hpBarBGSpr.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Redrawing every frame lets changes to the mech's level, generation or assembleAble
		// appear without another call.
		disPlay();
	}

	public static ArmorIcon CreateArmorIcon(GameObject parent,bool response = true,bool showRedPoint = true)
	{
		ArmorIcon armorIcon = UIUtil.createComponentUI("ArmorIcon",parent) as ArmorIcon;
		armorIcon.responseOnclick = response;
		armorIcon.showRedPoint = showRedPoint;
		return armorIcon;
	}

	public static ArmorIcon CreateArmorIcon(Mech mech,GameObject parent,bool response = true,bool showRedPoint = true,bool showHPBar = false)
	{
		ArmorIcon armorIcon = UIUtil.createComponentUI("ArmorIcon",parent) as ArmorIcon;
		armorIcon.responseOnclick = response;
		armorIcon.showRedPoint = showRedPoint;
		armorIcon.SetArmorIconData(mech);
		armorIcon.showHPBar = showHPBar;
		if(showHPBar)
		{
			// Raises the level label by 21 units so it sits clear of the HP bar; levelLabel is
			// only cached in Awake.
			armorIcon.levelLabel.transform.localPosition += new Vector3(0,21,0);
		}
		return armorIcon;
	}

	public static ArmorIcon CreateArmorIcon(TempMechStruct tms,GameObject parent,bool response = false)
	{
		ArmorIcon armorIcon = UIUtil.createComponentUI("ArmorIcon",parent) as ArmorIcon;
		armorIcon.responseOnclick = response;
		armorIcon.showRedPoint = false;
		armorIcon.SetArmorIconData(tms);
		armorIcon.showHPBar = true;
		armorIcon.levelLabel.transform.localPosition += new Vector3(0,21,0);
		return armorIcon;
	}

	public void SetArmorIconData(Mech m = null)
	{
		// Passing null clears the mech, and disPlay falls back to the label, temp data or blank
		// view.
		lochMech = m;
		if(m != null)
		{
			Int64 uid = Convert.ToInt64(lochMech.getId());
			iconId = uid.ToString();
			setHPBarLength(lochMech.maxHp,lochMech.restHp);
		}
		disPlay();	
	}

	public void SetArmorIconData(TempMechStruct tms)
	{
		tempMechData = tms;
		// Clearing lochMech lets disPlay reach the temp-mech branch, unless localSpriteLabel is
		// non-empty.
		lochMech = null;
		setHPBarLength(tms.maxHP,tms.currHP);
		disPlay();
	}

	public void SetArmorIconData(string count, string label, string name)
	{
		// Only the label is kept; disPlay uses it as the sprite name when no mech is set.
		this.localSpriteLabel = label;
	}

	public void disPlay()
	{
		// The collider is written only when it differs from responseOnclick.
		if(collider.enabled != responseOnclick)
		{
			collider.enabled = responseOnclick;
		}
		if(showDead && showHPBar)
		{
			disableMask.gameObject.SetActive(true);
		}else
		{

			disableMask.gameObject.SetActive(false);
		}
		if(lochMech != null)
		{
			armorSprite.spriteName = lochMech.mainBodyPrefab;
			iconName.text = string.Empty;
			int generation = lochMech.generation;
			for(int i = 0; i < 5; ++i)
			{
				stars[i].gameObject.SetActive(i < generation);
			}
			levelLabel.text = "LV." + lochMech.level.ToString();
			frameSprite.spriteName = frameName[lochMech.color][lochMech.strengthen];
			// The red point is toggled only when assembleAble differs from the last shown state,
			// so SetActive is not repeated each frame. While showRedPoint is false, redPoint keeps
			// its current state.
			if(showRedPoint && showMechRedPoint != lochMech.assembleAble)
			{
				showMechRedPoint = lochMech.assembleAble;
				redPoint.gameObject.SetActive(showMechRedPoint);
			}
		}else if(localSpriteLabel != string.Empty)
		{
			armorSprite.spriteName = localSpriteLabel;
			for(int i = 0; i < 5; ++i)
			{
				stars[i].gameObject.SetActive(false);
			}
			iconName.text = string.Empty;
			levelLabel.text = string.Empty;
		}else if(tempMechData.avatar != string.Empty)
		{
			armorSprite.spriteName = tempMechData.avatar;
			iconName.text = string.Empty;
			int generation = tempMechData.generation;
			for(int i = 0; i < 5; ++i)
			{
				stars[i].gameObject.SetActive(i < generation);
			}
			levelLabel.text = "LV." + tempMechData.level.ToString();
			// Temp mechs always use strengthen column 0 of their color row.
			frameSprite.spriteName = frameName[tempMechData.color][0];
		}else
		{
			iconName.text = string.Empty;
			levelLabel.text = string.Empty;
			armorSprite.spriteName = null;
			frameSprite.spriteName = frameName[0][0];
			for(int i = 0; i < 5; ++i)
			{
				stars[i].gameObject.SetActive(false);
			}
		}

		// disPlay shows the background here but never hides it.
		if(showHPBar)
		{
			hpBarBGSpr.gameObject.SetActive(true);
		}
	}
	#endregion

	#region event
	public void OnClick()
	{
		// Passes this icon's GameObject to the callback.
		if(responseOnclick)
			onClick(gameObject);
	}

	private void setHPBarLength(float maxHP, float currHP)
	{
		// Rounds to the nearest whole width: maxHP 200 and currHP 50 give 103·50/200 = 25.75, then
		// 26.25, so the width is 26. Overheal is capped at 103. showDead is only ever set to true
		// here.
		int LEN = (int)(HPBarLength * currHP / maxHP + 0.5f);
		hpBarSpr.width = LEN > HPBarLength ? HPBarLength : LEN;		
		if (currHP <= 0)
			showDead = true;

	}

	public void setSelectFlag(bool select)
	{
		selectedFlagSpr.gameObject.SetActive(select);
	}

	#endregion

	/// <summary>
	/// Display data for a mech shown without a Mech object; the constructor zeroes every number and
	/// sets only the avatar.
	/// </summary>
	public struct TempMechStruct
	{
		public string avatar;
		public int level;
		public int generation;
		public int color;
		public int strengthen;
		public float maxHP;
		public float currHP;
		public TempMechStruct(string ava)
		{
			avatar = ava;
			level = 0;
			generation = 0;
			color = 0;
			strengthen = 0;
			maxHP = 0;
			currHP = 0;
		}

	}
}
