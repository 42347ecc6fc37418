/*
 * Sends accessory requests to the server. Each static method pairs a fixed method name with a
 * query-string fragment built from its arguments. It passes both, with the shared controller name
 * and the caller's callback, to actionRequest on the HttpCommand singleton, with null as the last
 * argument. The class holds no state apart from that controller name.
 */
using UnityEngine;

public class AccessoryAction {
	/// <summary>
	/// Controller name that every method in this class sends with its request.
	/// </summary>
	private static string action = "AccessoryAction";
	
	public static void getTestAccessorys(HttpCommand.success actionCallback){
		string method = "getTestAccessorys";
		// An empty fragment means the request names only the action and the method.
		string para = string.Empty;
		HttpCommand.getInstance().actionRequest(action,method,para,actionCallback,null);
	}
	
	public static void viewPlayerSkillAccessoryList(HttpCommand.success actionCallback){
		string method = "viewPlayerSkillAccessoryList";
		string para = string.Empty;
		HttpCommand.getInstance().actionRequest(action,method,para,actionCallback,null);
	}
	
	public static void viewAccessory(string id,HttpCommand.success actionCallback){
		string method = "viewAccessory";
		// Each parameter is prefixed with "&" and appended exactly as given, with no encoding. For
		// example, id "42" gives "&id=42".
		string para = "&id=" + id;
		HttpCommand.getInstance().actionRequest(action,method,para,actionCallback,null);
	}
	
	public static void viewAccessoryLootScene(string acLabel,HttpCommand.success actionCallback){
		string method = "viewAccessoryLootScene";
		string para = "&acLabel=" + acLabel;
		HttpCommand.getInstance().actionRequest(action,method,para,actionCallback,null);
	}
	
	/// <summary>
	/// This overload and the next one share the method name "levelUpAccessory" and differ only in
	/// the parameters they send.
	/// </summary>
	public static void levelUpAccessory(string id,HttpCommand.success actionCallback){
		string method = "levelUpAccessory";
		string para = "&id=" + id;
		HttpCommand.getInstance().actionRequest(action,method,para,actionCallback,null);
	}
	
	/// <summary>
	/// For example, id "7" with buyLackResource "1" gives "&amp;id=7&amp;buyLackResource=1".
	/// </summary>
	public static void levelUpAccessory(string id ,string buyLackResource,HttpCommand.success actionCallback){
		string method = "levelUpAccessory";
		string para = "&id=" + id + "&buyLackResource="+buyLackResource;
		HttpCommand.getInstance().actionRequest(action,method,para,actionCallback,null);
	}

	public static void reconstructAccessory(string id, HttpCommand.success actionCallback) {
		string method = "reconstructAccessory";
		string para = "&id=" + id;
		HttpCommand.getInstance().actionRequest(action, method, para, actionCallback, null);
    }

	/// <summary>
	/// The accessory is named by acLabel here, not by id, as in viewAccessoryLootScene and
	/// createNewAccessory.
	/// </summary>
	public static void viewAccessoryConfig(string acLabel,HttpCommand.success actionCallback){
		string method = "viewAccessoryConfig";
		string para = "&acLabel=" + acLabel;
		HttpCommand.getInstance().actionRequest(action,method,para,actionCallback,null);
	}

	public static void createNewAccessory(string acLabel,HttpCommand.success actionCallback){
		string method = "createNewAccessory";
		string para = "&acLabel=" + acLabel;
		HttpCommand.getInstance().actionRequest(action,method,para,actionCallback,null);
	}
	
	public static void viewAccessoryEvoluteInfo(string id,HttpCommand.success actionCallback){
		string method = "viewAccessoryEvoluteInfo";
		string para = "&id=" + id;
		HttpCommand.getInstance().actionRequest(action,method,para,actionCallback,null);
	}
	
	public static void evoluteAccessory(string id,HttpCommand.success actionCallback){
		string method = "evoluteAccessory";
		string para = "&id=" + id;
		HttpCommand.getInstance().actionRequest(action,method,para,actionCallback,null);
	}
	
	/// <summary>
	/// number arrives as a string and is sent unchanged. For example, id "7" and number "3" give
	/// "&amp;id=7&amp;number=3".
	/// </summary>
	public static void decomposeAccessory(string id,string number,HttpCommand.success actionCallback){
		string method = "decomposeAccessory";
		string para = "&id=" + id + "&number=" + number;
		HttpCommand.getInstance().actionRequest(action,method,para,actionCallback,null);
	}
}
