/*
 * Holds locally configured game settings, such as feature level limits, damage rates, chat level
 * and the IAP product list, and derives IAP product data from that list. Setting iapProductList
 * stores the raw JSON strings and notifies PlatformManager. getIAPProductJSONList parses those
 * strings again on every call. getIAPProductJSON and getProductIDs both build on that parsed list,
 * to find one product by its id or to join all ids.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
/// <summary>
/// 游戏本地配置JSON对应类
/// </summary>
public class GameConfiguration
{
	private string[] _iapProductList;
    public GameConfiguration()
    {
    }
	//充值道具通过该通道返回后 通过PlatformManager通知游戏完成充值动作 
	public string[] iapProductList {
		get {
			return _iapProductList;
		}
		// Every assignment, null included, sends onGame79ProductsReceived through the
		// PlatformManager singleton, so the game can react once products arrive.
		set {
			_iapProductList = value;
			PlatformManager.getInstance().SendMessage("onGame79ProductsReceived",null);
		}
	}
	public int zoneid{get;set;}
	public int plunderLevelLimit {get;set;}
	public int duelTowerLevelLimit {get;set;}
	public int burningExpeditionLevelLimit {get;set;}
	public int starWarLevelLimit {get;set;}
	public int allianceLevelLimit {get;set;}
	public int timingCampaignLevelLimit {get;set;}
	public int mechJoinburningExpeditionLevelLimit {get;set;}
	/// <summary>
	/// Chat level defaults to 5 until the configuration sets it.
	/// </summary>
	private int _chatLevel = 5;
	public int chatLevel {get{return _chatLevel;} set{_chatLevel = value;}}
	//是否显示系统公告 显示-1 不显示 0
	public bool chatShowSystemAnnouncement{get;set;}


	private int _gameListenInterval;
	public int gameListenInterval{get{return _gameListenInterval;} set{_gameListenInterval=value;}}

	public double pveAttackDamageRate{get;set;}
	public double pveDefDamageRate{get;set;}
	public double duelTowerDamageRate{get;set;}
	public double plunderDamageRate{get;set;}
	public double burningExpeditionDamageRate{get;set;}

	public int battleShipSkillLimit{get;set;}
	/// <summary>
	/// 得到所有在设定中配置的商品(IAP)的相关信息的原始信息
	/// </summary>
	/// <returns>The IAP product list.</returns>
	public List<JsonData> getIAPProductJSONList(){
		// A null or empty product list yields null rather than an empty list, so callers must
		// null-check.
		if(iapProductList != null && iapProductList.Length>0){
			List<JsonData> list = new List<JsonData>();
			foreach(string p in iapProductList){
				// Each entry must be a JSON string; JsonMapper.ToObject throws on malformed text.
				JsonData jd = JsonMapper.ToObject(p);
				list.Add(jd);
			}
			return list;
		}
		return null;
	}
	/// <summary>
	/// 根据商品(IAP)ID在本地配置中得到对应的商品(IAP)原始信息
	/// </summary>
	/// <returns>The IAP product list.</returns>
	public JsonData getIAPProductJSON(string prodID){
		if(string.IsNullOrEmpty(prodID)){
			return null;
		}
		List<JsonData> list = getIAPProductJSONList();
		if(list == null){
			return null;
		}
		foreach(JsonData p in list){
			// Each product object is expected to carry a string "id"; the first match is returned.
			if(prodID.Equals((string)p["id"])){
				return p;
			}
		}
		return null;
	}
	/// <summary>
	/// 得到本地配置中指定的所有商品(IAP)
	/// </summary>
	/// <returns>The product I ds.</returns>
	public string getProductIDs(){
		string res = null;
		List<JsonData> list = getIAPProductJSONList();
		if(list != null && list.Count>0){
			foreach(JsonData p in list){
				// Builds a comma-joined id list, e.g. ids "a" and "b" give "a,b"; with no products
				// res stays null.
				if(string.IsNullOrEmpty(res)){
					res = (string)p["id"];
				}else{
					res += ","+(string)p["id"];
				}
			}
		}
		return res;
	}
	public string localServerShortName{get;set;}
	
	public int cargoShipStaminaCost{get;set;}
	
	public int planetRebelStaminaCost{get;set;}
}
