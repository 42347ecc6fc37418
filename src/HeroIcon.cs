/*
 * Hero portrait icon that redraws every frame from whatever it holds: a Hero, otherwise a prefab
 * and color pair, otherwise nothing. With a Hero, it shows the portrait, frame color, an in-battle
 * marker and a red point when enough soul stones exist. It then shows either the level and rank
 * stars or the soul stone progress, depending on heroOrStone. A click forwards this GameObject to
 * the onClick delegate.
 */
using System;
using UnityEngine;

public class HeroIcon : MonoBehaviour
{
	public GameRoot.VOF onClick;

	public UISprite heroSprite;
	public UISprite frameSprite;
	public UISprite rank1;
	public UISprite rank2;
	public UISprite rank3;
	public UISprite rank4;
	public UISprite rank5;
	public UILabel heroLevel;
	public Hero localHero;
	public UISprite redPoint;
	public UISlider stoneSlider;
	public UILabel stoneCount;
	public GameObject inBattleLabel;
	
    public bool heroOrStone = true;

	public string localLabel = string.Empty;

	public string localPrefab = string.Empty;

	public string localColor = string.Empty;
	
	public UISprite lightSprite;
	public UIToggle lightToggle;

    public HeroIcon()
    {
    }

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
		// Redrawing every frame lets changes to the held Hero show without another call.
		disPlay();
	}

	public static HeroIcon CreateHeroIcon(GameObject parent)
	{
		HeroIcon heroicon = UIUtil.createComponentUI("HeroIcon", parent, false, false) as HeroIcon;
		return heroicon;
	}

	public void SetHeroIconData(Hero hero = null)
	{
		localHero = hero;
		disPlay();
	}

	public void SetHeroIconData(string count, string prefab, string color, string name, string label = "")
	{
		localPrefab = prefab;
		// A Hero set earlier still takes precedence over these values in disPlay.
		localLabel = label;
		localColor = color;
	}
	
	public void setLocalScale(float x, float y, float z)
	{
		transform.localScale = new Vector3(x, y, z);
	}

	public void disPlay()
	{
		if (localHero != null)
		{
			if (localHero.inBattle)
			{
				inBattleLabel.SetActive(true);
			}
			else
			{
				inBattleLabel.SetActive(false);
			}
			
			if(localHero.config.prefab != null) {
				heroSprite.spriteName = localHero.config.prefab;
			}
			
			heroSprite.gameObject.SetActive(true);
			if (heroOrStone)
			{
			    heroLevel.gameObject.SetActive(true);
				// For example, level 12 reads "LV.12".
				string convertLevel = "LV." + Convert.ToInt64(localHero.level).ToString();
				heroLevel.text = convertLevel;
			}
			else
			{
				stoneSlider.gameObject.SetActive(true);
				// Shows stones over the amount needed; for example, 30 of 60 fills half the slider
				// and reads "30/60".
				stoneSlider.value = (float) localHero.soulStoneNumber / (float) localHero.sSNForBreakThrough;
				stoneCount.text = localHero.soulStoneNumber.ToString()+"/"+localHero.sSNForBreakThrough.ToString();
			}
			
			showRedPoint(localHero);
			
			if (localHero.config != null)
			{
				frameSprite.spriteName = "heroFrame_" + localHero.config.color;
				if (heroOrStone)
				{
					// One rank sprite per star; for example, 3 stars shows rank1 to rank3.
					rank1.gameObject.SetActive(localHero.config.stars > 0);
					rank2.gameObject.SetActive(localHero.config.stars > 1);
					rank3.gameObject.SetActive(localHero.config.stars > 2);
					rank4.gameObject.SetActive(localHero.config.stars > 3);
					rank5.gameObject.SetActive(localHero.config.stars > 4);
				}
			}
		}
		else if (localPrefab != string.Empty) // 没有localHero，但有localPrefab
		{
			heroSprite.gameObject.SetActive(true);
			heroSprite.spriteName = localPrefab;
			frameSprite.spriteName = "heroFrame_" + localColor;
			inBattleLabel.SetActive(false);
		}
		else
		{
			inBattleLabel.SetActive(false);
			heroSprite.gameObject.SetActive(false);
			heroLevel.gameObject.SetActive(false);
			rank1.gameObject.SetActive(false);
			rank2.gameObject.SetActive(false);
			rank3.gameObject.SetActive(false);
			rank4.gameObject.SetActive(false);
			rank5.gameObject.SetActive(false);
			
			showRedPoint(localHero);
			
			frameSprite.spriteName = "heroFrame_0";
		}
	}

	public void showRedPoint(Hero hero) {
		// A need of -1 never shows the point; otherwise the point appears once stones reach the
		// need.
		if(hero != null && hero.sSNForBreakThrough != -1 && hero.soulStoneNumber >= hero.sSNForBreakThrough) {
			redPoint.gameObject.SetActive(true);
		}else {
			redPoint.gameObject.SetActive(false);
		}
	}

	public void OnClick()
	{
		if (onClick != null)
		{
			onClick(gameObject);
		}
	}
}
