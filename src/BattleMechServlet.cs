/*
 * Drives a mech in battle on top of the shared unit behaviour. Its MP bar and tag follow it on
 * screen; when MP fills, a skill circle, a prepare effect and a sound appear, and the skill itself
 * plays a cast effect. Every half second a ray from the main camera finds any other mech in front
 * of it and links the two as blocker and blockTarget, so a tap on the front mech can also serve
 * the hidden one. init adds weapon accessories, the MP bar and the tag, and death can refill
 * allies' MP.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleMechServlet : BattleUnitServlet
{
    protected UnitBattleOrderType m_BOType;
    protected MechTag mechTag;
    protected MPBarNGUI m_mpBar;
    private float checkVisualableTimer = 0;
    /// <summary>
    /// Another mech that the camera ray hits before reaching this one.
    /// </summary>
    private BattleMechServlet blocker;
    /// <summary>
    /// The mech this one stands in front of, set by that mech's own visibility check.
    /// </summary>
    private BattleMechServlet blockTarget;
    void Start()
    {
        doStart();
    }

    protected override void doStart()
    {
        base.doStart();
    }

    private GameObject skillPrepareEffect;
    /// <summary>
    /// Spawns the prepare effect under the unit and plays the ready sound; addOutLine calls this
    /// when the skill becomes ready.
    /// </summary>
    public void readyCastSkill()
    {
        GameObject prefab;
        ResourceManager.tryFindPrefab("SkillPrepare", out prefab);
        skillPrepareEffect = Instantiate(prefab) as GameObject;
        skillPrepareEffect.transform.parent = unitServlet.transform;
        // Half the unit height is divided by the model's y scale, then the model's offset is
        // added: height 4 with y scale 2 gives 1 above the model.
        skillPrepareEffect.transform.localPosition = Vector3.up * unitServlet.height / 2 / unitServlet.m_model.transform.localScale.y + unitServlet.m_model.transform.localPosition;
        skillPrepareEffect.transform.rotation = Quaternion.Euler(-90, 0, 0);
        GameRoot.cameraSound.playAudio(GameRoot.cameraSound.skillReady);
    }

    protected override void Update()
    {
        base.Update();
        // UI follows the unit every rendered frame, while the visibility check below runs even for
        // a dead mech.
        if (!isDead && entered)
        {
            if (m_mpBar != null)
            {
                m_mpBar.moveBar(unitServlet.getHPBarPositionOnUI());
            }
            if (mechTag != null)
            {
                mechTag.transform.localPosition = unitServlet.getHPBarPositionOnUI() + Vector3.up * 10;
            }
        }

        checkVisualable();
    }

    private void checkVisualable()
    {
        checkVisualableTimer -= Time.deltaTime;
        if (checkVisualableTimer <= 0)
        {
            checkVisualableTimer = 0.5f;
            SphereCollider z = collider as SphereCollider;
            RaycastHit hit;
            // Only a SphereCollider is tested; with no hit the pairing stays as it was.
            if (z != null && Physics.Raycast(GameRoot.mainCamera.transform.position,
                transform.position + z.center - GameRoot.mainCamera.transform.position, out hit)
                && hit.collider != null)
            {
                // A hit on another mech makes it the blocker; a hit on this mech's own collider or
                // on a non-mech clears the pairing.
                if (hit.collider != z
                    && hit.collider.GetComponent<BattleMechServlet>() != null)
                {
                    BattleMechServlet newBlocker = hit.collider.GetComponent<BattleMechServlet>();
                    // The old blocker is released only if it still points here, so a newer claim
                    // by another mech is kept.
                    if (blocker != null && blocker != newBlocker && blocker.blockTarget == this)
                    {
                        blocker.blockTarget = null;
                    }
                    blocker = newBlocker;
                    blocker.blockTarget = this;
                }
                else
                {
                    if (blocker != null)
                    {
                        blocker.blockTarget = null;
                    }
                    blocker = null;
                }
            }
        }
    }

    public override void onBattleLogicFrame()
    {
        base.onBattleLogicFrame();

        if (!m_inited)
        {
            return;
        }

        // Eased toward targetRange each logic frame via Util.pushTo until the two match.
        if (m_rangeIndicator && m_rangeIndicator.getRadius() != targetRange)
        {
            m_rangeIndicator.setRadius(Util.pushTo(m_rangeIndicator.getRadius(), targetRange, 2, 1));
        }

        // Runs every logic frame, but addOutLine acts only when readiness changes.
        addOutLine(skillReady());
        // Effects found inactive are released from their fields, and active ones have their
        // rotation and position re-applied each frame.
        if (skillPrepareEffect != null)
        {
            if (skillPrepareEffect.activeSelf)
            {
                skillPrepareEffect.transform.rotation = Quaternion.Euler(-90, 0, 0);
                skillPrepareEffect.transform.localPosition = Vector3.up * unitServlet.height / 2 / unitServlet.m_model.transform.localScale.y + unitServlet.m_model.transform.localPosition;
            }
            else
            {
                skillPrepareEffect = null;
            }
        }
        if (skillReadyParticle != null && skillReadyParticle.activeSelf)
        {
            skillReadyParticle.transform.rotation = Quaternion.Euler(-90, 0, 0);
            skillReadyParticle.transform.localPosition = unitServlet.m_model.transform.localPosition;
        }
        if (skillCastEffect != null)
        {
            if (skillCastEffect.activeSelf)
            {
                skillCastEffect.transform.rotation = Quaternion.Euler(-90, 0, 0);
            }
            else
            {
                skillCastEffect = null;
            }
        }
        if (!isDead && entered)
        {
            m_hpBar.showBar(5);
            if (m_shieldCurrent > 0)
            {
                m_shieldBar.showBar(5);
            }
            if (m_mpBar != null)
            {
                // For example, 60 of 120 MP sets the bar to 0.5.
                float mpPercentage = m_mpCurrent / m_mpMax;
                m_mpBar.setPercent(mpPercentage);
                m_mpBar.showBar(5);
            }
          
            if (mechTag != null)
            {
                mechTag.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// blockTarget is hidden behind this mech, so a tap here serves it too. If it is absent or not
    /// ready, this mech casts when ready; if both are ready, icons for both go to the battle UI; if
    /// only it is ready, it casts. The base tap handling always runs.
    /// </summary>
    public override void onTapped(object sender, System.EventArgs e)
    {
        if (blockTarget == null || !blockTarget.skillReady())
        {
            if (skillReady())
            {
                BattleManager.getInstance().clickCastSkill(this);
            }
        }
        else if(skillReady() && blockTarget.skillReady())
        {
            List<BattleMechServlet> bmsList = new List<BattleMechServlet>();
            bmsList.Add(this);
            bmsList.Add(blockTarget);
            BattleManager.getInstance().getBattleUI().addBlockedMechIcon(bmsList);
        }
        else if(blockTarget.skillReady() && !skillReady())
        {
            BattleManager.getInstance().clickCastSkill(blockTarget);
        }
        base.onTapped(sender, e);
       
    }

    /// <summary>
    /// Last readiness given to addOutLine, so work happens only on a change.
    /// </summary>
    private bool hasOutLine = false;
    /// <summary>
    /// On becoming ready, a "SkillCircle" particle is parented to the unit and played, then
    /// readyCastSkill runs; on losing readiness only the circle is destroyed.
    /// </summary>
    private void addOutLine(bool has)
    {
        if (hasOutLine != has)
        {
            hasOutLine = has;
            if (has)
            {
                if (skillReadyParticle == null)
                {
                    if (skillReadyParticle == null)
                    {
                        ResourceManager.tryFindPrefab("SkillCircle", out skillReadyParticlePrefab);
                    }
                    skillReadyParticle = Instantiate(skillReadyParticlePrefab) as GameObject;
                    skillReadyParticle.transform.parent = unitServlet.transform;
                    skillReadyParticle.transform.localPosition = unitServlet.m_model.transform.localPosition;
                    skillReadyParticle.transform.rotation = Quaternion.EulerAngles(-90, 0, 0);
                    skillReadyParticle.particleSystem.Play(true);
                }
                readyCastSkill();
            }
            else
            {
                if (skillReadyParticle != null)
                {
                    Game79Spawner.Destroy(skillReadyParticle);
                    skillReadyParticle = null;
                }
            }
        }
    }

    /// <summary>
    /// Static, so one prefab reference is shared by all mechs.
    /// </summary>
    private static GameObject skillReadyParticlePrefab;
    private GameObject skillReadyParticle;
    private GameObject skillCastEffect;
    static GameObject skillCastParticlePrefab;
    /// <summary>
    /// Loads the cast prefab once for all mechs, and that prefab must carry a SkillCast component.
    /// BattleManager is notified and the cast sound plays.
    /// </summary>
    public void castSkillEffect()
    {
        if (skillCastParticlePrefab == null)
        {
            ResourceManager.tryFindPrefab("SkillCast", out skillCastParticlePrefab);
        }
        skillCastEffect = Instantiate(skillCastParticlePrefab) as GameObject;
        skillCastEffect.transform.parent = unitServlet.transform;
        skillCastEffect.transform.localPosition = unitServlet.m_model.transform.localPosition;
        skillCastEffect.transform.rotation = Quaternion.EulerAngles(-90, 0, 0);
        skillCastEffect.GetComponent<SkillCast>().cast();
        BattleManager.getInstance().castSkillEffect();
        GameRoot.cameraSound.playAudio(GameRoot.cameraSound.skillCast);
    }

    protected override float getSearchEnemyRange()
    {
        // Range is unlimited in the four listed campaign types and for any faction other than
        // DEFEND. A defender is held to DEFENDE_MECH_SEARCH_RANGE only while at full HP, so taking
        // damage lifts the limit.
        if (BattleManager.getInstance().getCampaignType() == CampaignType.PVP_DUEL_TOWER ||
            BattleManager.getInstance().getCampaignType() == CampaignType.PVP_YUANZHEN ||
            BattleManager.getInstance().getCampaignType() == CampaignType.SOLAR_WAR ||
            BattleManager.getInstance().getCampaignType() == CampaignType.CARGO_SHIP)
        {
            return float.MaxValue;
        }
        if (getTeamFaction() == UnitTeamFaction.DEFEND && m_hpCurrent >= m_hpMax)
        {
            return GameConstants.DEFENDE_MECH_SEARCH_RANGE;
        }
        return float.MaxValue;
    }

    public override void init(BattleUnit unitT)
    {
        base.init(unitT);
        BattleMech bm = unitT as BattleMech;

        addSubWeapon();

        // Created at most once and only for units with an HP bar; the width is HPBarLength times
        // HP_BAR_TOTAL_WIDTH, truncated to an int.
        if (m_mpBar == null && unitServlet.HPBarLength > 0)
        {
            m_mpBar = MPBarNGUI.createMPBar((int)(unitServlet.HPBarLength * GameConstants.HP_BAR_TOTAL_WIDTH));
        }

        // A new tag is made on every init and stays hidden until a logic frame or showStatusBar
        // turns it on.
        mechTag = MechTag.CreateMechTag(GameRoot.screen);
        mechTag.init(bm);
        mechTag.gameObject.SetActive(false);

        if (!unitT.battleData.m_attr_basic._isFlying)
        {
            deadEffect = DeadEffect.DEAD_EXPLOSION_BODY;
        }
        else
        {
            deadEffect = DeadEffect.DEAD_DROP_EXPLOSION;
        }
        unitServlet.setUnitColor(bm.color);
    }
    public UnitBattleOrderType getBattleOrderType()
    {
        return m_BOType;
    }
    public string getSkillName()
    {
        return getAttrAttack()._skillName;
    }
    public string getButtonAvatar()
    {
        return (m_unit as BattleMech).getMainBodyPrefab();
    }
    public long getMechId()
    {
        if (m_unit == null)
        {
            return 0;
        }
        return (long)(m_unit as BattleMech).mechId;
    }

    public bool skillReady()
    {
        // With a max of 100, MP 99 is not ready; 100 or more is, if the mech is also alive, not
        // controlled and not already casting.
        return !isDead && m_mpCurrent >= m_mpMax && !isControlled() && !castingSkill;
    }

    public override UnitCatagory getUnitCatagory()
    {
        return UnitCatagory.MECH;
    }

    protected override void unitActionDead()
    {
        base.unitActionDead();
        Dictionary<string, string> blackPropEffect;
        // With the NengLiangHeXin special effect, every other unit of the same faction that has MP
        // gains 30% of its own max. Nothing here caps it, so a unit with max 200 at 180 becomes
        // 240.
        if (hasSpEffect("NengLiangHeXin", out blackPropEffect))
        {
            List<BattleUnitServlet> allToMeAnother = BattleManager.getInstance().getUnitOfTeamFaction(this.getTeamFaction());
            foreach (BattleUnitServlet buser in allToMeAnother)
            {
                if (buser == this)
                {
                    continue;
                }
                if (buser.m_mpMax > 0)
                {
                    buser.m_mpCurrent += buser.m_mpMax * 0.3f;
                }
            }
        }
        BattleManager.getInstance().shakeCamera(0.4f);
        // Bar and tag are hidden, destroyed and cleared so later frames skip them.
        if (m_mpBar != null)
        {
            m_mpBar.hideBar();
            Destroy(m_mpBar);
            m_mpBar = null;
        }
        if (mechTag != null)
        {
            mechTag.gameObject.SetActive(false);
            Destroy(mechTag);
            mechTag = null;
        }
    }

    public override void showStatusBar(float hpPercent, float shieldPercent)
    {
        base.showStatusBar(hpPercent, shieldPercent);
        if (mechTag != null)
        {
            mechTag.gameObject.SetActive(true);
        }
    }

    public override void hideStatusBar()
    {
        base.hideStatusBar();
        if (m_mpBar != null)
        {
            m_mpBar.hideBar();
        }

        if (mechTag != null)
        {
            mechTag.gameObject.SetActive(false);
        }
    }

    public override TargetFindingStruct getAttackPreference()
    {
        TargetFindingStruct result = base.getAttackPreference();
        result.defendType = getBestAttackBonus();
        return result;
    }

    /// <summary>
    /// 加特林通过主体单位来生成
    /// </summary>
    /// <returns></returns>
    public BattleData buildSimpleAccDataByMainBody()
    {
        // Accessory attack data comes from the mech's own: attackable, base damage and range are
        // copied, the cooldown is halved (2.0 becomes 1.0), and movement is off. damageAdjValue is
        // 0.5 and basic attributes are left at their defaults.
        BattleData bd = new BattleData();
        UnitAttributeAttack attackT = new UnitAttributeAttack();
        UnitAttributeBasic basicT = new UnitAttributeBasic();
        UnitAttributeMove moveT = new UnitAttributeMove();

        attackT._attackable = m_data.m_attr_attack._attackable;
        attackT._bvAttackDamageBasic = m_data.m_attr_attack._bvAttackDamageBasic;
        attackT._bvAttackRange = m_data.m_attr_attack._bvAttackRange;
        attackT._bvAttackCDMax = m_data.m_attr_attack._bvAttackCDMax / 2;

        moveT._movable = false;

        bd.m_attr_attack = attackT;
        bd.m_attr_basic = basicT;
        bd.m_attr_move = moveT;
        bd.damageAdjValue = 0.5f;

        return bd;
    }

    protected virtual void addSubWeapon()
    {
        BattleMech thisBm = m_unit as BattleMech;
        // Only WEAPON_ARM and FLY_PATH accessories are created; those returned as
        // BattleAccessoryServlet join m_children, and a null list adds nothing.
        if (thisBm.battleAccessoryList != null)
        {
            foreach (BattleAccessory bf in thisBm.battleAccessoryList)
            {
                if (bf.type == (int)BattleAccessoryType.WEAPON_ARM || bf.type == (int)BattleAccessoryType.FLY_PATH)
                {
                    BattleAccessoryServlet bas = BattleManager.createAccessory(bf) as BattleAccessoryServlet;
                    if (bas != null)
                    {
                        m_children.Add(bas);
                    }
                }
            }
        }
    }
}
