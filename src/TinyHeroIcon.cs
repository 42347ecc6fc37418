using UnityEngine;

/// <summary>
/// Small pilot icon in a mech's row of the depot list. A mech without a pilot has no prefab and
/// shows the empty frame, as HeroIcon does.
/// </summary>
public class TinyHeroIcon : MonoBehaviour
{
	public UISprite heroSprite;
	public UISprite frameSprite;

	public static void createTinyHeroIcon(string prefab, int color, GameObject parent)
	{
		TinyHeroIcon icon = UIUtil.createComponentUI("TinyHeroIcon", parent, false) as TinyHeroIcon;
		if (string.IsNullOrEmpty(prefab))
		{
			icon.heroSprite.gameObject.SetActive(false);
			icon.frameSprite.spriteName = "heroFrame_0";
		}
		else
		{
			icon.heroSprite.spriteName = prefab;
			icon.frameSprite.spriteName = "heroFrame_" + color;
		}
	}
}
