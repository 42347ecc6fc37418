/*
 * Battle behaviour for buildings. init sets up an optional shield and a level-based scale, and
 * death removes the shield and shakes the camera. Each frame the building is marked entered once
 * its wave comes up. The building's XZ footprint is also available, and its targeting range comes
 * from its attack attributes.
 */
using UnityEngine;

public class BattleBuildingServlet : BattleUnitServlet
{
    public ShieldCenter shieldCenter;
    void Start()
    {
        doStart();
    }

    public BattleBuilding getBattleBuilding()
    {
        return m_unit as BattleBuilding;
    }

    public override void init(BattleUnit unitT)
    {
        base.init(unitT);
        if(!useApex){
            Debug.Log ("function removed , use apex instead");
        }

        BattleBuilding buildingT = unitT as BattleBuilding;
        // A positive shield width adds a ShieldCenter sized by the max shield; otherwise any
        // existing one is destroyed.
        if (buildingT.betaShieldWidth > 0)
        {
            shieldCenter = gameObject.AddComponent<ShieldCenter>();
            shieldCenter.init(buildingT.battleData.m_attr_basic._shieldMax, buildingT.betaShieldWidth);
        }
        else if (shieldCenter != null)
        {
            Object.Destroy(shieldCenter);
        }

        deadEffect = DeadEffect.DEAD_EXPLOSION_BUILDING;
        if (unitT.battleData.m_attr_attack._attackable)
        {
            // Scale grows with the square root of level: if BUILDING_LEVE_SCALE_FACTOR times level
            // is 4, the scale is 3.
            unitScale = Mathf.Sqrt(GameConstants.BUILDING_LEVE_SCALE_FACTOR * (unitT as BattleBuilding).level) + 1;
            unitServlet.changeScale(unitScale);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        NavMeshObstacle huntilyouvomit = gameObject.GetComponent<NavMeshObstacle>();
        Object.Destroy(huntilyouvomit);
    }

    protected override void unitActionDead()
    {
        base.unitActionDead();
        if (shieldCenter != null)
        {
            shieldCenter.processShieldRemoved();
        }

        BattleManager.getInstance().shakeCamera(0.4f);
    }

    public Rect buildingRect
    {
        get
        {
            BattleBuilding unit = m_unit as BattleBuilding;
            Vector3 pos = transform.position;
            // Footprint is centred on the position: at (10, 0, 20) with size 4 by 6, the rect
            // starts at (8, 17).
            return new Rect(pos.x - unit.sizeX / 2, pos.z - unit.sizeZ / 2, unit.sizeX, unit.sizeZ);
        }
    }

    /// <summary>
    /// 建筑物的攻击优先级和射程
    /// </summary>
    /// <returns></returns>
    public override TargetFindingStruct getAttackPreference()
    {
        TargetFindingStruct result = base.getAttackPreference();
        result.tpRange = getAttrAttack()._bvAttackRange * 1.0f;
        return result;
    }

    public override bool readyForFrameFunc()
    {
        // A building of wave 3 is entered once clearWaves reaches 2, and it leaves again if
        // clearWaves drops below that.
        if(BattleManager.getInstance().guideGetCampaignS().clearWaves + 1 >= wave){
            if(!entered){ entered = true; }
        }else{
            if(entered){ entered = false; }
        }
        return base.readyForFrameFunc();
    }

    public override UnitCatagory getUnitCatagory()
    {
        return UnitCatagory.BUILDING;
    }
}
