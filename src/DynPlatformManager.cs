using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The platform manager of the hot-loaded side (IPlatformManager, and the static members that
/// PlatformManager reads). It is the plain stand-in for the platform SDK, which is not here: there
/// is no SDK sign-in (account login, GameRoot.ClientMode 1, needs none), and a purchase always
/// answers unpaid, so nothing is credited. The products on sale are the entries of the settings'
/// product list (GameConfiguration.iapProductList).
/// </summary>
public class DynPlatformManager : MonoBehaviour, IPlatformManager
{
	public bool sdkInitiated { get; set; }
	public bool sdkLogined { get; set; }
	public bool sdkLogining { get; set; }
	public string sdkUser { get; private set; }
	public string sdkUID { get; private set; }
	public string token { get; private set; }

	public static bool showSwitchAccountBox { get; set; }
	public static bool showVIP { get; set; } = true;
	public static bool showAD { get; set; } = true;
	public static bool allowPlatformCenter { get; set; }

	/// <summary>
	/// The products read from the settings; null until first asked for, and again whenever the
	/// settings' product list is set.
	/// </summary>
	private static List<IProduct> products;

	public static bool isElmetra() { return PlatformManager.platType == PlatformType.Elmetra; }
	public static bool isTXWY() { return PlatformManager.platType == "TXWY"; }
	public static bool isMELVOFEN() { return PlatformManager.platType == "MELVOFEN"; }
	public static bool isIOS() { return PlatformManager.platType == PlatformType.IOS || PlatformManager.platType == PlatformType.IOSTest || PlatformManager.platType == PlatformType.IOS_SG; }
	public static bool isFerry() { return PlatformManager.platType == PlatformType.Ferry || PlatformManager.platType == PlatformType.FerryTest; }
	public static bool isAnySdk() { return PlatformManager.platType.StartsWith("ANYSDK"); }
	public static bool isUC() { return PlatformManager.platType == PlatformType.UC || PlatformManager.platType == PlatformType.UCTest; }
	public static bool isPPS() { return PlatformManager.platType == PlatformType.PPS || PlatformManager.platType == PlatformType.PPSTest; }
	public static bool isQihoo() { return PlatformManager.platType == PlatformType.QIHOO || PlatformManager.platType == PlatformType.QIHOO_TEST; }
	public static bool isXiaomi() { return PlatformManager.platType == PlatformType.XIAOMI || PlatformManager.platType == PlatformType.XIAOMI_TEST; }

	public static List<IProduct> getProductList()
	{
		if (products == null)
		{
			if (DataStore.gameConfiguration == null)
				return new List<IProduct>();
			products = new List<IProduct>();
			List<JsonData> entries = DataStore.gameConfiguration.getIAPProductJSONList();
			if (entries != null)
			{
				foreach (JsonData entry in entries)
					products.Add(new IAPProduct(entry));
			}
		}
		return products;
	}

	public static IProduct getProduct(string prodID)
	{
		foreach (IProduct product in getProductList())
		{
			if (product.identifier == prodID)
				return product;
		}
		return null;
	}

	/// <summary>
	/// Sent when the settings' product list is set: the products are read from it again on next use.
	/// </summary>
	public void onGame79ProductsReceived()
	{
		products = null;
	}

	public void initSDK()
	{
		sdkInitiated = true;
	}

	/// <summary>
	/// There is no SDK to sign in with: the player stays signed out.
	/// </summary>
	public void sdkLogin()
	{
		Debug.Log("platform: no SDK sign-in here; use account login");
		sdkLogining = false;
	}

	public void sdkLogout()
	{
		updateLogin(false, null);
	}

	public void sdkSwithAccount()
	{
		sdkLogout();
	}

	public void updateLogin(bool logined, string token)
	{
		sdkLogined = logined;
		this.token = token;
	}

	/// <summary>
	/// No payment service here: the purchase answers unpaid and nothing is credited.
	/// </summary>
	public void purchaseProduct(string prodID, string prodName, double prodPrice, int prodAmount, string playerID, string playerName, int playerLevel, int playerCredit, string serverID)
	{
		Debug.Log("platform: purchase of " + prodID + " not paid");
	}

	public void sdkOpenPlatformCenter()
	{
	}

	/// <summary>
	/// The game's own AD popup, under the UI anchor beside the popup stack (it holds back nothing
	/// that waits for the stack to close); its removeUIWithoutTween closes it.
	/// </summary>
	public void openFakeADView()
	{
		UIUtil.createComponentUI("ADBannerPanel");
	}

	public bool isAipaiAllow()
	{
		return false;
	}

	public void openAipaiCenter()
	{
	}
}
