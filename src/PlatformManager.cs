/*
 * A facade over a class named DynPlatformManager that is found at run time. Each query or setting
 * is forwarded through AssetManager's reflection helpers by member name with public static
 * binding, so nothing here is compiled against that class. Platform checks call a method of the
 * same name and return its bool. The four show and allow properties read and write a same-named
 * static property, and product lookups return whatever the dynamic method returns. Statistics
 * calls reach StatisticsManager the same way, and an IPlatformManager instance can be stored and
 * read back on its own.
 */
using System.Collections.Generic;
using System.Reflection;


public static class PlatformManager
{
	private const string DYNAMIC_PLATFORM_MANAGER = "DynPlatformManager";

	/// <summary>
	/// getPlatformTag returns this field; it is public, so assigning it changes the reported tag.
	/// </summary>
	public static string platType = "79testinner";
	
	/// <summary>
	/// Only setInstance writes this; getInstance returns null until then.
	/// </summary>
	private static IPlatformManager _instance;

	/// <summary>
	/// Each helper fixes the class name and the public static binding, so a wrapper supplies only a
	/// member name; a rename on either side shows up only at run time.
	/// </summary>
	private static T getStaticProperty<T>(string propName)
	{
		return AssetManager.getStaticProperty<T>("DynPlatformManager", propName, BindingFlags.Static | BindingFlags.Public);
	}

	private static T getStaticFieldValue<T>(string fieldName)
	{
		return AssetManager.getStaticFieldValue<T>("DynPlatformManager", fieldName, BindingFlags.Static | BindingFlags.Public);
	}

	private static void setStaticFieldValue<T>(string fieldName, T value)
	{
		AssetManager.setStaticFieldValue<T>("DynPlatformManager", fieldName, value, BindingFlags.Static | BindingFlags.Public);
	}

	private static void setStaticProperty<T>(string propName, T value)
	{
		AssetManager.setStaticProperty<T>("DynPlatformManager", propName, value, BindingFlags.Static | BindingFlags.Public);
	}

	/// <summary>
	/// args is passed by ref, so the helper may replace the array; wrappers pass null for methods
	/// with no parameters.
	/// </summary>
	private static void callStaticMethod(string methodName, ref object[] args)
	{
		AssetManager.callStaticMethod("DynPlatformManager", methodName, ref args, BindingFlags.Static | BindingFlags.Public);
	}

	private static T callStaticMethodWithReturn<T>(string methodName, ref object[] args)
	{
		return AssetManager.callStaticMethodWithReturn<T>("DynPlatformManager", methodName, ref args, BindingFlags.Static | BindingFlags.Public);
	}

	public static IPlatformManager getInstance()
	{
		return PlatformManager._instance;
	}

	public static void setInstance(IPlatformManager value)
	{
		PlatformManager._instance = value;
	}

	public static string getPlatformTag()
	{
		// The result is the platType field, which defaults to the same string as
		// PlatformType.Elmetra.
		string strPlatformTag = PlatformManager.platType;
		if (isAnySdk())
		{
		}
		return strPlatformTag;
	}

	/// <summary>
	/// Each is* check calls the parameterless dynamic method of the same name and returns its bool.
	/// </summary>
	public static bool isTXWY()
	{
		object[] args = null;
		return PlatformManager.callStaticMethodWithReturn<bool>("isTXWY", ref args);
	}

	public static bool isMELVOFEN()
	{
		object[] args = null;
		return PlatformManager.callStaticMethodWithReturn<bool>("isMELVOFEN", ref args);
	}

	public static bool isElmetra()
	{
		object[] args = null;
		return PlatformManager.callStaticMethodWithReturn<bool>("isElmetra", ref args);
	}

	public static bool isIOS()
	{
		object[] args = null;
		return PlatformManager.callStaticMethodWithReturn<bool>("isIOS", ref args);
	}

	public static bool isFerry()
	{
		object[] args = null;
		return PlatformManager.callStaticMethodWithReturn<bool>("isFerry", ref args);
	}


	public static bool isAnySdk()
	{
		object[] args = null;
		return PlatformManager.callStaticMethodWithReturn<bool>("isAnySdk", ref args);
	}


	public static bool isUC()
	{
		object[] args = null;
		return PlatformManager.callStaticMethodWithReturn<bool>("isUC", ref args);
	}


	public static bool isPPS()
	{
		object[] args = null;
		return PlatformManager.callStaticMethodWithReturn<bool>("isPPS", ref args);
	}


	public static bool isQihoo()
	{
		object[] args = null;
		return PlatformManager.callStaticMethodWithReturn<bool>("isQihoo", ref args);
	}


	public static bool isXiaomi()
	{
		object[] args = null;
		return PlatformManager.callStaticMethodWithReturn<bool>("isXiaomi", ref args);
	}



	/// <summary>
	/// These properties read and write a same-named static property on the dynamic class on every
	/// access, keeping no local copy.
	/// </summary>
	public static bool showSwitchAccountBox
	{
		get
		{
			return PlatformManager.getStaticProperty<bool>("showSwitchAccountBox");
		}
		set
		{
			PlatformManager.setStaticProperty<bool>("showSwitchAccountBox", value);
		}
	}

	public static bool showVIP
	{
		get
		{
			return PlatformManager.getStaticProperty<bool>("showVIP");
		}
		set
		{
			PlatformManager.setStaticProperty<bool>("showVIP", value);
		}
	}

	public static bool showAD
	{
		get
		{
			return PlatformManager.getStaticProperty<bool>("showAD");
		}
		set
		{
			PlatformManager.setStaticProperty<bool>("showAD", value);
		}
	}

	public static bool allowPlatformCenter
	{
		get
		{
			return PlatformManager.getStaticProperty<bool>("allowPlatformCenter");
		}
		set
		{
			PlatformManager.setStaticProperty<bool>("allowPlatformCenter", value);
		}
	}

	public static List<IProduct> getProductList()
	{
		object[] args = null;
		return PlatformManager.callStaticMethodWithReturn<List<IProduct>>("getProductList", ref args);
	}

	/// <summary>
	/// prodID goes through as the only argument.
	/// </summary>
	public static IProduct getProduct(string prodID)
	{
		object[] args = new object[]
		{
			prodID
		};
		return PlatformManager.callStaticMethodWithReturn<IProduct>("getProduct", ref args);
	}

	/// <summary>
	/// Statistics calls target StatisticsManager rather than the platform class.
	/// </summary>
	public static void statCreatePlayer()
	{
		object[] args = null;
		AssetManager.callStaticMethod("StatisticsManager", "createPlayer", ref args, BindingFlags.Static | BindingFlags.Public);
	}

	public static void statReportError(string error)
	{
		object[] args = new object[]
		{
			error
		};
		AssetManager.callStaticMethod("StatisticsManager", "reportError", ref args, BindingFlags.Static | BindingFlags.Public);
	}

	/// <summary>
	/// The caller names both the class and the property; for example, configName "A" and propName
	/// "B" set the static property A.B.
	/// </summary>
	public static void setPlatformConfigProperty(string configName, string propName, object value)
	{
		AssetManager.setStaticProperty<object>(configName, propName, value, BindingFlags.Static | BindingFlags.Public);
	}
}
