/*
 * Geometry tests that tell whether a point, a ray, a segment or a short forward step meets a
 * team's alpha or beta shields. Alpha shields can be tested as spheres by distance from their
 * center to the point against their radius; every other test casts a ray against the shield's own
 * collider. Each collider is switched on only for its own Raycast and switched off again before
 * the method returns, so colliders stay disabled between checks. The list-scanning methods walk
 * campaignS.alphaShieldList and then betaShieldList in list order, and the first shield that
 * matches wins.
 */
using UnityEngine;

public class BattleShieldUtil
{
    /// <summary>
    /// 檢查位置是否在指定陣營的阿法盾範圍內
    /// </summary>
    /// <param name="campaignS">campaignS</param>
    /// <param name="position">position</param>
    /// <param name="team">shield team</param>
    /// <param name="shield">shield found</param>
    /// <returns>true if inside alpha shield</returns>
    public static bool checkInsideAlphaShield(CampaignServlet campaignS, Vector3 position, UnitTeamFaction team, out AlphaShield shield)
    {
        foreach (AlphaShield currShield in campaignS.alphaShieldList)
        {
            if (null == currShield)
            {
                continue;
            }
            else if (currShield.getTeam() != team)
            {
                continue;
            }

            float distance = Vector3.Distance(position, currShield.transform.position);
            if (distance < currShield.radius)
            {
                shield = currShield;
                return true;
            }
        }
        shield = null;
        return false;
    }


    #region -射線敵人是否碰撞盾牌-
    /// <summary>
    /// 檢查射線是否碰撞到Enemy阿法盾
    /// </summary>
    /// <param name="campaignS">campaignS</param>
    /// <param name="startPoint">start point</param>
    /// <param name="direction">unit direction</param>
    /// <param name="team">from enemy team</param>
    /// <param name="hitPoint">point nullable</param>
    /// <returns>true if hit alpha shield</returns>
    public static bool checkHitAlphaShield(CampaignServlet campaignS, Vector3 startPoint, Vector3 direction, UnitTeamFaction team, out Vector3 hitPoint)
    {
        foreach (AlphaShield shield in campaignS.alphaShieldList)
        {
            if (shield.getTeam() == team)
            {
                if (hitShield(shield, startPoint, direction, out hitPoint, 999999))
                {
                    return true;
                }
            }
        }
        hitPoint = Vector3.zero;
        return false;
    }

    /// <summary>
    /// 檢查線段是否穿過Enemy貝塔盾
    /// </summary>
    /// <param name="campaignS">campaignS</param>
    /// <param name="startPoint">start point</param>
    /// <param name="endPoint">end point</param>
    /// <param name="team">from enemy team</param>
    /// <param name="hitPoint">point nullable</param>
    /// <returns>true if hit beta shield</returns>
    public static bool checkCrossBetaShield(CampaignServlet campaignS, Vector3 startPoint, Vector3 endPoint, UnitTeamFaction team, out BetaShield shield, out Vector3 hitPoint)
    {
        foreach (BetaShield currShield in campaignS.betaShieldList)
        {
            if (currShield.getTeam() == team)
            {
                Collider beatShieldCollider = currShield.getCollider();//找到Collider
                beatShieldCollider.enabled = true;//開啟Collider
                RaycastHit hit;//new個hit用來判斷有沒有與Collider碰撞
                Ray ray = new Ray(startPoint, endPoint - startPoint);//發射出由startPoint射向endPoint方向的射線
                if (beatShieldCollider.Raycast(ray, out hit, Vector3.Distance(startPoint, endPoint)))
                {
                    beatShieldCollider.enabled = false;//回傳前關掉Collider
                    shield = currShield;//如果判斷有碰撞，就回傳currShield
                    hitPoint = hit.point;//碰撞座標也回傳
                    return true;//成功判斷射線撞到該陣營的貝塔盾牌，回傳true
                }
            }
            currShield.getCollider().enabled = false;//重要!!!重要!!!，若打開了collider功能就要記得在此步關掉
        }
        shield = null;
        hitPoint = Vector3.zero;
        return false;//沒有碰撞任何貝塔盾牌，回傳false
    }
    #endregion --------------------------------------------------------


