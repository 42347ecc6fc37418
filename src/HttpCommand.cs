/*
 * Sends the game's server requests as coroutines on this component and turns each reply into a
 * Result. loginRequest, registerRequest and actionRequest only build URLs, and send does the rest.
 * It adds the session cookie, waits for the reply, parses it and updates the server time. It then
 * routes a token error to relogin and an exception to fail or a tip, pushes notices and finally
 * calls success. sessionId is shared state: login replies write it and action requests read it, so
 * actions carry a session only after a login reply has supplied one. The settings reader, the
 * plain GET and the revenue report stand apart from this path.
 */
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

	/// <summary>
	/// Set in Awake, so getInstance returns null until this component has woken, and the last
	/// HttpCommand to wake replaces any earlier one.
	/// </summary>
	private static HttpCommand instance;
	/// <summary>
	/// Written only by a login or register reply whose text after the last '&gt;' is non-empty; an
	/// empty tail keeps the earlier id.
	/// </summary>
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
		// Appends the milliseconds since the Unix epoch, so successive URLs differ; for example,
		// 1.5 s after the epoch gives "&_=1500".
		return "&_=" + (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
	}

	public void loginRequest(string un, string pw, HttpCommand.success fr, GameRoot.VVF f = null)
	{
		// f runs on a network error or an exception reply, after the tip is shown, and never on
		// success.
		StartCoroutine(send(ServerInfo.curr.url + "/cm?&un=" + Uri.EscapeDataString(un) + "&pw=" + Uri.EscapeDataString(pw) + timeParam(), true, fr, null, f));
	}

	public void registerRequest(string un, string pw, HttpCommand.success fr)
	{
		StartCoroutine(send(ServerInfo.curr.url + "/cm?&un=" + Uri.EscapeDataString(un) + "&pw=" + Uri.EscapeDataString(pw) + "&register=true" + timeParam(), true, fr, null, null));
	}

	public void actionRequest(string action, string command, string pr, HttpCommand.success fr, HttpCommand.fail fail = null)
	{
		// action and command go in unescaped and pr is appended as is, so every parameter in pr
		// needs its own leading '&' and its own escaping.
		StartCoroutine(send(ServerInfo.curr.url + "/m?&action=" + action + "&command=" + command + pr + timeParam(), false, fr, fail, null));
	}

	private IEnumerator send(string url, bool login, HttpCommand.success fr, HttpCommand.fail fail, GameRoot.VVF loginFail)
	{
		Dictionary<string, string> headers = new Dictionary<string, string>();
		// Login and register requests never send the cookie, and actions sent before any session
		// id is known go without one.
		if (!login && sessionId != null)
			headers["Cookie"] = "JSESSIONID=" + sessionId + ";";
		WWW www = new WWW(url, null, headers);
		yield return www;
		// On a transport error only the tip and loginFail happen; neither success nor fail is
		// called.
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
			// The AMF part ends at the last '>'. For example, a 40-byte reply whose last '>' is at
			// index 31 parses bytes 0 to 30 and takes the 8 bytes from 32 to 39 as the session id.
			length = Array.LastIndexOf(bytes, (byte)'>');
			string sid = Encoding.ASCII.GetString(bytes, length + 1, bytes.Length - length - 1);
			if (sid.Length > 0)
				sessionId = sid;
		}
		ByteArray reader = new ByteArray(new MemoryStream(bytes, 0, length));
		Result r = DataParse.parseAmfData(reader.ReadObject());
		// Only a positive system time overwrites the game's server clock.
		if (r.getSystemTime() > 0 && GameManager.getInstance() != null)
			GameManager.getInstance().serverTime = r.getSystemTime();
		// Checked before the exception key: a token error triggers relogin and calls none of fr,
		// fail or loginFail.
		if ("tokenError".Equals(r.getResult()))
		{
			GameManager.getInstance().relogin();
			yield break;
		}
		if (r.getExceptionKey() != null)
		{
			Debug.Log("exception " + r.getExceptionKey() + " for " + url);
			// With a fail handler the caller decides what to show; without one the mapped message
			// appears as a tip, and loginFail runs in both cases.
			if (fail != null)
				fail(r);
			else
				TipUtil.createCommonTip(exceptionText(r.getExceptionKey(), r.getExceptionArgs()), null);
			if (loginFail != null)
				loginFail();
			yield break;
		}
		// Notices are passed on before fr runs, so they reach the game manager before the caller
		// sees the Result.
		if (r.notifies != null && r.notifies.Length > 0 && GameManager.getInstance() != null)
			GameManager.getInstance().pushNotice(r.notifies);
		if (fr != null)
			fr(r);
	}

	/// <summary>
	/// The message shown for a server exception key: the game's own where it has one.
	/// </summary>
	private static string exceptionText(string key, string args)
	{
		// Keys without a case fall to the default, which shows the generic message with the key
		// appended, e.g. "(SOME_KEY)". Only LEVEL_NOT_ENOUGH formats args into its text.
		switch (key)
		{
		case "LOGIN_PASSWORD_WRONG":
			return StringConstants.PWD_ERR_RE_INPUT;
		case "LOGIN_USER_UNKNOWN":
			return StringConstants.USER_NAME_NOT_EXIT_RE_INPUT;
		case "REGISTER_USER_EXISTS":
			return StringConstants.USER_NAME_EXIT_RE_INPUT;
		case "LOGIN_EMPTY":
		case "REGISTER_EMPTY":
			return StringConstants.ERR_INPUT_RE_INPUT;
		case "GIFT_CODE_INVALID":
			return StringConstants.EXCHANGE_CODE_ERR_OR_NO;
		case "GIFT_CODE_USED":
			return StringConstants.EXCHANGE_CODE_BEEN_USED;
		case "TOKEN_NOT_ENOUGH":
			return StringConstants.DIAMOND_NOT_ENOUGH;
		case "MATERIAL_NOT_ENOUGH":
			return StringConstants.MATERIAL_NOT_ENOUGH_NO_COMPOUND;
		case "RESOURCE_NOT_ENOUGH":
			return StringConstants.CANT_BUILD_RESOURCE;
		case "RESOURCE_CAPACITY_NOT_ENOUGH":
			return StringConstants.WAREHOUSE_CAPACITY_NOT_ENOUGH_UPGRADE;
		case "RESOURCE_FULL":
			return StringConstants.WAREHOUSE_FULL_NO_GAIN;
		case "ENERGY_NOT_ENOUGH":
			return StringConstants.CANT_BUILD_ENERGY;
		case "SCV_NOT_ENOUGH":
			return StringConstants.CANT_SCV_NOT_ENOUGH;
		case "SCV_LIMIT":
			return StringConstants.SCV_TIMES_LIMIT;
		case "BUILDING_MAX_AMOUNT":
			return StringConstants.CANT_BUILD_MORE;
		case "BUILDING_MAX_LEVEL":
			return StringConstants.BUILDING_FULL_LEVEL;
		case "LEVEL_NOT_ENOUGH":
			return string.Format(StringConstants.LEVEL_NOT_ENOUGH, args);
		case "HERO_LEVEL_LIMIT":
			return StringConstants.LEVEL_HIGHER_HERO_NO_UPGRADE;
		case "VIP_LEVEL_NOT_ENOUGH":
			return StringConstants.VIP_LEVEL_NOT_ENOUGH;
		case "STAMINA_FULL":
			return StringConstants.STAMINA_NO_BUY;
		case "STAMINA_BUY_LIMIT":
			return StringConstants.BUY_STAMINA_TOPLIMIT_NO_BUY;
		case "GOLD_POINTING_LIMIT":
			return StringConstants.TODAY_BUY_MONEY_TOPLIMIT;
		case "BUY_RESOURCE_LIMIT":
			return StringConstants.BUY_TIME_TOPLIMIT;
		case "MECH_STAR_MAX":
			return StringConstants.STAR_FULL_NO_REMAKE;
		case "MECH_MODEL_MAX":
			return StringConstants.MECH_TOP_NO_ADVANCE;
		case "SKILL_LEVEL_MAX":
			return StringConstants.REACHED_TOP_LEVEL;
		case "REPLENISH_NO_TIMES_LEFT":
			return StringConstants.TODAY_RE_SIGN_TIME_FINISH;
		case "REGISTER_ALREADY_TODAY":
			return StringConstants.TODAY_SIGNED;
		case "REGISTER_TODAY_FIRST":
			return StringConstants.TODAY_NOT_SIGN_USE_RE_SIGN;
		case "DEFEND_CAMPAIGN_TIMES_USED_UP":
			return StringConstants.DEFEND_CHALLAGE_TIME_OUT;
		case "DUEL_TOWER_IN_CD":
			return StringConstants.FREENZE_TIME_NO_CHALLENGE;
		case "DUEL_TOWER_CHALLENGE_TIMES_USED_UP":
			return StringConstants.CHALLENGE_TIMES_OUT_BUY_CHALLENGE;
		case "STAR_WAR_TOKEN_NOT_ENOUGH":
			return StringConstants.STAR_WAR_TOKEN_NOTENOUGH;
		case "STAR_WAR_NO_MORALE":
			return StringConstants.STAR_WAR_PLAYER_MORALE_0;
		case "ALLIANCE_NOT_FOUND":
			return StringConstants.ALLIANCE_NOT_EXIST;
		case "ALLIANCE_NAME_EXISTS":
			return StringConstants.ALLIANCE_NAME_REPEAT;
		case "ALLIANCE_NAME_EMPTY":
			return StringConstants.NANE_EMPTY_NOT_CREATE;
		case "ALLIANCE_FULL":
			return StringConstants.ALLIANCE_FULL_NOT_JOIN;
		case "ALLIANCE_SIDE_DIFFERENT":
			return StringConstants.ALLIANCE_NOTEQUAL_PLAYER_SIDE;
		case "ALLIANCE_NONE":
			return StringConstants.JOIN_ALLIANCE_FIRST;
		case "ALLIANCE_EXPEL_SELF":
			return StringConstants.NO_FIRE_SELF_QUIT;
		case "ALLIANCE_EXPEL_OFFICER":
			return StringConstants.NO_FIRE_JOB_MEMBER_QUIT;
		case "CHAT_MESSAGE_EMPTY":
			return StringConstants.NO_SEND_EMPTY_CONTENT;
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
		// Reads the file synchronously and replaces the whole configuration; cb runs only after
		// the assignment, so it sees the new settings.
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
		// Without a target the reply is dropped; on error the message carries null instead of the
		// text.
		if (callbackTarget != null)
			callbackTarget.SendMessage("onSendGet", www.error == null ? www.text : null);
	}

	/// <summary>
	/// The staff revenue report of a server (GET /money): lines of figures, the first being the
	/// server id.
	/// </summary>
	public IEnumerator loadMoney(ServerInfo serverInfo, GameRoot.VSF cb)
	{
		// Unlike the other requests this one does not start itself, so the caller must run it as a
		// coroutine. It sends no cookie, and cb is called only on success, so failures pass
		// silently.
		WWW www = new WWW(serverInfo.url + "/money?&id=" + serverInfo.id + timeParam());
		yield return www;
		if (www.error == null && cb != null)
			cb(www.text);
	}
}
