using UnityEngine;

/// <summary>
/// Small slot icon in a mech's row of the depot list. A fitted part shows in full colour, an empty
/// slot greyed; equipSprite marks a slot that can be filled now, with a part owned or composable.
/// </summary>
public class TinyAccessoryIcon : MonoBehaviour
{
	public UISprite accessorySprite;
	public UISprite equipSprite;

	public static void createTinyAccessoryIcon(string prefab, MechAccPosStatus status, GameObject parent)
	{
		TinyAccessoryIcon icon = UIUtil.createComponentUI("TinyAccessoryIcon", parent, false) as TinyAccessoryIcon;
		icon.accessorySprite.spriteName = prefab;
		icon.accessorySprite.color = status == MechAccPosStatus.EQUIPED ? Color.white : Color.grey;
		icon.equipSprite.gameObject.SetActive(status == MechAccPosStatus.HAVE_ACC_TO_EQUIP || status == MechAccPosStatus.COMPOSE_ABLE_TO_EQUIP);
	}
}
