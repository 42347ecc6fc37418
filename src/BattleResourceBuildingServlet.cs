/*
 * Tracks the crystal or gas a player can plunder from a battle building and gives visual and audio
 * feedback when it is hit. init copies the building's plunderable amount into the matching total
 * and current fields. Each later doDamage call rescales the current amount to the remaining health
 * fraction, so the amount taken is total minus current. At most once per 0.1 seconds, a hit also
 * launches a resource model from a statically cached prefab and plays a collect sound. init must
 * run before doDamage, since doDamage reads the totals it sets.
 */
using System;
using UnityEngine;

/// <summary>
/// 可掠夺资源建筑
/// </summary>
public class BattleResourceBuildingServlet : BattleBuildingServlet {

    public int resourceCrystalTotal;
    public int resourceCrystalCurr;
    public int resourceGasTotal;
    public int resourceGasCurr;

    public int resourceCrystalTaken {
        get { return resourceCrystalTotal - resourceCrystalCurr; }
    }

    public int resourceGasTaken {
        get { return resourceGasTotal - resourceGasCurr; }
    }

    private static GameObject plunderGasModel;
    private static GameObject plunderCrystalModel;
    private float lastPlunderTime;


    public override void init(BattleUnit unitT) {
        base.init(unitT);
        // Only the field pair for the building's resource type is filled, so the other pair stays
        // 0 and its taken amount stays 0.
        ResourceType rt = (((unitT as BattleBuilding).getResourceAmountOfType()));
        if (rt == ResourceType.CRYSTAL) {
            resourceCrystalTotal = (unitT as BattleBuilding).resourcePlunderAble;
            resourceCrystalCurr = resourceCrystalTotal;
        }
        else if (rt == ResourceType.GAS) {
            resourceGasTotal = (unitT as BattleBuilding).resourcePlunderAble;
            resourceGasCurr = resourceGasTotal;
        }
    }

    protected override void doDamage(DamageStruct ds) {
        base.doDamage(ds);

        // The current amount follows health, truncated by the int cast: with 30 of 100 hp and a
        // crystal total of 200, the current amount becomes 60 and 140 counts as taken.
        float hpPercent = (float)m_hpCurrent / m_hpMax;
        // Negative health is clamped so the current amount never falls below 0, which would push
        // the taken amount above the total.
        if (hpPercent < 0)
            hpPercent = 0;
        resourceCrystalCurr = (int)(hpPercent * resourceCrystalTotal);
        resourceGasCurr = (int)(hpPercent * resourceGasTotal);

        // Rapid hits within 0.1 seconds update the amounts but skip spawning models and sounds.
        if (Time.time - lastPlunderTime > 0.1f) {
            if (resourceCrystalTotal > 0 || resourceGasTotal > 0) {
                lastPlunderTime = Time.time;
                // The prefabs are static, so the first hit on any instance loads them and every
                // later hit reuses them.
                if (plunderGasModel == null) {
                    ResourceManager.tryFindPrefab("PlunderGasModel", out plunderGasModel);
                }
                if (plunderCrystalModel == null) {
                    ResourceManager.tryFindPrefab("PlunderCrystalModel", out plunderCrystalModel);
                }
                GameObject go = null;
                AudioClip a = null;
                ResourceType rt = (m_unit as BattleBuilding).getResourceAmountOfType();
                if (rt == ResourceType.CRYSTAL) {
                    go = GameObject.Instantiate(plunderCrystalModel) as GameObject;
                    a = GameRoot.cameraSound.collectCrystalHit;
                }
                else if (rt == ResourceType.GAS) {
                    go = GameObject.Instantiate(plunderGasModel) as GameObject;
                    a = GameRoot.cameraSound.collectGasHit;
                }
                // The model appears 5 units above the building, offset by up to 0.5 on each
                // horizontal axis.
                go.transform.position = transform.position + new Vector3(UnityEngine.Random.value * 1 - 0.5f, 5f, UnityEngine.Random.value * 1 - 0.5f);
                go.transform.rotation = Quaternion.Euler(UnityEngine.Random.value * 360, UnityEngine.Random.value * 360, UnityEngine.Random.value * 360);

                go.GetComponent<TweenScale>().ResetToBeginning();
                go.GetComponent<TweenScale>().PlayForward();

                // The explosion force is centred on the building, so the model flies outward from
                // it.
                go.GetComponent<Rigidbody>().AddExplosionForce(1800f, transform.position, 10f, 3f);
                GameRoot.cameraSound.playAudio(a);
            }
        }
    }

    /// <summary>
    /// A building holds one resource type, so this returns whichever taken amount is positive, or 0
    /// if nothing has been taken.
    /// </summary>
    public int getResourceTakenAmount() {
        if (resourceCrystalTaken > 0) {
            return resourceCrystalTaken;
        }
        else if (resourceGasTaken > 0) {
            return resourceGasTaken;
        }
        return 0;
    }

    public string getStringID() {
        return ((long)(m_unit as BattleBuilding).buildingId).ToString();
    }

}
