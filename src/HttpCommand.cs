using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using FluorineFx.AMF3;
using LitJson;
using UnityEngine;

/// <summary>
/// Talks to the current game server over HTTP. Login and register go to /cm; every action goes to
/// /m with the session cookie. A reply is the AMF3 bytes of a Result (after login followed by '>'
/// and the session id). An exception key in the reply is reported through fail, or shown as a tip;
/// a token error logs in again; otherwise success gets the Result.
/// </summary>
public class HttpCommand : MonoBehaviour, IHttpCommand
{
	public delegate void success(Result r);
	public delegate void fail(Result r);

	private static HttpCommand instance;
	private string sessionId;

	public static IHttpCommand getInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	private static string timeParam()
	{
		return "&_=" + (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
	}

	public void loginRequest(string un, string pw, HttpCommand.success fr, GameRoot.VVF f = null)
	{
		StartCoroutine(send(ServerInfo.curr.url + "/cm?&un=" + un + "&pw=" + pw + timeParam(), true, fr, null, f));
	}

	public void registerRequest(string un, string pw, HttpCommand.success fr)
	{
		StartCoroutine(send(ServerInfo.curr.url + "/cm?&un=" + un + "&pw=" + pw + "&register=true" + timeParam(), true, fr, null, null));
	}

	public void actionRequest(string action, string command, string pr, HttpCommand.success fr, HttpCommand.fail fail = null)
	{
		StartCoroutine(send(ServerInfo.curr.url + "/m?&action=" + action + "&command=" + command + pr + timeParam(), false, fr, fail, null));
	}

	private IEnumerator send(string url, bool login, HttpCommand.success fr, HttpCommand.fail fail, GameRoot.VVF loginFail)
	{
		Dictionary<string, string> headers = new Dictionary<string, string>();
		if (!login && sessionId != null)
			headers["Cookie"] = "JSESSIONID=" + sessionId + ";";
		WWW www = new WWW(url, null, headers);
		yield return www;
		if (www.error != null)
		{
			Debug.LogError("request failed: " + url + " " + www.error);
			TipUtil.createCommonTip(StringConstants.NETWORD_ERR_RETRY_LATER, null);
			if (loginFail != null)
				loginFail();
			yield break;
		}
		byte[] bytes = www.bytes;
		int length = bytes.Length;
		if (login)
		{
			length = Array.LastIndexOf(bytes, (byte)'>');
			string sid = Encoding.ASCII.GetString(bytes, length + 1, bytes.Length - length - 1);
			if (sid.Length > 0)
				sessionId = sid;
		}
		ByteArray reader = new ByteArray(new MemoryStream(bytes, 0, length));
		Result r = DataParse.parseAmfData(reader.ReadObject());
		if (r.getSystemTime() > 0 && GameManager.getInstance() != null)
			GameManager.getInstance().serverTime = r.getSystemTime();
		if ("tokenError".Equals(r.getResult()))
		{
			GameManager.getInstance().relogin();
			yield break;
		}
		if (r.getExceptionKey() != null)
		{
			Debug.Log("exception " + r.getExceptionKey() + " for " + url);
			if (fail != null)
				fail(r);
			else
				TipUtil.createCommonTip(exceptionText(r.getExceptionKey()), null);
			if (loginFail != null)
				loginFail();
			yield break;
		}
		if (r.notifies != null && r.notifies.Length > 0 && GameManager.getInstance() != null)
			GameManager.getInstance().pushNotice(r.notifies);
		if (fr != null)
			fr(r);
	}

	/// <summary>
	/// The message shown for a server exception key.
	/// </summary>
	private static string exceptionText(string key)
	{
		switch (key)
		{
		case "LOGIN_PASSWORD_WRONG":
			return StringConstants.PWD_ERR_RE_INPUT;
		case "LOGIN_USER_UNKNOWN":
			return StringConstants.USER_NAME_NOT_EXIT_RE_INPUT;
		default:
			return StringConstants.UNKNOWN_ERR + " (" + key + ")";
		}
	}

	/// <summary>
	/// Reads GameConfiguration from the local settings file StreamingAssets/GameConfiguration.json.
	/// </summary>
	public void initGameRootConfig(GameRoot.VVF cb)
	{
		string file = Path.Combine(Application.streamingAssetsPath, "GameConfiguration.json");
		DataStore.gameConfiguration = JsonMapper.ToObject<GameConfiguration>(File.ReadAllText(file));
		if (cb != null)
			cb();
	}

	/// <summary>
	/// Sends a GET; the reply text goes to callbackTarget's onSendGet, when there is a target.
	/// </summary>
	public void sendGet(string url, string data, GameObject callbackTarget = null)
	{
		StartCoroutine(get(url + data, callbackTarget));
	}

	private IEnumerator get(string url, GameObject callbackTarget)
	{
		WWW www = new WWW(url);
		yield return www;
		if (callbackTarget != null)
			callbackTarget.SendMessage("onSendGet", www.error == null ? www.text : null);
	}

	/// <summary>
	/// The staff revenue report of a server (GET /money): lines of figures, the first being the
	/// server id.
	/// </summary>
	public IEnumerator loadMoney(ServerInfo serverInfo, GameRoot.VSF cb)
	{
		WWW www = new WWW(serverInfo.url + "/money?&id=" + serverInfo.id + timeParam());
		yield return www;
		if (www.error == null && cb != null)
			cb(www.text);
	}
}
