/*
 * Builds the galaxy view: init spawns one child object per solar system from its prefab at its
 * position, with a StellarServlet set up for that system, indexed both by Solar and in a list;
 * changeAlpha passes one alpha to each.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The galaxy view: one StellarServlet for each solar system, at its galaxy position.
/// </summary>
public class GalaxyServlet : MonoBehaviour
{
    public Dictionary<Solar, StellarServlet> solarMap;
    public List<StellarServlet> stellarList;

    public void init(Solar[] solars)
    {
        solarMap = new Dictionary<Solar, StellarServlet>();
        stellarList = new List<StellarServlet>();
        foreach (Solar solar in solars)
        {
            GameObject go = Util.createGameObject(solar.prefab, solar.position, Quaternion.identity, gameObject);
            StellarServlet ss = go.AddComponent<StellarServlet>();
            ss.init(solar);
            // A Solar given twice makes Add throw after its object is already spawned.
            solarMap.Add(solar, ss);
            stellarList.Add(ss);
        }
    }

    public void changeAlpha(float alpha)
    {
        foreach (StellarServlet ss in stellarList)
        {
            ss.changeAlpha(alpha);
        }
    }
}
