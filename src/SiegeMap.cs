using UnityEngine;
using TouchScript.Gestures.Simple;
using TouchScript.Gestures;

/**
 * 地图场景类
 **/
public class SiegeMap : MonoBehaviour {
	
}
