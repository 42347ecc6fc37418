/*
 * Fills an avatar slot in one of two ways. One is from a loot table, which a LootTableUI renders
 * into the grid. The other is from a "Kind:sprite" string, which activates one of four sprites and
 * sets its name.
 */
using System;
using UnityEngine;

public class AvatarIcon : MonoBehaviour {

	//UGrid的中心点的位置都不变才对
	public UIGrid gird;
	public UISprite mechIcon;
	public UISprite heroIcon;
	public UISprite accIcon;
	public UISprite uiIcon;//UI风格

	LootTableUI lootTableUI = new LootTableUI();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void init(LootTable lt)
	{
		lootTableUI.lootSettings = lt.settings;
		lootTableUI.lootItems = gird;
		lootTableUI.addPressTip = false;
		lootTableUI.showLootList(true);
	}

	public void init(string avatar)
	{
		// "Hero:abc" splits into Hero and abc and shows heroIcon with sprite abc. A string without
		// exactly one colon, or with an unknown kind, changes nothing.
		string[] avatarInfo = avatar.Split(":"[0]);
		if (avatarInfo.Length == 2)
		{
			if (avatarInfo[0] == "Mech")
			{
				mechIcon.gameObject.SetActive(true);
				mechIcon.spriteName = avatarInfo[1];
			}
			else if (avatarInfo[0] == "Hero")
			{
				heroIcon.gameObject.SetActive(true);
				heroIcon.spriteName = avatarInfo[1];
			}
			else if (avatarInfo[0] == "Acc")
			{
				accIcon.gameObject.SetActive(true);
				accIcon.spriteName = avatarInfo[1];
			}
			else if (avatarInfo[0] == "UI")
			{
				uiIcon.gameObject.SetActive(true);
				uiIcon.spriteName = avatarInfo[1];
			}
		}
	}
}
