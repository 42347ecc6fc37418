using LitJson;

/// <summary>
/// Helpers over LitJson data.
/// </summary>
public static class JsonDataHelper
{
	/// <summary>
	/// True when data is a JSON object holding the key; false for null or non-object data.
	/// </summary>
	public static bool JsonDataContainsKey(JsonData data, string key)
	{
		if (data == null || !data.IsObject)
			return false;
		return ((System.Collections.IDictionary)data).Contains(key);
	}
}