    /// <summary>
    /// A shift of zero or less is raised to 0.0001 so the probe still has a positive length. The
    /// Ray constructor normalizes its direction, so the Raycast distance alone limits the probe to
    /// objShift ahead of the object.
    /// </summary>
    public static bool enterShield(BLFIShield shield, Transform objTrans, float objShift, out BLFIShield outS, out Vector3 hitPoint)
    {
        shield.getCollider().enabled = true;
        if (objShift <= 0f) {
            objShift = 0.0001f;
        }
        RaycastHit hit;
        Ray ray = new Ray(objTrans.position, objTrans.forward * (objShift));
        bool res = shield.getCollider().Raycast(ray, out hit, objShift);
        if (res)
        {
            shield.getCollider().enabled = false;
            outS = shield;
            hitPoint = hit.point;
            return true;
        }
        shield.getCollider().enabled = false;
        outS = null;
        hitPoint = Vector3.zero;
        return false;
    }

    /// <summary>
    /// 檢查物體移動是否進入Enemy盾牌
    /// </summary>
    /// <param name="campaignS">campaignS</param>
    /// <param name="objTrans">object transform</param>
    /// <param name="objShift">move distance</param>
    /// <param name="team">from enemy team</param>
    /// <param name="outS">discover shield instance</param>
    /// <param name="hitPoint">point nullable</param>
    /// <returns>true if enter shields</returns>
    public static bool checkEnterShield(CampaignServlet campaignS, Transform objTrans, float objShift, UnitTeamFaction team, out BLFIShield outS, out Vector3 hitPoint)
    {

        foreach (AlphaShield shield in campaignS.alphaShieldList)
        {
            if (null != shield && shield.getTeam() == team)
            {
                if (enterShield(shield, objTrans, objShift, out outS, out hitPoint))
                {
                    return true;
                }
            }
        }

        foreach (BetaShield shield in campaignS.betaShieldList)
        {
            if (null != shield && shield.getTeam() == team)
            {
                if (enterShield(shield, objTrans, objShift, out outS, out hitPoint))
                {
                    return true;
                }
            }
        }
        
        outS = null;
        hitPoint = Vector3.zero;
        return false;
    }

    /// <summary>
    /// 檢查射線是否碰撞到Enemy盾牌
    /// </summary>
    /// <param name="campaignS">campaignS</param>
    /// <param name="startPoint">start point</param>
    /// <param name="direction">unit direction</param>
    /// <param name="team">from enemy team</param>
    /// <param name="hitPoint">point nullable</param>
    /// <param name="outS">discover shield instance</param>
    /// <returns>true if hit shields</returns>
    public static bool checkEnterShield(CampaignServlet campaignS, Vector3 startPoint, Vector3 direction, UnitTeamFaction team, out Vector3 hitPoint, out BLFIShield outS)
    {
        foreach (AlphaShield alphaShield in campaignS.alphaShieldList)
        {
            if (alphaShield.getTeam() == team && hitShield(alphaShield, startPoint, direction, out hitPoint))
            {
                outS = alphaShield;
                return true;
            }
        }
        foreach (BetaShield betaShield in campaignS.betaShieldList)
        {
            if (betaShield.getTeam() == team && hitShield(betaShield, startPoint, direction, out hitPoint))
            {
                outS = betaShield;
                return true;
            }
        }
        outS = null;
        hitPoint = Vector3.zero;
        return false;
    }


    /// <summary>
    /// The collider is enabled only for this Raycast and disabled on both the hit and the miss
    /// path.
    /// </summary>
    public static bool hitShield(BLFIShield shield, Vector3 startPoint, Vector3 direction, out Vector3 hitPoint, float maxRange = 999999)
    {
        Collider colliders = shield.getCollider();
        if (colliders != null)
        {
            colliders.enabled = true;
        }
        RaycastHit hit;
        Ray ray = new Ray(startPoint, direction);
        bool res = colliders.Raycast(ray, out hit, maxRange);
        if (res)
        {
            colliders.enabled = false;
            hitPoint = hit.point;
            return true;
        }
        colliders.enabled = false;
        hitPoint = Vector3.zero;
        return false;
    }
}
