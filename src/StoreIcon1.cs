using UnityEngine;

/// <summary>
/// Background slot of one goods entry in the secret store. StorePanel writes the goods name into
/// it and shows the sold-out mask; the goods icons and prices sit in their own grids.
/// </summary>
public class StoreIcon1 : MonoBehaviour
{
	public UILabel name;
	public UISprite shouqinMask;

	public static StoreIcon1 createStoreIcon(GameObject parent)
	{
		StoreIcon1 icon = UIUtil.createComponentUI("StoreIcon1", parent, false, false) as StoreIcon1;
		return icon;
	}
}
