/*
 * Gives the rest of the game static access to the current battle. getInstance returns whatever
 * object was last passed to setInstance, and it stays null until then. The seat and skill-pause
 * properties read and write public static fields of the type named by DYNAMIC_BATTLE_MANAGER
 * through AssetManager's reflection helpers. The integer constants label battle phases from 0 to
 * 10, and createAccessory builds a battle accessory component on a spawned or given object.
 */
using System.Reflection;
using UnityEngine;

public static class BattleManager {

	/// <summary>
	/// Type name handed to every AssetManager call in this class, so all reflected properties,
	/// fields and methods here resolve against that one type.
	/// </summary>
	private const string DYNAMIC_BATTLE_MANAGER = "DynBattleManager";

	public static int BATTLE_INIT = 0;
	public static int BATTLE_START = 1;
	public static int BATTLE_RUN = 2;
	public static int BATTLE_END = 3;
	public static int BATTLE_WIN = 4;
	public static int BATTLE_LOSE = 5;
	public static int BATTLE_SHOW_RESULT = 6;
	public static int BATTLE_SHOW_RESULT_END = 7;
	public static int BATTLE_EXIT = 8;
	public static int BATTLE_REPLAY = 9;
	public static int BATTLE_OVER = 10;

	private static IBattleManager dynManager;

	private static T getStaticProperty<T> (string propName) {

		return AssetManager.getStaticProperty<T> (DYNAMIC_BATTLE_MANAGER, propName, BindingFlags.Public | BindingFlags.Static);
	}
	
	private static T getStaticFieldValue<T> (string fieldName) {

		return AssetManager.getStaticFieldValue<T> (DYNAMIC_BATTLE_MANAGER, fieldName, BindingFlags.Public | BindingFlags.Static);
	}
	
	private static void setStaticFieldValue<T> (string fieldName, T value) {

		AssetManager.setStaticFieldValue<T> (DYNAMIC_BATTLE_MANAGER, fieldName, value, BindingFlags.Public | BindingFlags.Static);
	}
	
	private static void setStaticProperty<T> (string propName, T value) {

		AssetManager.setStaticProperty<T> (DYNAMIC_BATTLE_MANAGER, propName, value, BindingFlags.Public | BindingFlags.Static);
	}
	
	private static void callStaticMethod (string methodName, ref object[] args)
	{
		AssetManager.callStaticMethod (DYNAMIC_BATTLE_MANAGER, methodName, ref args, BindingFlags.Public | BindingFlags.Static);
	}
	
	private static T callStaticMethodWithReturn<T> (string methodName, ref object[] args)
	{

		return AssetManager.callStaticMethodWithReturn<T> (DYNAMIC_BATTLE_MANAGER, methodName, ref args, BindingFlags.Public | BindingFlags.Static);
	}

	public static IBattleManager getInstance () {
		return dynManager;
	}

	public static void setInstance (IBattleManager value) {
		dynManager = value;
	}

	public static bool pauseSkillCast {
		get {
			return getStaticFieldValue<bool> ("pauseSkillCast");
		}
		set {
			setStaticFieldValue<bool> ("pauseSkillCast", value);
		}
	}

	public static int playerSeat {
		get {
			return getStaticFieldValue<int> ("playerSeat");
		}
		set {
			setStaticFieldValue<int> ("playerSeat", value);
		}
	}
	public static int opponentSeat {
		get {
			return getStaticFieldValue<int> ("opponentSeat");
		}
		set {
			setStaticFieldValue<int> ("opponentSeat", value);
		}
	}
	
	/// <summary>
	/// Uses unitObj when given; otherwise it loads the unit's prefab by name and spawns it at the
	/// unit's position and rotation, logging and returning null if the name is empty or loading or
	/// spawning fails. It then adds a component whose type is looked up from the UnitServlet's
	/// battleServlet name, initialises it with unitT and returns it. Null comes back when the
	/// object has no UnitServlet or the added component is not a BattleAccessoryServlet.
	/// </summary>
	public static BattleUnitServlet createAccessory(BattleUnit unitT, GameObject unitObj = null)
	{
		GameObject instance;
		if(unitObj == null)
		{
			string prefabName = unitT.prefab;
			if ( string.IsNullOrEmpty( prefabName ) ) {
				Debug.Log ("prefab label is invalid");
				return null;
			}

			GameObject prefabObj = ResourceManager.loadPrefab(prefabName);
			if(prefabObj == null)
			{
				Debug.Log("object Instantiate failed,check if prefabs are loaded correctly :"+prefabName);
				return null;
			}

			instance = Game79Spawner.Spawn(prefabObj, unitT.unitPosition, unitT.unitRotation, false);
			if(instance == null)
			{
				Debug.Log("object Instantiate failed,check if prefabs are loaded correctly :"+prefabName);
				return null;
			}
		}
		else
		{
			instance = unitObj;
		}
		UnitServlet aServlet = instance.GetComponent<UnitServlet>();
		if(aServlet)
		{
			BattleAccessoryServlet baServlet = aServlet.gameObject.AddComponent(AssetManager.findType(aServlet.battleServlet)) as BattleAccessoryServlet;
			if(baServlet)
			{
				baServlet.init(unitT);
				return baServlet;
			}
		}
		return null;
	}
}
