/*
 * Contract for the platform SDK bridge. It tracks SDK init and login flags, exposes the user, UID
 * and token, and handles login, logout, account switching, purchases and the platform center
 * screens.
 */
using UnityEngine;

public interface IPlatformManager
{
	bool sdkInitiated { get; set; }
	
	bool sdkLogined { get; set; }

    bool sdkLogining { get; set; }
	
	string sdkUser {get;}
	
	string sdkUID {get;}

	string token {get;}

	/// <summary>
	/// This matches Component.SendMessage(string, object), so a MonoBehaviour implementor can
	/// satisfy it with the inherited method.
	/// </summary>
	void SendMessage(string methodName, object obj = null);

	void initSDK();
	
	void sdkLogin();
	
	void sdkLogout();

	void sdkSwithAccount();

	void updateLogin(bool logined, string token);
	
	void purchaseProduct(
	    string prodID, string prodName, double prodPrice, int prodAmount,
	    string playerID, string playerName, int playerLevel, int playerCredit, string serverID);
	    
	void sdkOpenPlatformCenter();

    void openFakeADView();

	bool isAipaiAllow();

	void openAipaiCenter();	    
}
