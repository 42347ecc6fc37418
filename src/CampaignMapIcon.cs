/*
 * Map marker for one campaign. When rushLimit is 0, init shows a plain dot with no stars or icons.
 * Otherwise it shows up to three stars and one building, mech or soldier icon chosen from
 * iconPrefab, and locked campaigns hide these. The guide arrow plays only for ALLOW campaigns, and
 * Update stops it whenever GuideManager's own guide arrow is playing. OnClick requests the
 * campaign view for a non-locked, enterable campaign, and viewCampaignCallback opens GameLevelUI
 * with the returned campaign.
 */
using UnityEngine;
using System;

public class CampaignMapIcon : MonoBehaviour {
	public UISprite[] stars;
	public UISprite buildingIcon;
	public UISprite mechIcon;
	public UISprite soldierIcon;

	public ParticleSystem guideArrow;

	/// <summary>
	/// Sent as a string with the view request and copied onto GameLevelUI.
	/// </summary>
	public int levelDifficulty = 0;

	public Campaign campaign;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (GuideManager.getInstance().isGuideArrowPlaying() && guideArrow.isPlaying)
			guideArrow.Stop();
	}

	public void init(Campaign campaign)
	{
		this.campaign = campaign;
		if(campaign.rushLimit == 0){
			foreach(UISprite star in stars)
			{
				star.enabled = false;
			}

			buildingIcon.enabled = false;
			mechIcon.enabled = false;
			soldierIcon.enabled = false;
			// The plain dot picks its sprite by lock state and is fixed to 60 by 60.
			GetComponent<UISprite>().spriteName = (campaign.campaignStatus == CampaignStatus.LOCK) ? "zy_dot2" : "zy_dot1";
			GetComponent<UISprite>().width = 60;
			GetComponent<UISprite>().height = 60;
			guideArrow.startSize = 0.3f;
		}else {
			guideArrow.startSize = 0.7f;
			for(int i=0;i<3;i++)
			{
				UISprite star = stars[i];
				// Stars at index score and above are greyed when at least one star was earned, and
				// hidden when score is 0. Example: score 2 greys only star 2.
				if(i>=campaign.score)
				{
					if(campaign.score > 0){
						star.spriteName = "smallStarGrey";
					}else{
						star.enabled = false;
					}

				}
				if(campaign.campaignStatus == CampaignStatus.LOCK){
					star.enabled = false;
				}
			}

			// iconPrefab has the form type:sprite. Without a colon, only the building icon is
			// enabled and it keeps its current sprite.
			string[] strIcon = campaign.iconPrefab.Split(":"[0]);
			if (strIcon.Length == 1){
				buildingIcon.enabled = true;
				mechIcon.enabled = false;
				soldierIcon.enabled = false;
			}
			else {
				// Each matching branch disables the other two icons and sets the sprite; the
				// matching icon keeps its enabled state as it was.
				if (strIcon[0] == "building") {
					buildingIcon.spriteName = strIcon[1];
					mechIcon.enabled = false;
					soldierIcon.enabled = false;
				}

				if (strIcon[0] == "mech") {
					soldierIcon.enabled = false;
					buildingIcon.enabled = false;
					mechIcon.spriteName = strIcon[1];
				}

				if (strIcon[0] == "soldier") {
					mechIcon.enabled = false;
					buildingIcon.enabled = false;
					soldierIcon.spriteName = strIcon[1];
				}
			}

			if (campaign.campaignStatus == CampaignStatus.LOCK) {
				GetComponent<UISprite>().spriteName = "zy_dot3";
				buildingIcon.enabled = false;
				mechIcon.enabled = false;
				soldierIcon.enabled = false;
			}
		}

		if (campaign.campaignStatus == CampaignStatus.ALLOW)
			guideArrow.Play();
		else
			guideArrow.Stop();
	}

	public void OnClick()
	{
		if(campaign.campaignStatus != CampaignStatus.LOCK)
		{
			if(campaign.enterable){
				CampaignAction.viewCampaign(campaign.label,levelDifficulty+"",viewCampaignCallback);
			}
		}
	}
	
	public void viewCampaignCallback(Result re)
	{
		GameLevelUI gameLevelUI = UIUtil.createComponentUI("GameLevelUI",null,true) as GameLevelUI;
		gameLevelUI.levelDifficulty = levelDifficulty;
		UIUtil.addBGCB(gameLevelUI.gameObject);
		// GameLevelUI is created and given its background before the result is checked, so an
		// empty result still leaves it open, only logging an error.
		if(re != null && re.objects != null && re.objects.Length > 0)
		{
			gameLevelUI.campaign = re.objects[0] as Campaign;
			gameLevelUI.init();
			GameManager.getInstance().manorChangeFunc = ManorManager.deleMCFOpenCampaignMap;
		}else{
			Debug.LogError("invalid result");
		}
	}
}
