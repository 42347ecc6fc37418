using UnityEngine;

/// <summary>
/// Popup to decompose items from the warehouse: an accessory or a material, with the number to
/// decompose (1 up to the stack). After the request the warehouse is reloaded and the popup closes.
/// </summary>
public class DecomposeUI : PopFVUI
{
	public Transform iconPos;
	public UILabel nameLabel;
	public UILabel numberLabel;

	[System.NonSerialized]
	public PackageUI packageUI;

	private Accessory localAcc;
	private Material79 localMaterial;
	private int number = 1;
	private int maxNumber;

	public void setData(AccessoryIcon icon)
	{
		localAcc = icon.localAcc;
		maxNumber = localAcc.count;
		nameLabel.text = localAcc.getColorName();
		AccessoryIcon.CreateAccessoryIcon(iconPos.gameObject).SetAccessoryIconData(localAcc);
		refresh();
	}

	public void setData(MaterialIcon icon)
	{
		localMaterial = icon.material;
		maxNumber = localMaterial.count;
		nameLabel.text = localMaterial.getColorName();
		MaterialIcon.CreateMaterialIcon(iconPos.gameObject).SetData(localMaterial);
		refresh();
	}

	private void refresh()
	{
		numberLabel.text = number + "/" + maxNumber;
	}

	public void addButton()
	{
		if (number < maxNumber)
		{
			number++;
		}
		refresh();
	}

	public void reduceButton()
	{
		if (number > 1)
		{
			number--;
		}
		refresh();
	}

	public void quedingButton()
	{
		if (localAcc != null)
		{
			AccessoryAction.decomposeAccessory(localAcc.getStringId(), number.ToString(), decomposeCallBack);
		}
		else
		{
			ItemAction.decomposeItem(localMaterial.getStringId(), number.ToString(), decomposeCallBack);
		}
	}

	public void decomposeCallBack(Result r)
	{
		packageUI.callbackUpdate(r);
		fanhui();
	}

	public void fanhui()
	{
		UIUtil.removeUI(gameObject);
	}
}
