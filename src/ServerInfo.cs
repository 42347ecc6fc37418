using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// A game server of the server list, which ships as StreamingAssets/ServerList.json; curr is the
/// one the player logs in to.
/// </summary>
public class ServerInfo
{
	public static List<ServerInfo> sil = new List<ServerInfo>();
	public static ServerInfo curr;

	public string id;
	public string name;
	/// <summary>
	/// Base address of the server, e.g. http://127.0.0.1:7002.
	/// </summary>
	public string url;

	public string getViewName()
	{
		return id + " " + name;
	}

	/// <summary>
	/// Reads the server list; the current server is the one last logged in to (PlayerPrefs
	/// LoginUI.SERVER_FLAG), else the newest.
	/// </summary>
	public static void loadServerList()
	{
		sil = new List<ServerInfo>();
		string file = Path.Combine(Application.streamingAssetsPath, "ServerList.json");
		foreach (JsonElement e in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateArray())
		{
			ServerInfo s = new ServerInfo();
			s.id = e.GetProperty("id").GetString();
			s.name = e.GetProperty("name").GetString();
			s.url = e.GetProperty("url").GetString();
			sil.Add(s);
		}
		curr = sil.Count > 0 ? sil[sil.Count - 1] : null;
		string last = PlayerPrefs.GetString(LoginUI.SERVER_FLAG);
		foreach (ServerInfo s in sil)
			if (s.id == last)
				curr = s;
	}
}
