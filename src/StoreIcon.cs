using UnityEngine;

/// <summary>
/// One goods entry of a token store (arena, expedition, plunder, alliance): the goods of its loot
/// table, the price and the sold-out mask. A click hands the icon to onClick; the store decides
/// and buys.
/// </summary>
public class StoreIcon : MonoBehaviour
{
	public UILabel name;
	public UISprite shouqinMask;
	public LootTableUI lootTableUI;

	public LootTable localLootTable;
	public string localGoodsSoldOut;

	public delegate void VLF(StoreIcon si);

	public VLF onClick;

	public static StoreIcon createStoreIcon(GameObject parent, LootTable lootTable, Store store)
	{
		StoreIcon si = UIUtil.createComponentUI("StoreIcon", parent, false, false) as StoreIcon;
		si.init(lootTable, store);
		return si;
	}

	private void init(LootTable lootTable, Store store)
	{
		localLootTable = lootTable;
		localGoodsSoldOut = store.goodsSoldOut;

		lootTableUI.lootSettings = lootTable.settings;
		lootTableUI.showLootList(false);

		// The price is the player-attribute requirement other than LEVEL, as the store reads it
		// when buying.
		if (lootTable.requirementList != null)
		{
			foreach (BaseRequirement req in lootTable.requirementList)
			{
				PlayerAttributeReq attribute = req as PlayerAttributeReq;
				if (attribute != null && attribute.paType != (int)PlayerAttribute.LEVEL)
				{
					AttributeIcon ai = AttributeIcon.CreateAttributeIcon(attribute.value, (PlayerAttribute)attribute.paType, gameObject);
					ai.transform.localPosition = new Vector3(-60, -70, 0);
				}
			}
		}
		refresh();
	}

	/// <summary>
	/// Sold-out is a substring match of the table label in localGoodsSoldOut, as in the other
	/// stores.
	/// </summary>
	public void refresh()
	{
		shouqinMask.gameObject.SetActive(isSoldOut());
	}

	public void OnClick()
	{
		if (isSoldOut())
		{
			TipUtil.createInfoTip(StringConstants.NO_MORE_BUY_PACKAGE);
			return;
		}
		if (onClick != null)
		{
			onClick(this);
		}
	}

	private bool isSoldOut()
	{
		return localGoodsSoldOut != null && localGoodsSoldOut.Contains(localLootTable.getLabel());
	}
}
