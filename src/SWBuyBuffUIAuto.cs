using UnityEngine;

/// <summary>
/// The hot-loaded part of the SWBuyBuffUI prefab, which StarwarUI's buff button opens: the star-war
/// bonus the player has bought (battle bonus on its mechs' attack and defence, resource bonus,
/// accessory multiplier), the next level of each, what the next level costs in star-war tokens and
/// how many more can be bought. The buy button buys the next level when the tokens and the purchases
/// left allow.
/// </summary>
public class SWBuyBuffUIAuto : MonoBehaviour
{
	UILabel battleBonusLabel;
	UILabel resourceBonusLabel;
	UILabel accessoryMultiLabel;
	UILabel priceLabel;
	UILabel timesLabel;

	void Start()
	{
		battleBonusLabel = transform.FindChild("battleBonus").GetComponent<UILabel>();
		resourceBonusLabel = transform.FindChild("resourceBonus").GetComponent<UILabel>();
		accessoryMultiLabel = transform.FindChild("accessoryMulti").GetComponent<UILabel>();
		priceLabel = transform.FindChild("price").GetComponent<UILabel>();
		timesLabel = transform.FindChild("times").GetComponent<UILabel>();
		EventDelegate.Add(transform.FindChild("buyButton").GetComponent<UIButton>().onClick, onBuyClick);
		EventDelegate.Add(transform.FindChild("closeButton").GetComponent<UIButton>().onClick, close);
		StarWarAction.viewPlayerStarWarBonus(bonusCallback);
	}

	/// <summary>
	/// Bonuses show as percentages, e.g. 0.05 → 0.1 as "+5% → +10%".
	/// </summary>
	void bonusCallback(Result r)
	{
		StarWarData data = DataStore.currentPlayer.starWarData;
		battleBonusLabel.text = "+" + Mathf.RoundToInt((float)data.battleBonus * 100) + "% → +" + Mathf.RoundToInt((float)data.battleBonusNextLevel * 100) + "%";
		resourceBonusLabel.text = "+" + Mathf.RoundToInt((float)data.resourceBonus * 100) + "% → +" + Mathf.RoundToInt((float)data.resourceBonusNextLevel * 100) + "%";
		accessoryMultiLabel.text = "×" + data.accessoryMulti + " → ×" + data.accessoryMultiNextLevel;
		priceLabel.text = data.buyBonusPrice + "/" + DataStore.currentPlayer.starWarToken;
		timesLabel.text = (data.buyBonusTimeLimit - data.buyBonusTimes) + "/" + data.buyBonusTimeLimit;
	}

	void onBuyClick()
	{
		StarWarData data = DataStore.currentPlayer.starWarData;
		if (data.buyBonusTimes >= data.buyBonusTimeLimit)
		{
			TipUtil.createInfoTip(StringConstants.TODAY_SURPLUS_NO_TIME);
		}
		else if (data.buyBonusPrice > DataStore.currentPlayer.starWarToken)
		{
			TipUtil.createInfoTip(StringConstants.STAR_WAR_TOKEN_NOTENOUGH);
		}
		else
		{
			StarWarAction.buyStarWarBonus(bonusCallback);
		}
	}

	void close()
	{
		UIUtil.removeUI(gameObject);
	}
}
