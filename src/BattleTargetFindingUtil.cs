/*
 * Finds and ranks battle units as attack targets. Every query starts from getUnitOfTeamFaction,
 * which copies the initialized, living units of one side. Filters then narrow that copy by entry
 * state, category, air or ground reach, body type, route and distance. Preference ranking works
 * through the static currTPS: findTargetWithPreference or sortUnitListByTFS store a
 * TargetFindingStruct there, and TPComparer then orders units with the getWV* weight functions,
 * which all read it. The weights are compared one after another from building category down to
 * distance, and the order of the sorted list decides the pick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleTargetFindingUtil {
    public BattleTargetFindingUtil(){}

    /// <summary>
    /// With category NONE it returns every living, initialized unit of the side. Otherwise it keeps
    /// only units of that exact category.
    /// </summary>
    public static List<BattleUnitServlet> getUnits(CampaignServlet campaignS, UnitTeamFaction faction, UnitCatagory catagory)
    {
        if (catagory == UnitCatagory.NONE)
        {
            return getUnitOfTeamFaction(campaignS, faction);
        }
        List<BattleUnitServlet> list = getUnitOfTeamFaction(campaignS, faction);
        if (null == list)
        {
            Debug.LogWarning("invalid teamFaction");
            return null;
        }

        List<BattleUnitServlet> result = new List<BattleUnitServlet>();
        foreach (BattleUnitServlet unit in list)
        {
            if (catagory == unit.getUnitCatagory())
            {
                result.Add(unit);
            }
        }

        return result;
    }

    //get units of catagergory in range point with radius
    public static List<BattleUnitServlet> getUnitsInRange(CampaignServlet campaignS, UnitTeamFaction faction, Vector2 point, float radius, UnitCatagory catagory, AttackType attackType)
    {
        //All units of team
        List<BattleUnitServlet> list = getUnitOfTeamFaction(campaignS, faction);
        if (null == list)
        {
            Debug.LogWarning("invalid teamFaction");
            return null;
        }

        List<BattleUnitServlet> result = new List<BattleUnitServlet>();
        foreach (BattleUnitServlet unit in list)
        {
            if (unit.isDead)
            {
                continue;
            }
            if (false == unit.entered)
            {
                continue;
            }
            if (UnitCatagory.NONE != catagory && catagory != unit.getUnitCatagory())
            {
                continue;
            }
            if (!meetAttackType(attackType, unit))
            {
                continue;
            }

            // The unit's size is subtracted, so a unit counts once its edge reaches the circle.
            // With radius 5, a center 6 away and size 1.5, the test is 4.5 < 5, so the unit is
            // included.
            float dis = Vector2.Distance(point, unit.getPosition()) - unit.getUnitSize();
            if (dis < radius)
            {
                result.Add(unit);
            }
        }

        return result;
    }

    /// <summary>
    /// return null if there is no one ok
    /// </summary>
    /// <param name="list"></param>
    /// <param name="point"></param>
    /// <param name="range"></param>
    /// <param name="nearest"></param>
    /// <param name="catagory"></param>
    /// <returns></returns>
    public static List<BattleUnitServlet> getUnitByFilter(List<BattleUnitServlet> list, Vector2 point, float range, out BattleUnitServlet nearest, UnitCatagory catagory = UnitCatagory.NONE, AttackType attackType = AttackType.BOTH, UnitBodyType bodyType = UnitBodyType.BOTH, int route = -1)
    {
        nearest = null;
        if (null == list || 0 >= list.Count)
        {
            return null;
        }

        List<BattleUnitServlet> result = new List<BattleUnitServlet>();

        float minDis = float.MaxValue; //紀錄最近的
        foreach (BattleUnitServlet unit in list)
        {
            if (!unit.m_inited)
            {
                continue;
            }
            if (unit.isDead)
            {
                continue;
            }
            if (false == unit.entered)
            {
                continue;
            }
            if (UnitCatagory.NONE != catagory && catagory != unit.getUnitCatagory())
            {
                continue;
            }
            if (!unit.meetAttackType(attackType))
            {
                continue;
            }
            if (!unit.meetBodyType(bodyType))
            {
                continue;
            }
            if (route >= 0 && unit.routeIn != route)
            {
                continue;
            }



            float currDis = Vector2.Distance(unit.getPosition(), point);
            if (currDis > range)
            {
                continue;
            }

            if (currDis < minDis)
            {
                nearest = unit;
                minDis = currDis;
            }
            result.Add(unit);
        }
        if (0 >= result.Count)
        {
            return null;
        }
        return result;
    }

    /// <summary>
    /// Drops nearest and applies no route filter.
    /// </summary>
    public static List<BattleUnitServlet> getUnitByFilter(List<BattleUnitServlet> list, Vector2 point, float range, UnitCatagory catagory = UnitCatagory.NONE, AttackType attackType = AttackType.BOTH, UnitBodyType bodyType = UnitBodyType.BOTH)
    {
        BattleUnitServlet nearest = null;
        return getUnitByFilter(list, point, range, out nearest, catagory, attackType, bodyType);
    }

    /// <summary>
    /// Builds a new list, so callers can sort or trim the result without changing the side's own
    /// unit list.
    /// </summary>
    public static List<BattleUnitServlet> getUnitOfTeamFaction(CampaignServlet campaignS, UnitTeamFaction faction)
    {

        List<BattleUnitServlet> list = getUnitListByTeamFaction(campaignS, faction);

        List<BattleUnitServlet> result = new List<BattleUnitServlet>();
        foreach (BattleUnitServlet unit in list)
        {
            if (!unit.m_inited)
            {
                continue;
            }
            if (unit.isDead)
            {
                continue;
            }
            result.Add(unit);
        }
        return result;
    }

    private static List<BattleUnitServlet> getUnitListByTeamFaction(CampaignServlet campaignS, UnitTeamFaction faction)
    {
        if (UnitTeamFaction.ATTACK == faction)
        {
            return campaignS.getAttackSideUnits();
        }
        else if (UnitTeamFaction.DEFEND == faction)
        {
            return campaignS.getDefendSideUnits();
        }
        else
        {
            Debug.LogWarning("invalid teamFaction");
            return null;
        }
    }

    /// <summary>
    /// called by SoldierBuyBS & CastSkillBS
    /// </summary>
    /// <param name="targetPos"></param>
    /// <param name="bo"></param>
    /// <param name="mech"></param>
    /// <param name="targetRadius"></param>
    /// <returns></returns>
    public static bool boTargetInRange(Vector2 targetPos, BattleOrder bo, BattleMechServlet mech, float targetRadius=0) {
        // Buy-soldier orders use a fixed range, and skill orders use the skill's selection scope
        // widened by the target's radius. Any other order type, or a dead mech, is out of range.
        // The distance is measured from the mech, and a target exactly at the range limit counts
        // as inside.
        float range;
        if (BattleOrder.TYPE_BUY_SOLDIER== bo.type) {
            range = GameConstants.BUY_SOLDIER_RANGE;
        } else if(BattleOrder.TYPE_CAST_SKILL == bo.type){
            range = bo.skillProcesser.selectScope + targetRadius;
        } else {
            return false;
        }

        if (mech.isDead) {
            return false;
        }

        Vector2 orderPos = mech.getPosition();      
        if (Vector2.Distance(targetPos, orderPos) <= range) {
            return true;
        } else {
            return false; 
        } 
    }

    #region --rnd ai finding target with wv--
    /// <summary>
    /// Shared by the weight functions and TPComparer. It must be set before any sort that uses
    /// TPComparer, because the comparer reads whatever struct was stored last.
    /// </summary>
    private static TargetFindingStruct currTPS;
    //回傳依權重挑選出個好對象，找不到回傳null，
    public static BattleUnitServlet findTargetWithPreference(CampaignServlet campaignS, TargetFindingStruct tfs, int route = -1) {
        currTPS = tfs;
        
        //攻擊方
        List<BattleUnitServlet> units = getUnitOfTeamFaction(campaignS, tfs.faction);
        
        BattleUnitServlet nearest;
        int filterRoute = route;
        List<BattleUnitServlet> units2 = getUnitByFilter(units, tfs.point, tfs.radius, out nearest, tfs.catagory, tfs.attackType, UnitBodyType.BOTH, filterRoute);
        //沒有可以攻擊的對象
        if (null == units2 || 0 >= units2.Count) {
            return null;
        }
        
        //將list根據優先度排序
        units2.Sort(new TPComparer());
        //找出範圍內有沒有優先度目標命中
        int j;
        for (j = units2.Count - 1; j >= 0; j--) {
            BattleUnitServlet unit = units2[j];
            if ( currTPS.tpRange >= Vector2.Distance(currTPS.point, unit.getPosition())) {
                return unit;
            }
        }
        
        return nearest;
    }
    //版本權重3 wvBuilding
    public static int getWVBuildingCat(BattleUnitServlet unit) {
        // Category OTHER turns this weight off. Otherwise only a building of the requested
        // category scores 1.
        if (currTPS.buildingCategory == BuildingCategory.OTHER)
            return 0;
        BattleBuildingServlet building = unit as BattleBuildingServlet;
        return (building == null || building.getBattleBuilding().buildingCategory != currTPS.buildingCategory) ? 0 : 1;
    }
    //版本權重2 wvDefType
    public static int getWVDefType(BattleUnitServlet unit) {
        return (unit.getAttrBasic()._defendType == currTPS.defendType) ? 1 : 0; 
    }

    /// <summary>
    /// A larger value ranks higher, so the LOW modes negate HP to favour weaker units, and
    /// HIGH_LOST favours units that have lost the most HP. HP is truncated to int before it is
    /// compared.
    /// </summary>
    public static int getWVHP(BattleUnitServlet unit){
        if (currTPS.tarPreferenceHP == TargetPreferenceHP.NONE){
            return 0;
        } else if (currTPS.tarPreferenceHP == TargetPreferenceHP.HIGH) {
            return (int)unit.m_hpCurrent;
        } else if (currTPS.tarPreferenceHP == TargetPreferenceHP.LOW ){
            return -(int)unit.m_hpCurrent;
        } else if (currTPS.tarPreferenceHP == TargetPreferenceHP.HIGH_MAX ){
            return (int)unit.m_hpMax;
        } else if (currTPS.tarPreferenceHP == TargetPreferenceHP.LOW_MAX){
            return -(int)unit.m_hpMax;
        }else if (currTPS.tarPreferenceHP == TargetPreferenceHP.HIGH_LOST){
            return (int)(unit.m_hpMax - unit.m_hpCurrent);
        }
        return 0;
    }

    /// <summary>
    /// Same scheme as getWVHP applied to shields, without a lost-shield mode, so any other value
    /// scores 0.
    /// </summary>
    public static int getWVShield(BattleUnitServlet unit){
        if (currTPS.tarPreferenceShield == TargetPreferenceHP.NONE){
            return 0;
        } else if (currTPS.tarPreferenceShield == TargetPreferenceHP.HIGH) {
            return (int)unit.m_shieldCurrent;
        } else if (currTPS.tarPreferenceShield == TargetPreferenceHP.LOW){
            return -(int)unit.m_shieldCurrent;
        } else if (currTPS.tarPreferenceShield == TargetPreferenceHP.HIGH_MAX) {
            return (int)unit.m_shieldMax;
        } else if (currTPS.tarPreferenceShield == TargetPreferenceHP.LOW_MAX) {
            return -(int)unit.m_shieldMax;
        }
        return 0;
    }

    public static bool meetAttackType(BattleUnitServlet source, BattleUnitServlet target){
        return meetAttackType((AttackType)source.getAttrAttack()._attackType, target);
    }

    /// <summary>
    /// A unit counts as flying if either its base attribute or its current state says so. Air
    /// attacks need a flying target, ground attacks need a target that is not flying, and unknown
    /// types match nothing.
    /// </summary>
    public static bool meetAttackType(AttackType sourceAtkType, BattleUnitServlet target){
        switch(sourceAtkType){
        case AttackType.BOTH:
            return true;
        case AttackType.AIR:
            return target.getAttrBasic()._isFlying || target.isFlying();
        case AttackType.GROUND:
            return !target.getAttrBasic()._isFlying && !target.isFlying();
        default:
            return false;
        }
    }
    /// <summary>
    /// 目標愈近優先度愈高
    /// </summary>
    /// <param name="unit"></param>
    /// <returns></returns>
    public static int getWVDistance(BattleUnitServlet unit) {
        Vector2 point = currTPS.point;
        
        // Negated so that closer units rank higher. The distance is truncated, so 2.7 and 2.1 both
        // give -2 and fall back to tying.
        return -(int)Vector2.Distance(point, unit.getPosition());
    }
    public static int getWVAtkType(BattleUnitServlet unit) {
        // BOTH gives every unit 0. Otherwise a unit scores 1 when its current flying state matches
        // the preferred reach and -1 when it does not; the base flying attribute is not consulted.
        AttackType atkType = currTPS.tpAttackType;
        if (atkType == AttackType.BOTH){
            return 0;
        }

        if(atkType == AttackType.GROUND && !unit.isFlying()){
            return 1;
        } else if (atkType == AttackType.AIR && unit.isFlying()){
            return 1;
        } else {
            return -1;
        }  
    }


    public static Vector3 getDestWhenNoTarget(CampaignServlet campaignS, BattleUnitServlet source){
        float range = source.getAttackRange();
        // Searches the whole opposite side (radius 9999) with no HP preference, and uses the
        // source's own attack range as the priority range. That returns a unit inside attack range
        // if one exists and otherwise the nearest one.
        TargetFindingStruct tfs = new TargetFindingStruct(source.getOppositeTeamFaction(), AttackType.BOTH, source.getPosition(), 9999, source.getPosition(), range);
        tfs.tarPreferenceHP = TargetPreferenceHP.NONE;
        BattleUnitServlet targetS = findTargetWithPreference(campaignS, tfs);
        if (null == targetS)
        {//可能是自己死掉了
            return source.transform.position;
        }

        return targetS.transform.position;
    }

    /// <summary>
    /// 使用TFS裡的資訊來對list做排序，排序完第一個就是最好的
    /// </summary>
    /// <param name="list"></param>
    /// <param name="tfs"></param>
    public static void sortUnitListByTFS(List<BattleUnitServlet> list, TargetFindingStruct tfs)
    {
        // TPComparer sorts in ascending priority, so reversing puts the best unit first.
        currTPS = tfs;
        list.Sort(new TPComparer());
        list.Reverse();
    }
#endregion
}

/// <summary>
/// Carries one search's filters and preferences. point, radius, faction, catagory and attackType
/// drive the filtering; the other fields feed the weight functions through currTPS.
/// </summary>
public struct TargetFindingStruct {
    public UnitTeamFaction faction;
    public AttackType attackType;
    public Vector2 point;
    public float radius;
    public UnitCatagory catagory;
    public Vector2 tpPoint; //Target Priority
    public float tpRange; //Target Priority
    public UnitDefendType defendType;
    public BuildingCategory buildingCategory;
    public TargetPreferenceHP tarPreferenceHP;
    public AttackType tpAttackType; //AttackType term
    public TargetPreferenceHP tarPreferenceShield;

    /// <summary>
    /// The defaults make the building category, attack type, HP and shield weights 0 for every
    /// unit. defendType NONE still gives 1 to units whose own defend type is NONE.
    /// </summary>
    public TargetFindingStruct (UnitTeamFaction utf, AttackType a, Vector2 p, float r, Vector2 tpP, float tpR) {
        faction = utf;
        attackType = a;
        point = p;
        radius = r;
        tpPoint = tpP;
        tpRange = tpR;
        catagory = UnitCatagory.NONE;
        defendType = UnitDefendType.NONE;
        buildingCategory = BuildingCategory.OTHER;
        tarPreferenceHP = TargetPreferenceHP.NONE;
        tpAttackType = AttackType.BOTH;
        tarPreferenceShield = TargetPreferenceHP.NONE;
    }

    /// <summary>
    /// All fields are value types, so this gives the same result as plain assignment of the struct.
    /// </summary>
    public TargetFindingStruct (TargetFindingStruct baseTfs){
        faction = baseTfs.faction;
        attackType = baseTfs.attackType;
        point = baseTfs.point;
        radius = baseTfs.radius;
        tpPoint = baseTfs.tpPoint;
        tpRange = baseTfs.tpRange;
        catagory = baseTfs.catagory;
        defendType = baseTfs.defendType;
        buildingCategory = baseTfs.buildingCategory;
        tarPreferenceHP = baseTfs.tarPreferenceHP;
        tpAttackType = baseTfs.tpAttackType;
        tarPreferenceShield = baseTfs.tarPreferenceShield;
    }
}

class TPComparer:IComparer<BattleUnitServlet> {
    public TPComparer(){}
    /// <summary>
    /// Compares lexicographically: the first weight that differs decides, in the order building
    /// category, attack type, defend type, HP, shield, distance. A positive result places x after
    /// y, so higher-priority units sort towards the end.
    /// </summary>
    public int Compare(BattleUnitServlet x, BattleUnitServlet y){
        int result = BattleTargetFindingUtil.getWVBuildingCat(x) - BattleTargetFindingUtil.getWVBuildingCat(y);
        if (0 != result){
            return result;
        }

        result = BattleTargetFindingUtil.getWVAtkType(x) - BattleTargetFindingUtil.getWVAtkType(y);
        if (0 != result){
            return result;
        }

        result = BattleTargetFindingUtil.getWVDefType(x) - BattleTargetFindingUtil.getWVDefType(y);
        if (0 != result){
            return result;
        }

        result = BattleTargetFindingUtil.getWVHP(x) - BattleTargetFindingUtil.getWVHP(y);
        if (0 != result){
            return result;
        }

        result = BattleTargetFindingUtil.getWVShield(x) - BattleTargetFindingUtil.getWVShield(y);
        if (0 != result){
            return result;
        }

        result = BattleTargetFindingUtil.getWVDistance(x) - BattleTargetFindingUtil.getWVDistance(y);
        if (0 != result){
            return result;
        }

        return 0;
    }
}
