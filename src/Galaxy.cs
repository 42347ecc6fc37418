/*
 * Models a galaxy as solars joined by star routes and answers which route links two solars.
 * Setting solarList indexes solars by name and, if routes are already present, records each
 * two-solar route as mutual neighbours. Setting starRouteList does the same against the current
 * name index, so either assignment order ends with the links in place. setGalaxyData must run
 * after starRouteList is set, to fill the route lookup used by getLinkRoute and getLinkRouteList.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/**
 * 星系
 */
public class Galaxy : DataObject {
  private Dictionary<string, Solar> solarMap = new Dictionary<string, Solar>();
  private Dictionary<string, StarRoute> starRouteMap = new Dictionary<string, StarRoute>();
  Solar[] _solarList;
  StarRoute[] _starRouteList;

  #region get/set
  public string name {
    get;
    set;
  }

  public StarWar starWar {
    get;
    set;
  }

  public Solar[] solarList {
    get{
      return _solarList;
    }
		set {
			_solarList = value;
      solarMap = new Dictionary<string, Solar>();
			foreach(Solar s in value){
        // Duplicate solar names make Add throw.
        solarMap.Add(s.name, s);
			}
      if (starRouteList == null) {
        return;
      }
      foreach (StarRoute starRoute in starRouteList) {
        Solar s1, s2;
        if (starRoute.connectSolars.Length == 2 && 
            solarMap.TryGetValue(starRoute.connectSolars[0].name, out s1) && 
            solarMap.TryGetValue(starRoute.connectSolars[1].name, out s2)) {
          if (s1.solarList == null) {
            s1.solarList = new List<Solar>();
          }
          if (s2.solarList == null) {
            s2.solarList = new List<Solar>();
          }
          // Contains checks stop repeated routes or reassignments from listing a neighbour twice;
          // existing neighbour lists are kept, not cleared.
          if (!s1.solarList.Contains(s2)) {
            s1.solarList.Add(s2);
          }
          if (!s2.solarList.Contains(s1)) {
            s2.solarList.Add(s1);
          }
        }
      }
		}
	}
	
    public StarRoute[] starRouteList {
		get{
			return _starRouteList;
		}
		set{
			_starRouteList = value;
			foreach(StarRoute starRoute in value){
        Solar s1, s2;
        if (starRoute.connectSolars.Length == 2 && 
            solarMap.TryGetValue(starRoute.connectSolars[0].name, out s1) && 
            solarMap.TryGetValue(starRoute.connectSolars[1].name, out s2)) {
          if (s1.solarList == null) {
            s1.solarList = new List<Solar>();
          }
          if (s2.solarList == null) {
            s2.solarList = new List<Solar>();
          }
          if (!s1.solarList.Contains(s2)) {
            s1.solarList.Add(s2);
          }
          if (!s2.solarList.Contains(s1)) {
            s2.solarList.Add(s1);
          }
        }
			}
		}
	}
  #endregion

  public void setGalaxyData() {
    foreach (StarRoute sr in starRouteList) {
      string key = getStarRouteKey(sr.connectSolars[0], sr.connectSolars[1]);
      // The first route for a given solar pair wins; later ones with the same key are ignored.
      if (!starRouteMap.ContainsKey(key)) {
        starRouteMap.Add(key, sr);
      }
    }  
  }
	/**
	 * 获取连接信息
	 */
	public StarRoute getLinkRoute(Solar sA, Solar sB){
    string key = getStarRouteKey(sA, sB);
    StarRoute sr;
    if (starRouteMap.TryGetValue(key, out sr)){
			return sr;
		}
    return null;
	}

	/**
	 * 获取sA相关的连接信息
	 */
	public List<StarRoute> getLinkRouteList(Solar sA){
    List<StarRoute> linkList = new List<StarRoute>();
		// sA.solarList is set only when sA lies on at least one linked route; a null list makes
		// this loop throw.
		IList solarList = sA.solarList;
		foreach(Solar solar in solarList){
      StarRoute sr;
      if (starRouteMap.TryGetValue(getStarRouteKey(sA, solar), out sr) ) {
				linkList.Add(sr);
			}
		}
		return linkList;
	}

	public string getStarRouteKey(Solar sA, Solar sB){
		Solar key1, key2;
		// The larger id goes first, so ids 7 and 3 give "7,3" in either argument order.
		if(sA.getId() > sB.getId()){
			key1 = sA;
			key2 = sB;
		} else {
			key1 = sB;
			key2 = sA;
		}
    string key = key1.getId().ToString() + "," + key2.getId().ToString();
	  return key;
	}
}
