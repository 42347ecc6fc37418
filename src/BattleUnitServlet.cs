/*
 * Drives one battle unit each logic frame: it chooses a target, attacks, moves along Apex paths,
 * applies timed battle effects and regeneration, and plays a staged death before the unit is
 * destroyed. init() must run before any logic frame, because it loads the unit's data, sets up
 * pathing, shield, bars and shadow, and creates the effect dictionary that most methods read. Each
 * frame, onBattleLogicFrame first turns a pending death into the dead state, then runs target →
 * skill → attack → move unless the unit is controlled, then applies effects. Damage goes through
 * beAttacked, which lets alpha and beta shields intercept it first, then the unit's own shield,
 * then defence and HP. Static counters hand out obstacle mask bits and frame phases that all units
 * share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using TouchScript.Gestures;
using Apex.PathFinding;
using Apex.Steering;
using Apex.WorldGeometry;
using Apex.Units;
using Apex.Steering.Components;



public class BattleUnitServlet : MonoBehaviour, BattleLogicFrameInterface
{
      #region 控制相关
	  /// <summary>
	  /// Shared counter for mech obstacle bits; getNewJJDbmask keeps it in 1..10, so mech masks
	  /// cycle through bits 1 to 10.
	  /// </summary>
	  public static int jjdbmask = 0;
	public static int xbdbmask = 0;
	/// <summary>
	/// The mask with bits 1 through 10 all set, which is every bit getNewJJDbmask can hand out;
	/// soldiers add it to their exception mask so they ignore every mech's obstacle.
	/// </summary>
	public static int JJMC = 2046; //0b11111111110; 

	/// <summary>
	/// Returns the next mech bit in rotation: the counter goes 1,2,…,10, then wraps to 1, so the
	/// results are 1&lt;&lt;1 … 1&lt;&lt;10 and the eleventh mech shares a bit with the first.
	/// </summary>
	private static int getNewJJDbmask()
	{
		if(jjdbmask >= 10) { // allow 10 coteam mechs in scene, not 11!!!
			jjdbmask = 0;
		}
		jjdbmask ++;
		return 1 << jjdbmask;
	}

	/// <summary>
	/// Returns the next soldier bit: the counter runs 1..20 and is shifted by 11, giving
	/// 1&lt;&lt;12 through 1&lt;&lt;31, so soldier bits never overlap the mech bits 1..10.
	/// </summary>
	private static int getNewXBDbmask()
	{
		if(xbdbmask >= 20) { // allow 20 coteam soldier build stand together in maximum
			xbdbmask = 0;
		}
		xbdbmask ++;
		return 1 << (xbdbmask + 11);
	}

	/// <summary>
	/// Shared phase counter; getZton returns 1,2,…,9,0,1,… so units created one after another get
	/// different frame phases.
	/// </summary>
	public static int zton = 0;
	/// <summary>
	/// This unit's phase in 0..9; processMove compares it with the frame count modulo 10 and 20 so
	/// that obstacle refreshes and repaths are spread across frames rather than all units doing
	/// them on the same frame.
	/// </summary>
	public int czton ;

	private static int getZton()
	{
		if(zton == 9) { // allow 10 items in scene.
			zton = 0;
		}
		else{
			zton = zton + 1;
		}
		
		return zton;
	}

    /// <summary>
    /// Processors currently controlling the unit; the list is kept free of duplicates by
    /// setControlByProcesser, and any entry suspends target, skill, attack and move processing.
    /// </summary>
    private List<ProcesserBase> controlList = new List<ProcesserBase>();
    private static float STACK_TIME_LIMIT = 3f;
    private float stackTimer = 0f;
    public UnitServlet unitServlet;
    /// <summary>
    /// When true, doDamage keeps HP at 1 or above so hits cannot kill the unit; OnEnable clears it.
    /// </summary>
    public bool neverDead = false;

    #region BattleUnit
    protected BattleUnit m_unit;
    public BattleUnit getUnit()
    {
        return m_unit;
    }
    #endregion

    /***************************  Atomic Attributes  ************************************/
    #region Status
	public bool m_inited { get; protected set; }
    /// <summary>
    /// Shared switch for all units; init only builds the Apex pathing components while it is true.
    /// </summary>
    public static bool useApex = true;

	[HideInInspector]
	public RangeIndicator m_rangeIndicator;

    public SteerForPathComponent apex_steer;
    protected UnitComponent apex_unit;
    protected SteerableUnitComponent apex_move;
    protected DynamicObstacle apex_dobs;
    protected SteerToAlignWithVelocity apex_velo;
    protected PathOptionsComponent apex_pfo;
    /// <summary>
    /// Apex speed component; init sets its moveSpeed to the unit's maximum speed for movable units.
    /// </summary>
    protected SpeedComponent79 apex_speed79;

    protected HPBarNGUI m_hpBar;
    protected ShieldBarNGUI m_shieldBar;
    protected GameObject m_shadow;

    protected float m_basicEvade = 0f;
    protected float m_basicAccurate = 1f;

    protected List<BattleAccessoryServlet> m_children = new List<BattleAccessoryServlet>();
    public int routeIn = -1;
    public Vector3 ntDestPos;

    public bool enterNow = true;

    /// <summary>
    /// Countdown to the next retarget scan while the unit has a valid target and is not attacking.
    /// </summary>
    protected float findTargetTimer = 0f;
    /// <summary>
    /// Countdown to the next target search while the unit has no valid target.
    /// </summary>
    protected float findTargetTimerNT = 0f;

    [HideInInspector]
    public BattleUnitServlet m_currentTarget;

    /// <summary>
    /// Range passed to showRangeIndicator; it is only stored here.
    /// </summary>
    protected float targetRange;
    protected BattleData m_data;
    /// <summary>
    /// Backing fields for the HP, MP and shield properties; their setters apply the clamping, so
    /// writes should go through the properties.
    /// </summary>
    private float _currHP;
    private float _currMP;
    private float _currSP;
    /// <summary>
    /// Shield added on top of the data's shield maximum; m_shieldMax includes it.
    /// </summary>
    private float _extraShield;
    protected List<BattleEffect> attackEffectList;

    [HideInInspector]
    public float m_bvAttackCDTimer = 0;
    [HideInInspector]
    public float m_bvAttackProcTimer = 0;

    protected BattleTeamServlet m_team;
    [HideInInspector]
    public bool isDead;
    [HideInInspector]
    public bool isCleared = false;

    /// <summary>
    /// HP and shield fractions last sent to the status bars; the bars are redrawn only when a
    /// fraction changes.
    /// </summary>
    private float lastHPPrecent = 1f;
    private float lastShieldPercent = 1f;

    /// <summary>
    /// Counts down from DESTRUCT_DELAY_DEFAULT once the unit is dead; the death visuals are staged
    /// against it, and the unit is destroyed at zero.
    /// </summary>
    protected float deadActionTimer;
    [HideInInspector]
    public bool m_flying = false;
    /// <summary>
    /// Set by isFlying each time it is called; when true the airborne model bobs up and down, when
    /// false it holds still at fly height.
    /// </summary>
    public bool m_float = false;
    /// <summary>
    /// At most one effect per type: addBattleEffect refreshes an existing entry instead of adding a
    /// second. It is null until init runs.
    /// </summary>
    public Dictionary<BattleEffectType, BattleEffect> effectList;
    /// <summary>
    /// When true, setting entered never makes the unit visible or marks it as entered.
    /// </summary>
    public bool hideUnit=false;

    /// <summary>
    /// 单位是否进入视野内
    /// </summary>
    private bool _entered = false;
    public bool entered
    {
        get
        {
            return _entered;
        }
        // The unit's own visibility and flag use value && !hideUnit, but accessories get the raw
        // value, so they can become visible while a hidden parent stays unseen.
        set
        {
            setVisible(value && !hideUnit);
            _entered = value && !hideUnit;
            if(m_children!=null)
                foreach(BattleAccessoryServlet accessory in m_children)
                {
                    accessory.entered = value;
                }
        }
    }

    #endregion

    #region animation

    /// <summary>
    /// Fall speed of the model in a drop-explosion death; it grows by 20 per second each frame.
    /// </summary>
    private float dropSpeed;

    protected float unitScale = 1;
    #endregion

    #region effect
    /// <summary>
    /// Reset each frame by processBattleEffect; true when an effect such as gravity, lock or
    /// tractor is steering the model, which stops the frame from easing the model back to its rest
    /// rotation.
    /// </summary>
    private bool effectControlRotation = false;
    private GameObject precisionGuideLaser = null;
    private GameObject effObjLock = null;
    private GameObject effObjBlind = null;
    private GameObject effObjShock = null;
    private GameObject effObjIncend = null;
    private GameObject effObjInfect = null;
    #endregion

    #region incendiary
    /// <summary>
    /// Time accumulated toward the next incendiary damage tick.
    /// </summary>
    private float incendiaryTimer;
    #endregion incendiary

    #region infect
    private float tractorTimer;
    private float infectTimer;
    #endregion infect

    #region tactor
    /// <summary>
    /// Recomputed each frame by processBattleEffect from LOCK and SHANDIANSKILL1 effects; it counts
    /// as control in isControlled.
    /// </summary>
    public bool stunned;
    #endregion tactor

    /// <summary>
    /// Random phase added to the hover sine so flying units do not bob in step.
    /// </summary>
    private float m_flyTimeRandom = 0;
    /// <summary>
    /// Rest rotation of the model, recorded in doStart; the model eases back to it when no effect
    /// controls rotation.
    /// </summary>
    private Quaternion modelRotation;

    private Forcefield_Mobile shield;

    /// <summary>
    /// Chooses which death sequence unitActionDead and the dead branch of onBattleLogicFrame play.
    /// </summary>
    protected DeadEffect deadEffect = DeadEffect.DEAD_ANIMATION;
     private GameObject healEffect = null;
    /// <summary>
    /// Heal prefab shared by every unit, loaded on first use.
    /// </summary>
    private static GameObject healEffectPrefab;
    #endregion

    #region move
    protected bool moving;
    protected NavMeshPath movePath = new NavMeshPath();
    /// <summary>
    /// Index into movePath; it is declared here but not used in this class.
    /// </summary>
    protected int wayPointIndex = 1;
    #endregion

    #region death
    private GameObject deadEffectFire;
    /// <summary>
    /// Death materials and fire prefabs are static caches, loaded once and shared by every unit.
    /// </summary>
    private static Material destroyMaterial;
    private static GameObject flyFire;
    private static GameObject soldierFire;
    private static GameObject deadFire;
    private static GameObject deadBuildingFire;
    /// <summary>
    /// Set by unitActionDead and consumed on the next frame by processDead, which turns it into
    /// isDead; beAttacked ignores direct hits while it is set.
    /// </summary>
    protected bool readToDead;
    /// <summary>
    /// Elapsed dead time after which isCleared is set, since isCleared turns true when
    /// deadActionTimer drops to DESTRUCT_DELAY_DEFAULT minus this value.
    /// </summary>
    protected float deadCounter;
    #endregion

    #region attack

    protected Vector3 nextWaypoint;

    protected bool attacking;
    public bool castingSkill = false;


    #endregion
    /// <summary>
    /// Weapon type of the killing blow; the DEAD_ANIMATION death checks it to pick burn or
    /// explosion visuals.
    /// </summary>
    protected WeaponType deadWeaponType;
    /***************************  Common Functions  ************************************/
    public bool getControlByProcesser()
    {
        // True while at least one processor holds control of the unit.
        return controlList.Count > 0;
    }
	/// <summary>
	/// 单位是否被控制
	/// </summary>
	/// <returns><c>true</c>, if controlled was ised, <c>false</c> otherwise.</returns>
	public virtual bool isControlled()
	{
		// Both processor control and stun make onBattleLogicFrame skip target, skill, attack and
		// move processing, while effects and regeneration keep running.
		return getControlByProcesser () || stunned;
	}

    public void setControlByProcesser(bool va, ProcesserBase source)
    {
        // Works like a set: adding an existing source or removing an absent one does nothing, so
        // each processor counts once however often it calls.
        bool alreadyIn = controlList.Contains(source);
        if (va)
        {
            if (!alreadyIn)
            {
                controlList.Add(source);
            }
        }else if(alreadyIn){
            controlList.Remove(source);
        }
    }

    public float m_mpCurrent
    {
        get
        {
            return _currMP;
        }
        set
        {
            // MP is clamped to the range 0..m_mpMax.
            if (value > m_mpMax)
            {
                _currMP = m_mpMax;
            }
            else if (value < 0f)
            {
                _currMP = 0f;
            }
            else
            {
                _currMP = value;
            }
        }
    }
    public float m_hpCurrent
    {
        get
        {
            return _currHP;
        }
        set
        {
            // HP is only clamped above; it may go to zero or below, and beAttackedDirect treats <=
            // 0 as death.
            if (value > m_hpMax)
            {
                _currHP = m_hpMax;
            }
            else
            {
                _currHP = value;
            }
        }
    }
    public float m_shieldCurrent
    {
        get
        {
            return _currSP;
        }
        set
        {
            // Shield is only capped at m_shieldMax, which includes the extra shield.
            if (value > m_shieldMax)
                _currSP = m_shieldMax;
            else
                _currSP = value;
        }
    }

    public float m_hpMax
    {
        get
        {
            return m_data.m_attr_basic._hpMax;
        }
    }

    public float m_mpMax
    {
        get
        {
            return m_data.m_attr_basic._mpMax;
        }
    }

    public float m_shieldMax
    {
        get
        {
            return m_data.m_attr_basic._shieldMax+_extraShield;
        }
    }

    /// <summary>
    /// 设置额外护盾,在原护盾值的基础上再增加护盾
    /// </summary>
    /// <param name="value"></param>
    public void setExtraShield(float value)
    {
        // A negative value clears the extra shield rather than storing it.
        if (value < 0)
            _extraShield = 0;
        else
            _extraShield = value;
        //刷新护盾值...
        m_shieldCurrent = _currSP;
    }

    /// <summary>
    /// 增量护盾的变化,这里实现不同于setExtraShield,可降低额外护盾
    /// </summary>
    /// <param name="value"></param>
    public void changeExtraShield(float value)
    {
        // A zero change does nothing. Increases keep the current shield as it is, while decreases
        // keep the fraction of the shield that is filled.
        if(value>0)
            setExtraShield(_extraShield + value);
        else if (value < 0)
        {
            // Example: base max 100, extra 50, current 75 gives 0.5; after a change of -50 the max
            // is 100 and the current becomes 50.
            float temp = m_shieldCurrent / m_shieldMax;
            setExtraShield(_extraShield + value);
            m_shieldCurrent = m_shieldMax * temp;
        }
    }

    /// <summary>
    /// 获取附加值
    /// </summary>
    /// <returns></returns>
    public float getExtraShield()
    {
        return _extraShield;
    }

    /// <summary>
    /// 单位是否在飞行状态
    /// </summary>
    /// <returns></returns>
    public bool isFlying()
    {
        // Besides answering, this sets m_float: tractor lifts the unit with hovering; gravity wave
        // or bomb lift it without hovering; otherwise it hovers if its own data says it flies.
        BattleEffect eff;
        if (effectList.TryGetValue(BattleEffectType.TRACTOR, out eff) && eff.isAvailable())
        {
            m_float = true;
            return true;
        }
        if (effectList.TryGetValue(BattleEffectType.GRAVITY_WAVE, out eff) && eff.isAvailable())
        {
            m_float = false;
            return true;
        }
        if (effectList.TryGetValue(BattleEffectType.GRAVITY_BOMB, out eff) && eff.isAvailable())
        {
            m_float = false;
            return true;
        }
        m_float = true;
        return m_flying;
    }

    private void OnEnable()
    {
        // Reset for a pooled object being re-enabled; init sets m_inited again.
        m_inited = false;
        // Goes through the entered setter, so the unit is moved to the unseen layer until it
        // enters.
        entered = false;
        neverDead = false;
        // Tap and long-press gestures are reused if present and added otherwise; OnDisable removes
        // them, so each enable subscribes exactly once.
        TapGesture tapComp = GetComponent<TapGesture>();
        if (tapComp == null)
        {
            tapComp = this.gameObject.AddComponent<TapGesture>();
        }
        tapComp.Tapped += new EventHandler<EventArgs>(onTapped);
        LongPressGesture longPressComp = GetComponent<LongPressGesture>();
        if (longPressComp == null)
            longPressComp = this.gameObject.AddComponent<LongPressGesture>();
        longPressComp.LongPressed += onLongPressed;
        unitServlet = GetComponent<UnitServlet>();
        // Requires a UnitServlet on the same object; passing null appears to restore the unit's
        // normal material after a death swapped it.
        unitServlet.changeMaterial(null);
    }


    protected virtual void OnDisable()
    {
        // Unsubscribes and destroys what OnEnable, init and createShield attached, so a pooled
        // object does not carry the old gestures, shield, shadow, bars or fire into its next use.
        TapGesture temp = GetComponent<TapGesture>();
		if (temp) {
			temp.Tapped -= new EventHandler<EventArgs> (onTapped);
			Destroy (temp);
		}
        LongPressGesture temp2 = GetComponent<LongPressGesture>();
		if (temp2) {
			temp2.LongPressed-=onLongPressed;
			Destroy (temp2);
		}
        if (shield != null)
        {
            temp = shield.gameObject.GetComponent<TapGesture>();
            if (temp)
            {
                temp.Tapped -= new EventHandler<EventArgs>(onTapped);
                Destroy(temp);
            }
            Game79Spawner.Destroy(shield.gameObject);
        }
        shield = null;
        Game79Spawner.Destroy(m_shadow);
        m_shadow = null;
        if (m_hpBar != null)
        {
            Destroy(m_hpBar.gameObject);
            m_hpBar = null;
        }
        if (m_shieldBar != null)
        {
            Destroy(m_shieldBar.gameObject);
            m_shieldBar = null;
        }
        if (m_rangeIndicator != null)
        {
            Game79Spawner.Destroy(m_rangeIndicator.gameObject);
            m_rangeIndicator = null;
        }
        if (deadEffectFire != null)
        {
            Destroy(deadEffectFire);
            deadEffectFire = null;
        }
        // Removes this component itself after cleanup.
        Destroy(this);
    }

    //add for conflict with camera operations.
    protected virtual void onLongPressed(object sender, System.EventArgs e)
    {
    }

    public virtual void onTapped(object sender, EventArgs e)
    {
        // Taps on neutral units are ignored; the rest are passed to the battle manager.
        if (getTeamFaction() != UnitTeamFaction.NEUTRAL)
            BattleManager.getInstance().tapCallback(sender, e);
    }

    public virtual void onBattleLogicFrame()
    {
        // Runs first so that a death flagged during the previous frame turns into isDead before
        // anything else runs this frame.
        processDead();
        float deltaTime = BattleManager.getInstance().getDeltaTime();
        if (isDead)
        {
            deadActionTimer -= deltaTime;
            // isCleared becomes true once the unit has been dead for deadCounter seconds of timer
            // time.
            if (deadActionTimer <= GameConstants.DESTRUCT_DELAY_DEFAULT - deadCounter)
            {
                isCleared = true;
            }
            // After the first dead frame, the collider is disabled and the obstacle cell updated
            // once, so pathing stops treating the corpse as blocking.
            if (deadActionTimer < GameConstants.DESTRUCT_DELAY_DEFAULT && apex_dobs != null)
            {
                SphereCollider sphere = GetComponent<SphereCollider>();
                if (sphere.enabled)
                {
                    sphere.enabled = false;
                    apex_dobs.updateCell79();
                }
            }
            // When the timer reaches zero, the unit is marked uninitialised and destroyed at the
            // end of the frame.
            if (deadActionTimer <= 0)
            {
                m_inited = false;
                StartCoroutine(selfDestruct());
            }
            else if (deadEffect == DeadEffect.DEAD_DROP_EXPLOSION)
            {
                Transform model = unitServlet.m_model.transform;
                if (model.position.y > 0)
                {
                    // The fall speeds up by 20 per second each second; the model also spins at
                    // 90°/s on Y and 45°/s on Z while it drops.
                    dropSpeed += deltaTime * 20f;
                    model.position += Vector3.down * (deltaTime * dropSpeed);
                    transform.rotation *= Quaternion.Euler(0, deltaTime * 90f, deltaTime * 45f);
                    // The ground effect spawns only in the frame the model first reaches y <= 0,
                    // because later frames take the sinking branch below.
                    if (model.position.y <= 0 && unitServlet.m_deadEffect)
                    {
                        Game79Spawner.Spawn(unitServlet.m_deadEffect, model.position, Quaternion.identity);
                    }
                }
                else if (deadActionTimer < GameConstants.DESTRUCT_DELAY_DEFAULT - 4f)
                {
                    unitServlet.transform.position += Vector3.down * (deltaTime * 2.5f);
                }
            }
            else if (deadEffect == DeadEffect.DEAD_ANIMATION)
            {
                // Animated deaths sink only after three seconds, leaving time for the death
                // animation.
                if (deadActionTimer < GameConstants.DESTRUCT_DELAY_DEFAULT - 3f)
                {
                    unitServlet.transform.position += Vector3.down * (deltaTime * 2.5f);
                }
            }
            else if (deadActionTimer < GameConstants.DESTRUCT_DELAY_DEFAULT)
            {
                // Any other death type starts sinking from the second dead frame.
                unitServlet.transform.position += Vector3.down * (deltaTime * 2.5f);
            }

            // Effect visuals that follow the unit are removed at once on death rather than left in
            // mid-air.
            if (precisionGuideLaser != null)
            {
                Game79Spawner.Destroy(precisionGuideLaser);
                precisionGuideLaser = null;
            }
            if (effObjIncend != null)
            {
                Game79Spawner.Destroy(effObjIncend);
                effObjIncend = null;
            }
            if (effObjInfect != null)
            {
                Game79Spawner.Destroy(effObjInfect);
                effObjInfect = null;
            }
            return;
        }

        if (!isControlled())
        {
            // Target comes first because attack and move both use m_currentTarget.
            processTarget();
            processSkill();
            processAttack();
            processMove();
        }

        if (isFlying())
        {
            if (unitServlet.m_model)
            {
                Vector3 localPos = unitServlet.m_model.transform.localPosition;
                // Hover is a sine with amplitude 0.3 and a period of 2 seconds, phase-shifted per
                // unit; the model moves toward fly height at up to 10 units per second.
                float hover = m_float ? Mathf.Sin((Time.time + m_flyTimeRandom) * Mathf.PI) * 0.3f : 0f;
                Vector3 flyPos = new Vector3(localPos.x, GameConstants.DEFAULT_FLY_HEIGHT + hover, localPos.z);
                unitServlet.m_model.transform.localPosition = Vector3.MoveTowards(localPos, flyPos, 10f * deltaTime);
            }
        }
        else if (unitServlet.m_model)
        {
            // A grounded model snaps straight back to zero local offset, with no easing.
            unitServlet.m_model.transform.localPosition = Vector3.zero;
        }

        if (!effectControlRotation)
        {
            // Eases the model back to its rest rotation at 180° per second whenever no effect is
            // rotating it.
            unitServlet.m_model.transform.localRotation = Quaternion.RotateTowards(unitServlet.m_model.transform.localRotation, modelRotation, 180f * deltaTime);
        }

        // Effects are processed after attack and move, so stun and the other flags they set take
        // effect on the next frame.
        processBattleEffect();
        reganHealth();
        regenMana();

        if (entered)
        {
            if (m_hpBar)
            {
                float hpPercent = m_hpCurrent / m_hpMax;
                // With no shield capacity the shield fraction is 0, so there is no divide by zero.
                float shieldPercent = m_shieldMax > 0 ? m_shieldCurrent / m_shieldMax : 0f;
                // The bars are redrawn only when the HP or shield fraction changes, so a unit that
                // is not taking damage does not redraw them.
                if (hpPercent != lastHPPrecent || shieldPercent != lastShieldPercent)
                {
                    showStatusBar(hpPercent, shieldPercent);
                    lastHPPrecent = hpPercent;
                    lastShieldPercent = shieldPercent;
                }
            }
        }
        else
        {
            hideStatusBar();
        }

        // Accessories tick after their parent so that they see this frame's state.
        foreach (BattleAccessoryServlet accessory in m_children)
        {
            accessory.onBattleLogicFrame();
        }
    }

    void Start()
    {
        doStart();
    }

    protected virtual void doStart()
    {
        // Uses Unity's audio component shortcut; the source is added only once, with volume scaled
        // by the unit's setting and the global sound volume.
        if (audio == null)
        {
            gameObject.AddComponent<AudioSource>();
            audio.playOnAwake = true;
            audio.rolloffMode = AudioRolloffMode.Linear;
            audio.volume = unitServlet.audioVolumn * GameRoot.cameraSound.soundVolume;
		}
        audio.Stop();
        audio.mute = false;
        // Records the model's rest rotation, which onBattleLogicFrame eases back to after effects.
        modelRotation = unitServlet.m_model.transform.localRotation;
    }

    /// <summary>
    /// Must run before any logic frame: it fills m_data, the HP/shield/MP values, the pathing
    /// components, the bars and effectList, and sets m_inited only at the very end.
    /// </summary>
    public virtual void init(BattleUnit unitT)
	{
		czton = getZton ();

        m_unit = unitT;

        if (unitT is BattleMech)
        {
            // Mechs fight with the data of their main body.
            unitT.battleData = (unitT as BattleMech).getMainBodyData();
        }
        m_data = unitT.getData(0);

		incendiaryTimer = 0;
		findTargetTimer = 0;
        findTargetTimerNT = 0;

        // Runs before the HP bar is created so that m_shieldMax is known when the bar decides
        // whether to hide the shield bar.
        setBasicAttrs();

        // The unit's stored position is used only when the object has no position yet, so a
        // position set earlier is kept.
        if (transform.localPosition == Vector3.zero)
        {
            transform.localPosition = new Vector3(unitT.positionX, unitT.positionY, unitT.positionZ);
        }
        if (m_data.m_attr_move._movable && !useApex)
        {
            Debug.Log("function removed , use apex instead");
        }

        apex_speed79 = this.GetComponent<SpeedComponent79>();
        if (useApex)
        {
            SphereCollider collider = GetComponent<SphereCollider>();
            if (collider == null)
                collider = gameObject.AddComponent<SphereCollider>();            


            // Apex components are reused if already present, which is the usual case for pooled
            // objects.
            apex_dobs = GetComponent<DynamicObstacle>();
            apex_steer = GetComponent<SteerForPathComponent>();
            apex_unit = GetComponent<UnitComponent>();
            apex_move = GetComponent<SteerableUnitComponent>();
            apex_velo = GetComponent<SteerToAlignWithVelocity>();
            apex_pfo = GetComponent<PathOptionsComponent>();
            if (m_data.m_attr_move._movable)
            {
                if (apex_speed79 == null) {
					apex_speed79 = gameObject.AddComponent<SpeedComponent79> ();
				}
				apex_speed79.moveSpeed = getAttrMove()._speedMax;

                if (apex_move== null)
                    apex_move = gameObject.AddComponent<SteerableUnitComponent>();
                if (apex_pfo == null)
                    apex_pfo = gameObject.AddComponent<PathOptionsComponent>();
                if (apex_unit == null)
                { 
                    apex_unit = gameObject.AddComponent<UnitComponent>();
                }
                
                apex_unit.radius = unitServlet.radius ;
                apex_unit.attackRange = getAttrAttack()._bvAttackRange ;

                if (apex_velo == null)
                    apex_velo = gameObject.AddComponent<SteerToAlignWithVelocity>();
                if (apex_steer == null)
                    apex_steer = gameObject.AddComponent<SteerForPathComponent>();
                // Mask bits are assigned only when the obstacle component is first added, so a
                // reused object keeps the bit it got the first time.
                if (apex_dobs == null)
                {
                    apex_dobs = gameObject.AddComponent<DynamicObstacle>();
                    int selfmask = 0;
                    // A mech's obstacle ignores only its own bit. A soldier's obstacle ignores
                    // every mech bit plus its own. Other categories get 0. The same bit is stored
                    // as the unit's pathing attributes.
                    if(getUnitCatagory() == UnitCatagory.MECH){
						selfmask = getNewJJDbmask();
                        apex_dobs.exceptionsMask = selfmask;
					}else if(getUnitCatagory() == UnitCatagory.SOLDIER){
						selfmask = getNewXBDbmask();
                        apex_dobs.exceptionsMask = JJMC + selfmask;
					}
                    apex_unit.attributes = selfmask;

                    apex_dobs.updateMode = DynamicObstacle.UpdateMode.OnRequest;
                    apex_dobs.velocityPredictionFactor = 0;
                    apex_dobs.causesReplanning = false;
                    // The collider centre is raised by 0.45 × radius, plus the fly height for
                    // flying units, to match the model.
                    collider.center = new Vector3(0, 0.45f, 0) * unitServlet.radius; //to adjust AC
                    //飞行单位网格设置
                    if (getAttrBasic()._isFlying)
                    {
                        collider.center += new Vector3(0, GameConstants.DEFAULT_FLY_HEIGHT, 0);
                    }
                }
                collider.radius = unitServlet.radius;
                collider.enabled = true;
                apex_pfo.allowCornerCutting = true;
                apex_pfo.navigateToNearestIfBlocked = true;
                // Automatic replanning is off; processMove calls repath79 on a fixed frame
                // schedule instead.
                apex_pfo.replanMode = Apex.PathFinding.ReplanMode.NoReplan;
				apex_speed79.enabled = true;
                apex_velo.enabled = true;
                apex_pfo.enabled = true;
                apex_steer.enabled = true;
                apex_move.enabled = true;
            }
            else
            {
                // Units that cannot move still become dynamic obstacles, with an empty exception
                // mask so they block everyone.
                if (apex_dobs == null)
                {
                    apex_dobs = gameObject.AddComponent<DynamicObstacle>();
                }
                collider.radius = unitServlet.radius;
                apex_dobs.updateMode = DynamicObstacle.UpdateMode.OnRequest;
                apex_dobs.causesReplanning = false;
                apex_dobs.velocityPredictionFactor = 0;
                apex_dobs.exceptionsMask = 0;
            }
            if (apex_dobs != null)
            {
                // Writes the unit's footprint into the grid right away so other units path around
                // it from the first frame.
                apex_dobs.updateCell79();
            }
            // A random integer is used as the hover phase offset.
            m_flyTimeRandom = BattleManager.getInstance().getRandomInt();
            unitServlet.showFootstep(true);
        }
        transform.localScale = Vector3.one;
        m_currentTarget = null;
        isDead = false;
        isCleared = false;
        attacking = false;
        stunned = false;
        if (!useApex)
        {
            Debug.Log("function removed , use apex instead");
        }
        // Only units with a positive radius get a shield bubble.
        if (unitServlet.radius > 0)
        {
            createShield();
        }
        if (unitServlet.HPBarLength > 0)
        {
            m_hpBar = HPBarNGUI.createHPBar((int)(unitServlet.HPBarLength * GameConstants.HP_BAR_TOTAL_WIDTH));
            m_shieldBar = ShieldBarNGUI.createShieldBar((int)(unitServlet.HPBarLength * GameConstants.HP_BAR_TOTAL_WIDTH));
            // The shield bar starts hidden when the unit's shield capacity is below 1.
            if (m_shieldMax < 1f)
                m_shieldBar.hideBar();
        }
        if (unitServlet.shadowRadius > 0)
        {
            // Buildings use a different shadow prefab, pushed forward by 0.2 × shadowRadius; the
            // shadow is laid flat and scaled to 2.8 × shadowRadius × unitScale.
            if (getUnitCatagory() == UnitCatagory.BUILDING)
            {
                GameObject shadowPrefab = ResourceManager.loadPrefab("Shadow");
                m_shadow = Game79Spawner.Spawn(shadowPrefab);
                m_shadow.transform.parent = this.transform;
				m_shadow.transform.localPosition = new Vector3 (0, 0.15f, unitServlet.shadowRadius*0.2f);
			}
			else
            {
                GameObject shadowPrefab = ResourceManager.loadPrefab("SimpleShadow");
                m_shadow = Game79Spawner.Spawn(shadowPrefab);
				m_shadow.transform.parent = this.transform;
				m_shadow.transform.localPosition = new Vector3 (0, 0.15f, 0);
			}
			m_shadow.transform.localEulerAngles = new Vector3 (90, 0, 0);
            m_shadow.transform.localScale = Vector3.one * unitServlet.shadowRadius * 2.8f * unitScale;
        }
        // Created last in init, so effect lookups anywhere else need init to have run first.
        effectList = new Dictionary<BattleEffectType, BattleEffect>();
        attackEffectList = new List<BattleEffect>();
        m_inited = true;
    }

    private void createShield()
    {
        // A shield already in the hierarchy is reused; a new one is spawned only when none is
        // found.
        if (shield == null)
        {
            shield = GetComponentInChildren<Forcefield_Mobile>();
        }
        if (shield == null)
        {
            string prefabAddr = "SphereShield";
            // Units wider than radius 10 get the big shield prefab.
            if (unitServlet.radius > 10)
            {
                prefabAddr = "SphereShieldBig";
            }
            GameObject con ;
            ResourceManager.tryFindPrefab(prefabAddr,out con);
            shield = Game79Spawner.Spawn(con).GetComponent<Forcefield_Mobile>();
            shield.transform.parent = transform;
            shield.transform.localPosition = new Vector3(unitServlet.m_model.transform.localPosition.x, unitServlet.m_model.transform.localPosition.y + unitServlet.shieldY, unitServlet.m_model.transform.localPosition.z);
            // Scaled to the unit's diameter and kept inactive until shieldBeHitFrom shows it on a
            // hit.
            shield.transform.localScale = new Vector3(unitServlet.radius * 2, unitServlet.radius * 2, unitServlet.radius * 2);
            shield.gameObject.SetActive(false);
            TapGesture eventsT = shield.gameObject.AddComponent<TapGesture>();
            // Taps on the bubble count as taps on the unit.
            eventsT.Tapped += onTapped;
        }
    }

    /// <summary>
    /// The parameter is a world position used as the ray origin. The ray is cast toward the unit's
    /// target point and stops after 50 units.
    /// </summary>
    private Vector3 shieldBeHitFrom(Vector3 sourceDirection)
    {
        if (shield ) {
			shield.gameObject.SetActive (true);

			// calc the point where ray cross the shield
			Vector3 target = getTargetPoint ();
			RaycastHit rh1;
			Collider collider = shield.GetComponentInChildren<Collider> ();
			collider.enabled = true;
			Ray ray = new Ray (sourceDirection, target - sourceDirection);
			if (collider.Raycast (ray, out rh1, 50f)) {
				Vector3 nearestPoint = rh1.point;
				// On a hit the bubble stays active with its collider on, and a ripple plays at the
				// point where the ray meets the shield.
				shield.OnHit(nearestPoint, 0.7f);
				return nearestPoint;
			} else {
				// On a miss the bubble is hidden again and the impact point falls back to the
				// model's position.
				collider.enabled = false;
				shield.gameObject.SetActive(false);
			}


		}
		return unitServlet.m_model.transform.position;
    }

    public UnitAttributeBasic getAttrBasic()
    {
        return m_data.m_attr_basic;
    }

    public UnitAttributeMove getAttrMove()
    {
        return m_data.m_attr_move;
    }

    public UnitAttributeAttack getAttrAttack()
    {
        return m_data.m_attr_attack;
    }

    protected virtual void switchBattleData(int index = 0)
    {
    }

    protected virtual void Update()
    {
        if (m_hpBar != null && entered)
        {
            m_hpBar.moveBar(unitServlet.getHPBarPositionOnUI());
            if (m_shieldBar != null)
            {
                m_shieldBar.moveBar(unitServlet.getHPBarPositionOnUI());
            }
        }
    }

    public bool hasShield()
    {
        return m_shieldCurrent > 0;
    }

    public Vector3 getTargetPoint()
    {
        // Aim point: the model's position raised by half the unit's height.
        return unitServlet.m_model.transform.position + new Vector3(0,unitServlet.height/2,0);
    }

	/// <summary>
	/// Resolves one hit in order: invulnerability, an attack of zero or less, the hit roll, the
	/// armour bonus, shield absorption, defence, then HP loss.
	/// </summary>
	protected virtual void doDamage(DamageStruct ds)
    {
        BattleEffect effect;
        if (effectList.TryGetValue(BattleEffectType.INVULNERABLE, out effect) && effect.isAvailable())
        {
            return;
        }
        if (ds.attackBasic <= 0)
        {
            return;
        }

        // step 1 : determine whether really attacked.
        // get accuracy and evade rate.
        float hitRate = 1;           
        // mutiple hitrate with accuracy
        hitRate *= ds.accurate;
        // multiple with targetEvaluate
        hitRate *= (1 - getEvade());
        // Example: accuracy 0.8 with evade 0 gives a hit rate of 0.8; a random roll above 80
        // misses.
        if (hitRate <= 0)
        {
            return;
        }
        // check rand
        if (hitRate < 1)
        {
            if (BattleManager.getInstance().getRandomInt() > (hitRate * 100))
            {
                return;
            }
        }


        // step 2 : calc damage rate



        float damageRate = ds.damageRate;
        //shock effect
        damageRate *= BattleMiscUtil.getCurrentDamagerRate();
        //damage vs armor type
        UnitDefendType tdt = getData().m_attr_basic._defendType;
        // The armour bonuses are percentages: a bonus of 50 against heavy armour multiplies the
        // damage rate by 1.5.
        if(tdt == UnitDefendType.HEAVY_ARMOR)
        {
            damageRate *= (1 + ds.damageBonusVsHeavyArmor / 100);
        }
        else if (tdt == UnitDefendType.MEDIUM_ARMOR)
        {
            damageRate *= (1 + ds.damageBonusVsMediumArmor / 100);
        }
        else if (tdt == UnitDefendType.LIGHT_ARMOR)
        {
            damageRate *= (1 + ds.damageBonusVsLightArmor / 100);
        }

        // step 3 : decrease hp.

        bool ignoreShield = ds.ignoreShield;
        bool ignoreDefence = ds.ignoreDefence;
        float basicAttack = ds.attackBasic;
        // filter shield attribute!
        if (m_shieldCurrent > 0 && !ignoreShield)
        {
            float shieldDamageValue = basicAttack * damageRate;
            if(shieldDamageValue > m_shieldCurrent)
            {
				float remain = (shieldDamageValue - m_shieldCurrent) / shieldDamageValue;
				damageRate *= remain;
				m_shieldCurrent = 0;
            }
            else
            {
                // A hit the shield fully absorbs never touches HP.
                m_shieldCurrent -= shieldDamageValue;
                return;
            }
        }



        float defend;
        if (ignoreDefence)
        {
            defend = 0;
        }
        else
        {
            defend = getDefend();
        }

        // Defence is subtracted before the rate is applied, and the result never drops below 1, so
        // a hit that gets through always costs at least damageRate HP.
        float damage = basicAttack - defend;
        if (damage < 1)
        {
            damage = 1;
        }
        m_hpCurrent -= damage * damageRate;
        if (neverDead && m_hpCurrent < 1)
            m_hpCurrent = 1;


    }

    /// <summary>
    /// Returns the world point where the hit visibly lands. An alpha shield around the unit or a
    /// beta shield on the line of fire absorbs the whole hit, including any splash.
    /// </summary>
    public virtual Vector3 beAttacked(DamageStruct ds, Vector3 sourcePos)
    {
        Vector3 targetPointByAlphaShield = Vector3.zero;

        //Alpha shield has first priority
        AlphaShield alphaShield;
        //if location of self is within the alpha shield , only alpha shield will end the whole procedure.
        if (BattleManager.getInstance().insideAlphaShield(this.transform.position, getTeamFaction(), out alphaShield))
        {
            // A shield that surrounds the unit takes the whole hit, so the unit's own shield and
            // HP are not touched.
            BattleShieldUtil.hitShield(alphaShield, sourcePos, (this.getTargetPoint() - sourcePos), out targetPointByAlphaShield, 999999f);
            alphaShield.onHit(targetPointByAlphaShield, ds);
            return targetPointByAlphaShield;
        }
        else
        {
            BetaShield beta;
            if (BattleManager.getInstance().checkCrossBetaShield(sourcePos, this.getTargetPoint(), getTeamFaction(), out beta, out targetPointByAlphaShield))
            {
                beta.onHit(targetPointByAlphaShield, ds);
                return targetPointByAlphaShield;
            }
        }

        // Direct damage is skipped for a dead or dying unit, but splash below still spreads from
        // its position.
        if (!isDead && !readToDead)
        {

            beAttackedDirect(ds);
            if (hasShield())
            {
                targetPointByAlphaShield = shieldBeHitFrom(sourcePos);
            }
            else
            {
                Vector3 targetPoint = getTargetPoint();
                // With no shield up, the impact point sits radius/3 from the aim point toward the
                // source.
                targetPointByAlphaShield = (sourcePos - targetPoint).normalized * unitServlet.radius / 3 + targetPoint;
            }
        }
        // Splash damage falls off linearly with distance. Example: attack 100, decay 0.5, range
        // 10, target 4 away gives 100 − 0.5×100×4/10 = 80. Each splashed unit then goes through
        // the full beAttacked path, with this unit's position as the source.
        if(ds.splashRange > 0)
        {
            List<BattleUnitServlet> unitList = BattleManager.getInstance().getUnitsInRange(getTeamFaction(), getPosition(), ds.splashRange, UnitCatagory.NONE, AttackType.BOTH);
            foreach(BattleUnitServlet target in unitList)
            {
                if (ReferenceEquals(target, this))
                    continue;
                if (!target.meetAttackType(ds.attackType))
                    continue;
                Vector2 targetPos = this.getPosition();
                Vector2 targetPos1 = target.getPosition();
                float distance = Vector2.Distance(targetPos, targetPos1);
                float decay = ds.splashDecay * ds.attackBasic * distance / ds.splashRange;
                float realCost = ds.attackBasic - decay;
                DamageStruct newDs = new DamageStruct();
                newDs.weaponType = ds.weaponType;
                newDs.easyInit(realCost);
                target.beAttacked(newDs, this.transform.position);
            }

        }
		return targetPointByAlphaShield;

    }

    /// <summary>
    /// Applies the hit without shield interception or impact visuals. Incendiary ticks use it too.
    /// An HP of zero or less starts the death sequence.
    /// </summary>
    public void beAttackedDirect(DamageStruct ds)
    {
        doDamage(ds);
        if (m_hpCurrent <= 0)
        {
            deadWeaponType = ds.weaponType;
            unitActionDead();
        }
    }

    public void beHealed(float healValue, float splashRange, float splashDecay, bool effect = false)
    {
        if (!isDead)
        {
            // Dead units are not healed, but the splash below still spreads from them.
            m_hpCurrent += healValue;
            if (m_hpCurrent > getAttrBasic()._hpMax)
            {
                m_hpCurrent = getAttrBasic()._hpMax;
            }
        }
        if (splashRange > 0)
        {
            List<BattleUnitServlet> unitList = BattleManager.getInstance().getUnitsInRange(getTeamFaction(), getPosition(), splashRange, UnitCatagory.NONE, AttackType.BOTH);
            foreach (BattleUnitServlet target in unitList)
            {
                if (ReferenceEquals(target, this))
                    continue;
                Vector2 targetPos = this.getPosition();
                Vector2 targetPos1 = target.getPosition();
                float distance = Vector2.Distance(targetPos, targetPos1);
                // Example: heal 100, decay 0.5, range 10, ally 6 away gives 100 − 30 = 70. Splash
                // heals pass range 0, so they do not chain further.
                float decay = splashDecay * healValue * distance / splashRange;
                float realCost = healValue - decay;
                target.beHealed(realCost, 0, 0, false);
            }

        }
        if (effect)
        {
            if (healEffect != null)
            {
                // A pooled heal effect that has been deactivated is treated as gone and a new one
                // is spawned; an active one is reused.
                if (healEffect.activeSelf == false)
                {
                    healEffect = null;
                }
            }
            if (healEffect == null)
            {
                if (healEffectPrefab == null)
                {
                    healEffectPrefab = ResourceManager.getPrefab("HealEffect");
                }
                healEffect = Game79Spawner.Spawn(healEffectPrefab);
                healEffect.transform.parent = gameObject.transform;
                healEffect.transform.localPosition = Vector3.up * 2f;
                healEffect.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
            }
        }
    }

    public void addMP(float addValue, bool effect = false)
    {
        if (!isDead)
        {
            m_mpCurrent += addValue;
        }
        if (effect)
        {
            // A two-second ADDMP effect is used only as a visual cue; the MP itself has already
            // been added above.
            BattleEffect eff = BattleEffect.getEffectByType(Vector3.zero, 0, 2f, BattleEffectType.ADDMP, 1f, 1f);
            addBattleEffect(eff);
        }
    }

    public bool meetAttackType(AttackType attackType)
    {
        return BattleTargetFindingUtil.meetAttackType(attackType, this);
    }
    public bool meetBodyType(UnitBodyType bodyType)
    {
        // BOTH matches any body type.
        if (bodyType == UnitBodyType.BOTH)
        {
            return true;
        }
        return getAttrBasic()._bodyType == bodyType;
    }


    /***************************  Target  ************************************/
    protected virtual bool targetValid(BattleUnitServlet target)
    {
        // A target must exist, be alive, be on another faction and be hittable by this unit's
        // attack type.
        return target != null && !target.isDead && target.getTeamFaction() != getTeamFaction() && target.meetAttackType((AttackType)getAttrAttack()._attackType);
    }

    /// <summary>
    /// Order of priority: the battle manager's locked target; if the current target is invalid, a
    /// timed search; while idle, a slower periodic rescan.
    /// </summary>
    protected virtual void processTarget()
    {
        bool updated = false;

        BattleUnitServlet temp = BattleManager.getInstance().lockedTarget;

        // check locked
        if (targetValid(temp))
        {
            updated = m_currentTarget != temp;
            m_currentTarget = temp;
        }
        else if (!targetValid(m_currentTarget))
        {
            // Losing a target zeroes the search timer so that the new search runs in this same
            // frame.
            updated = m_currentTarget != null;
            if(updated)
                findTargetTimerNT = 0;
            m_currentTarget = null;    
            findTargetTimerNT -= BattleManager.getInstance().getDeltaTime();
            if (findTargetTimerNT <= 0)
            {
                findTargetTimerNT = GameConstants.FIND_ENEMY_CD_NO_TARGET;
                temp = BattleManager.getInstance().getTarget(getAttackPreference(),this);
                if (targetValid(temp))
                {
                    updated = m_currentTarget != temp;
                    m_currentTarget = temp;
                }
            }
        }else if (!attacking) { // when a single isn't player controlled ..
            findTargetTimer -= BattleManager.getInstance().getDeltaTime();
            if (findTargetTimer <= 0)
            {
                findTargetTimer = GameConstants.FIND_ENEMY_CD;

                temp = BattleManager.getInstance().getTarget(getAttackPreference(), this);
                if (targetValid(temp))
                {
                    updated = m_currentTarget != temp;
                    m_currentTarget = temp;
                }
            }
        }
        // Switching targets cancels the attack in progress.
        if (updated)
        {
            if (attacking)
            {
                stopAttack();
            }
        }
    }

	protected virtual float getSearchEnemyRange()
	{
		// No distance limit by default; getAttackPreference passes this as the search radius.
		return float.MaxValue;
	}

    /// <summary>
    /// Refreshes the unit's obstacle cell at its stopping place and plays the idle animation.
    /// </summary>
    public void stopMove() {
        if (apex_dobs != null) {
            apex_dobs.updateCell79();
        }
        unitServlet.unitActionIdle();	//站立
    }

	/***************************  Move  ************************************/
	protected virtual void processMove()
	{

        // Moves only while the target is valid and out of range; stopMove runs once, on the first
        // frame after that stops being true.
        if (getAttrMove() != null && getAttrMove()._movable&& !attacking)
        {
            if (targetValid (m_currentTarget)&& !targetInRange(m_currentTarget, -1)) {
                if(apex_move){
                    apex_move.onBattleLogicFrame();
                    // Refreshes the obstacle cell once every 10 frames and repaths toward the
                    // target once every 20, on this unit's phase czton, so other frames keep
                    // following the old path.
                    if(BattleManager.getInstance().getTotalFrames() % 10 == czton && apex_dobs != null)  // refresh the layer condition
                    {   //refresh only tick this unit .. steered not update .. it will just continue with former path .. 
                        apex_dobs.updateCell79();
                    }
                    if(BattleManager.getInstance().getTotalFrames() % 20 == czton && m_currentTarget != null ) 
                        apex_steer.repath79(this.transform.position, m_currentTarget.transform.position, Mathf.RoundToInt(apex_unit.radius),apex_unit.attributes);     
                }
                moving = true;
                unitServlet.unitActionRun(true);

            }
            else if (moving)
            {
                stopMove();
                moving = false;
            }
        }
	}


	protected virtual void processSkill()
	{
	}


    private void reganHealth()
    {
        // No regeneration when the rate is zero or less.
        if (getAttrBasic() == null || getAttrBasic()._hpRegen <= 0)
        {
            return;
        }
        if (m_hpCurrent < getAttrBasic()._hpMax)
        {
            float speedFactor = 1F;
            // Example: regen 5 per second with a 0.1 s frame adds 0.5 HP, capped at the maximum.
            float result = m_hpCurrent + getAttrBasic()._hpRegen * BattleManager.getInstance().getDeltaTime() * speedFactor;
            if (result > getAttrBasic()._hpMax)
            {
                m_hpCurrent = getAttrBasic()._hpMax;
            }
            else
            {
                m_hpCurrent = result;
            }
        }
    }

    private void regenMana()
    {
        if (getAttrBasic() == null || getAttrBasic()._manaRegen <= 0)
        {
            return;
        }
        if (m_mpCurrent < getAttrBasic()._mpMax)
        {
            float speedFactor = 1F;
            float result = m_mpCurrent + getAttrBasic()._manaRegen * BattleManager.getInstance().getDeltaTime() * speedFactor;
            if (result > getAttrBasic()._mpMax)
            {
                m_mpCurrent = getAttrBasic()._mpMax;
            }
            else
            {
                m_mpCurrent = result;
            }
        }
    }

    /// <summary>
    /// Returns right away for units that cannot attack or that stand inside an enemy alpha shield,
    /// so nothing is attacked or turned toward and the cooldown is frozen.
    /// </summary>
    protected virtual void processAttack()
    {
        if (getAttrAttack() == null || !getAttrAttack()._attackable)
        {
            return;
        }
        if (inAlphaShield())
        {
            return;
        }
        // Checks the current target against this unit's own attack range.
        bool enter = targetInRange(null, -1);
        if (m_bvAttackCDTimer > 0)
        {
            m_bvAttackCDTimer -= BattleManager.getInstance().getDeltaTime();
        }
        if (m_bvAttackCDTimer <= 0 && enter)
        {
            doAttack();
            BattleEffect effect = null;
            float rate = 1F;
            if (effectList.TryGetValue(BattleEffectType.STIMPACK, out effect))
            {
                if (effect != null && effect.isAvailable())
                {
                    rate = rate * effect.value;
                }
            }
            if (effectList.TryGetValue(BattleEffectType.SHOCK, out effect))
            {
                if (effect != null && effect.isAvailable())
                {
                    rate = rate * effect.value;
                }
            }
            if (effectList.TryGetValue(BattleEffectType.XINIUSKILL2, out effect))
            {
                if (effect != null && effect.isAvailable())
                {
                    rate = rate * effect.value;
                }
            }
            if (getCountPerAttack() > 0)
            {
                rate *= getCountPerAttack();
            }
            // Adds to the timer instead of setting it, so time run past zero carries into the next
            // cooldown. Example: base CD 1, stimpack 0.5, three shots per attack gives 1.5 s.
            m_bvAttackCDTimer += getAttrAttack()._bvAttackCDMax * rate;
        }
        // Turns toward the target while it is in range, even during cooldown.
        if (enter)
		{
			turnToTarget ();
		}
    }

    public void addBattleEffect(BattleEffect battleEffect)
    {

        // The effect is linked to this unit before either branch uses it.
        battleEffect.bus = this;
        BattleEffect eff;
        // For an existing type the old entry is refreshed from the new effect and kept, so each
        // type has one entry.
        if (effectList.TryGetValue(battleEffect.type, out eff))
        {
            eff.refresh(battleEffect);
        }
        else
        {
			Debug.Log("Add new Eff : " + battleEffect.type + ",Value : " + battleEffect.value + ",Time : " + battleEffect.timeLeft);

            effectList[battleEffect.type] = battleEffect;

            if (battleEffect.type == BattleEffectType.INCENDIARY)
            {
                // Starting the incendiary timer at the trigger interval makes the first burn tick
                // land on the next effects pass.
                incendiaryTimer = battleEffect.triggerDelta;
            }
            if (battleEffect.type == BattleEffectType.TRACTOR)
            {
                tractorTimer = 0;
            }
            if (battleEffect.type == BattleEffectType.INFECT)
            {
                infectTimer = 0;
            }
            if (battleEffect.type == BattleEffectType.LOCK || battleEffect.type == BattleEffectType.SHANDIANSKILL1)
            {


                GameObject go;
                // Units with radius above 2 get the large lock hit prefab.
                if (unitServlet.radius > 2)
                {
                    go = ResourceManager.loadPrefab("LockHitEff");
                }
                else
                {
                    go = ResourceManager.loadPrefab("LockHitEffSmall");
                }
                Game79Spawner.Spawn(go, unitServlet.getCenterPosition(), Quaternion.identity);
            }
        }
    }

    protected virtual void doAttack()
    {
        unitServlet.unitActionAttack();
        castNormalAttack();
    }

	/// <summary>
	/// Resets stun and rotation control, then rebuilds them from active effects, so they lapse on
	/// the first frame after their effect ends.
	/// </summary>
	protected virtual void processBattleEffect()
	{
		effectControlRotation = false;
		stunned = false;



		foreach (BattleEffect eff in effectList.Values)
        {
            // Every effect is ticked each frame, whether or not it is still available.
            eff.logicFrame();
            if (eff.type == BattleEffectType.PRECISION_GUIDE)
            {
                if (eff.isAvailable())
                {
                    if (precisionGuideLaser == null)
                    {
						GameObject go;
						ResourceManager.tryFindPrefab ("GuideLaser", out go);
						precisionGuideLaser = Game79Spawner.Spawn(go);
                    }

                }
                else
                {
                    if (precisionGuideLaser != null)
                    {
                        Game79Spawner.Destroy(precisionGuideLaser);
                        precisionGuideLaser = null;
                    }
                }
            }
            else if (eff.type == BattleEffectType.GRAVITY_WAVE)
            {
                if (eff.isAvailable())
                {
                    Vector3 direction = unitServlet.m_model.transform.position - eff.center;
                    direction.y = 0;
                    // Gravity wave spins the model around the effect centre at 360° per second in
                    // the horizontal plane, keeping its height and facing the centre.
                    direction = (Quaternion.Euler(0, 360 * BattleManager.getInstance().getDeltaTime(), 0) * direction) + eff.center;
                    unitServlet.m_model.transform.position = new Vector3(direction.x, unitServlet.m_model.transform.position.y, direction.z);
                    unitServlet.m_model.transform.LookAt(eff.center);
                    effectControlRotation = true;
                }
            }
            else if (eff.type == BattleEffectType.GRAVITY_BOMB)
            {
                if (eff.isAvailable())
                {
                    Vector3 direction = base.transform.position - eff.center;
                    direction.y = 0;
                    // Gravity bomb pulls the whole unit toward the centre at 50 units per second
                    // and turns the model to face it.
                    base.transform.position = Vector3.MoveTowards(base.transform.position, eff.center, 50 * BattleManager.getInstance().getDeltaTime());

                    Quaternion dstLookAt = Quaternion.LookRotation(eff.center - unitServlet.m_model.transform.position);
                    unitServlet.m_model.transform.rotation = Quaternion.RotateTowards(unitServlet.m_model.transform.rotation, dstLookAt, 360 * BattleManager.getInstance().getDeltaTime());
                    effectControlRotation = true;
                }
            }
            else if (eff.type == BattleEffectType.LOCK)
            {
                if (eff.isAvailable())
                {
                    stunned = true;
                    effectControlRotation = true;
                }
            }else if(eff.type == BattleEffectType.SHANDIANSKILL1)
            {
                if (eff.isAvailable())
                {
                    stunned = true;
                    effectControlRotation = true;
                }
            }
            else if (eff.type == BattleEffectType.TRACTOR)
            {
                if (eff.isAvailable())
                {
                    effectControlRotation = true;
                }
            }
            else if (eff.type == BattleEffectType.INCENDIARY)
            {
                if (eff.isAvailable())
                {

                    if (effObjIncend == null)
                    {
						GameObject go = null;
						ResourceManager.tryFindPrefab ("fireEffect", out go);
						effObjIncend = Game79Spawner.Spawn(go);
                    }
                    incendiaryTimer += BattleManager.getInstance().getDeltaTime();
                    // Accumulator: each time the burn timer reaches triggerDelta, one tick of the
                    // effect's value is dealt and the interval is subtracted, so ticks keep steady
                    // spacing across frames.
                    if (incendiaryTimer >= eff.triggerDelta)
                    {
                        incendiaryTimer -= eff.triggerDelta;
                        DamageStruct ds;
                        ds = new DamageStruct();
                        ds.easyInit(eff.value);
                        beAttackedDirect(ds);
                    }
                }
                else
                {

                    if (effObjIncend != null)
                    {
                        Game79Spawner.Destroy(effObjIncend);
                        effObjIncend = null;
                    }

                    

                }
            }

        }
        // The laser stretches from the unit's mid-height to the target's: lengthScale is the
        // negated distance to the target's model divided by the particle size. With no target or
        // no fire point it shrinks to zero.
        if (precisionGuideLaser != null)
        {
            if (m_currentTarget && unitServlet.m_firePoint != null)
            {

                precisionGuideLaser.transform.position = unitServlet.m_model.transform.position + Vector3.up * unitServlet.height / 2;
                precisionGuideLaser.transform.LookAt(m_currentTarget.unitServlet.m_model.transform.position + Vector3.up * m_currentTarget.unitServlet.height / 2);
                ParticleSystem particleSystem = precisionGuideLaser.GetComponent<ParticleSystem>();
                particleSystem.renderer.GetComponent<ParticleSystemRenderer>().lengthScale = -(m_currentTarget.unitServlet.m_model.transform.position - precisionGuideLaser.transform.position).magnitude / particleSystem.startSize;
            }
            else
            {
                ParticleSystem particleSystem = precisionGuideLaser.GetComponent<ParticleSystem>();

                particleSystem.renderer.GetComponent<ParticleSystemRenderer>().lengthScale = 0;
            }
        }
        // The fire visual follows the model's mid-height.
        if (effObjIncend != null)
        {
            effObjIncend.transform.position = unitServlet.m_model.transform.position + Vector3.up * unitServlet.height / 2;
        }
    }


	/// <summary>
	/// Turning starts once the angle exceeds turnMinAngle and, through startTurn, continues until
	/// the unit faces exactly along the look direction, at _speedRotate degrees per second.
	/// </summary>
	protected virtual void turnToTarget()
	{
		if (m_currentTarget != null && getAttrMove() != null)
		{
			// A target at the same spot gives no direction to look at.
			if (m_currentTarget.transform.position == transform.position)
			{
				return;
			}
			Quaternion look = Quaternion.LookRotation(m_currentTarget.transform.position - transform.position);
			float angle = Quaternion.Angle(look, transform.rotation);
			if (angle == 0)
			{
				startTurn = false;
			}
			if (angle > unitServlet.turnMinAngle || startTurn)
			{
				transform.rotation = Quaternion.RotateTowards(transform.rotation, look, getAttrMove()._speedRotate * BattleManager.getInstance().getDeltaTime());
				startTurn = true;
			}
		}
	}
    /// <summary>
    /// Plays the death and sets readToDead; the move to isDead, the reward and the manager
    /// notification happen in processDead on the next frame.
    /// </summary>
    protected virtual void unitActionDead()
    {
        
        BattleEffect effect = null;
        if (effectList.TryGetValue(BattleEffectType.EXPLOSION_ALLY, out effect))
        {
            if (effect != null && effect.isAvailable())
            {
                // EXPLOSION_ALLY hits every unit that getUnitsInRange returns within 8 units,
                // other than this one, for the effect's value.
                float splashRange = 8;
                float damageValue = effect.value;
                List<BattleUnitServlet> units = BattleManager.getInstance().getUnitsInRange(getTeamFaction(), getPosition(), splashRange, UnitCatagory.NONE, AttackType.BOTH);
                if (units != null && units.Count > 0)
                {
                    foreach(BattleUnitServlet target in units)
                    {
                        if(target == this)
                        {
                            //don't effect self;
                        }
                        else
                        {
                            DamageStruct ds;
                            ds = new DamageStruct();
                            ds.easyInit(damageValue);
                            target.beAttacked(ds,transform.position);
                        }
                    }
                }
                
                Game79Spawner.Spawn(ResourceManager.getPrefab("HugeExplosion"), unitServlet.m_model.transform.position, Quaternion.identity);
            }
        }

        // HP is set to exactly zero, so the status bars show empty.
        m_hpCurrent = 0;
        if (deadEffect == DeadEffect.DEAD_EXPLOSION_BODY || deadEffect == DeadEffect.DEAD_EXPLOSION_BUILDING)
        {
            unitServlet.changeMaterial(getDestroyMaterial());
            unitServlet.stopAnimation();
            // Body and building explosions swap to the destroyed material, freeze the animation
            // and place fire slightly above the unit's origin.
            deadEffectFire = UnityEngine.Object.Instantiate(deadEffect == DeadEffect.DEAD_EXPLOSION_BUILDING ? getDeadBuildingFire() : getDeadFire()) as GameObject;
            
            deadEffectFire.transform.position = base.transform.position + Vector3.up * 0.2f;
            
            if(unitServlet.m_deadEffect)
                Game79Spawner.Spawn(unitServlet.m_deadEffect, unitServlet.m_model.transform.position, Quaternion.identity);
        }
        else if (deadEffect == DeadEffect.DEAD_DROP_EXPLOSION)
        {
            unitServlet.changeMaterial(getDestroyMaterial());
            unitServlet.stopAnimation();

            deadEffectFire = UnityEngine.Object.Instantiate(getFlyFire()) as GameObject;
            deadEffectFire.transform.parent = unitServlet.m_model.transform;
            deadEffectFire.transform.localPosition = Vector3.zero;
            dropSpeed = 0;
        }
        else if (deadEffect == DeadEffect.DEAD_ANIMATION)
        {
            unitServlet.unitActionDie();
            // Soldier deaths show the destroyed material for explosion or burn kills, and burn
            // kills also get fire attached to the model.
            if (deadWeaponType == WeaponType.EXPLOTION || deadWeaponType == WeaponType.BURN)
            {
                unitServlet.changeMaterial(getDestroyMaterial());
                if (deadWeaponType == WeaponType.BURN)
                {
                    deadEffectFire = UnityEngine.Object.Instantiate(getSoldierFire()) as GameObject;
                    deadEffectFire.transform.parent = unitServlet.m_model.transform;
                    deadEffectFire.transform.localPosition = Vector3.zero;
                }
            }
        }
        else
        {
            // Any other death type hides the unit by shrinking it almost to nothing.
            this.transform.localScale = Vector3.one * 0.001f;
        }

        if (unitServlet.m_deadAudioClip && audio)
        {
            audio.clip = unitServlet.m_deadAudioClip;
            audio.Play();
        }

        //clean effect
        foreach(BattleEffect e in effectList.Values)
        {
            if (e.isAvailable())
            {
                e.onBusDead();
            }
        }
        readToDead = true;
    }


    private static GameObject getFlyFire()
    {
        if (flyFire == null)
        {
            ResourceManager.tryFindPrefab("FlyFire",out flyFire);
        }
        return flyFire;
    }

    private static GameObject getSoldierFire()
    {
        if (soldierFire == null)
        {
            ResourceManager.tryFindPrefab("SoldierDeadFire", out soldierFire);
        }
        return soldierFire;
    }

    private static GameObject getDeadFire()
    {
        if (deadFire == null)
        {
            ResourceManager.tryFindPrefab("DeadFire", out deadFire);
        }
        return deadFire;
    }

    private static GameObject getDeadBuildingFire()
    {
        if (deadBuildingFire == null)
        {
            ResourceManager.tryFindPrefab("DeadBuildingFire", out deadBuildingFire);
        }
        return deadBuildingFire;
    }

    private static Material getDestroyMaterial()
    {
        if (destroyMaterial == null)
        {
            destroyMaterial = Resources.Load("Prefabs/SC/Misc/Materials/destory") as Material;
        }
        return destroyMaterial;
    }

    /// <summary>
    /// Runs only on the frame after unitActionDead. It starts the dead timer, removes the bars,
    /// pays the kill reward and tells the manager.
    /// </summary>
    protected virtual void processDead()
    {
        if (readToDead)
        {
            readToDead = false;
            isDead = true;
            attacking = false;
            deadActionTimer = GameConstants.DESTRUCT_DELAY_DEFAULT;
            if (m_hpBar != null)
            {
                m_hpBar.hideBar();
                // Destroy here removes the bar components after hiding them; the fields are
                // cleared so the rest of this class no longer uses them.
                Destroy(m_hpBar);
                m_hpBar = null;
            }
            if (m_shieldBar != null)
            {
                m_shieldBar.hideBar();
                Destroy(m_shieldBar);
                m_shieldBar = null;
            }
            

            // Only defenders pay a reward: killMoney × KILL_MONEY_FACTOR goes to the current
            // money, with fly and pop-up visuals only outside replays and only in MAIN or ELITE
            // campaigns.
            if (getTeamFaction() == UnitTeamFaction.DEFEND)
            {
                float moneyToAdd = getAttrBasic()._killMoney * GameConstants.KILL_MONEY_FACTOR;
                BattleManager.getInstance().currentMoney += moneyToAdd;
                if (BattleManager.getInstance().getBattleUI() != null)
                {
                    if (!BattleManager.getInstance().isReplay)
                    {
						if (BattleManager.getInstance ().currentCampaign.campaignType == CampaignType.MAIN || BattleManager.getInstance ().currentCampaign.campaignType == CampaignType.ELITE) {
							UIFlyItem.CreateFlyItem (PlayerAttribute.BATTLE_POINT, unitServlet.getHPBarPositionOnUI (), BattleManager.getInstance ().getBattleUI ().moneyWidget.transform.localPosition + BattleManager.getInstance ().getBattleUI ().moneyWidget.transform.parent.transform.localPosition, GameRoot.screen, BattleManager.getInstance ().getBattleUI ().moneyWidget.GetComponent<ZoomIcon> (), 1);

							PopGatherItem pgi = PopGatherItem.CreatePopGatherItem ((int)moneyToAdd, PlayerAttribute.BATTLE_POINT, GameRoot.screen);
							pgi.transform.localPosition = unitServlet.getHPBarPositionOnUI () + new Vector3 (-60, 10);
						}

                    }
                }
            }

            BattleManager.getInstance().onUnitDead(this);
        }
    }

    /// <summary>
    /// Falls back to the current target, then to this unit's own position. A flying attacker aims
    /// FLY_MESH_OFFSET higher.
    /// </summary>
    public Vector3 getTargetPos(BattleUnitServlet target = null)
    {
        if (!target)
        {
            target = m_currentTarget;
        }
        if (!target)
            return this.transform.position;
        Vector3 result = target.transform.position;
        if (getAttrBasic()._isFlying)
        {
            result.y += GameConstants.FLY_MESH_OFFSET;
        }
        return result;
    }

    public Vector2 getTargetPos2D(BattleUnitServlet target = null)
    {
        Vector3 pos = getTargetPos(target);
        return new Vector2(pos.x, pos.z);
    }

    /// <summary>
    /// Returns the impact point for projectile visuals; with no target it returns a point one unit
    /// ahead of the fire point.
    /// </summary>
    public virtual Vector3 castNormalAttack(float damageRate = 1, WeaponType weaponType = WeaponType.BULLET)
    {
        if (m_currentTarget != null)
        {
            DamageStruct ds;
            ds = new DamageStruct();
            ds.weaponType = weaponType;
            ds.initByAttrAttack(getAttrAttack(), effectList);
            ds.damageRate *= damageRate;
            return m_currentTarget.beAttacked(ds, unitServlet.m_firePoint.transform.position);
        }
        return unitServlet.m_firePoint.transform.position + transform.forward;
    }

    /// <summary>
    /// Range is measured from this unit's centre to the target's edge on the XZ plane. Example:
    /// range 5, target radius 2, distance 6.5 gives 4.5, which is in range. A negative range means
    /// the unit's own attack range.
    /// </summary>
    public bool targetInRange(BattleUnitServlet target = null, float range = -1)
    {
        if (!target)
        {
            target = m_currentTarget;
        }
        if (!target)
        {
            return false;
        }
        if (range < 0)
        {
            range = getAttackRange();
        }
        Vector2 myPos = getPosition();
        Vector2 tPos = target.getPosition();

        float distance = Vector2.Distance(myPos, tPos);
        if(distance - target.getUnitSize() <= range)
		{
			return true;
		}

        return false;
    }

    public Vector2 getPosition()
    {
        return new Vector2(transform.position.x, transform.position.z);
    }

    public virtual UnitTeamFaction getTeamFaction()
    {
        // A unit with no team counts as ATTACK.
        if (m_team != null)
        {
            return m_team.getTeamFaction();
        }
        else return UnitTeamFaction.ATTACK;
    }

    public UnitTeamFaction getOppositeTeamFaction()
    {
        // NEUTRAL maps to NEUTRAL.
        if (getTeamFaction() == UnitTeamFaction.ATTACK) return UnitTeamFaction.DEFEND;
        if (getTeamFaction() == UnitTeamFaction.DEFEND) return UnitTeamFaction.ATTACK;
        return UnitTeamFaction.NEUTRAL;
    }

    public virtual void setAttackRange(float value)
    {
        // Keeps the Apex unit's attack range in step; apex_unit is set only for units that init
        // gave movement components.
        getAttrAttack()._bvAttackRange = value;
        this.apex_unit.attackRange = getAttrAttack()._bvAttackRange;
    }

    public virtual float getAttackRange()
    {
        return getAttrAttack()._bvAttackRange;
    }
    /// <summary>
    /// Base attack damage adjusted by the active effects.
    /// </summary>
    public virtual float getAttack()
    {
        return BattleEffectUtil.getEffectedAttackBasic(getAttrAttack()._bvAttackDamageBasic, effectList);
    }

    public float getAccurate()
    {
        float result = m_basicAccurate;
        BattleEffect effect;
        // Blind multiplies accuracy by its value.
        if (effectList.TryGetValue(BattleEffectType.BLIND, out effect) && effect.isAvailable())
        {
            result *= effect.value;
        }
        return result;
    }

    public float getEvade()
    {
        float result = m_basicEvade;
        return result;
    }

    public float getSplashDecay()
    {
        return getAttrAttack()._bvAttackSplashDecay;
    }

    public float getSplashRange()
    {
        return getAttrAttack()._bvAttackSplashRange;
    }

    public float getUnitSize()
    {
        return unitServlet.radius;
    }

    public BattleTeamServlet getTeam()
    {
        return m_team;
    }

    public float getShieldDefend()
    {
        return getAttrBasic()._shieldDefend;
    }

    public float getShieldRegen()
    {
        return getAttrBasic()._shieldRegen;
    }
    public float getDefend()
    {
        return BattleEffectUtil.getEffectedDefendBasic(getAttrBasic()._defend, effectList);
    }

    public void setTeam(BattleTeamServlet team)
    {
        // Team colour and membership are passed down to accessories.
        m_team = team;
        unitServlet.changeColor(team.teamColor);
        foreach (BattleAccessoryServlet accessory in m_children)
        {
            accessory.setTeam(team);
        }
    }

    public BattleData getData()
    {
        return m_data;
    }

    public virtual UnitCatagory getUnitCatagory()
    {
        return UnitCatagory.NONE;
    }

    /// <summary>
    /// Waits for the end of the frame so nothing else runs against the unit after the manager
    /// destroys it in this frame.
    /// </summary>
    public IEnumerator selfDestruct()
    {
        yield return new WaitForEndOfFrame();
        BattleManager.getInstance().destroyUnit(this);
    }

    /// <summary>
    /// Pushes the data's maximum speed into the Apex speed and steering components; both must
    /// exist, which init ensures only for movable units.
    /// </summary>
    protected void setMoveAttributes()
    {
        if (!useApex)
        {
            Debug.Log("function removed , use apex instead");
        }
        else
        {
            
			apex_speed79.SetPreferredSpeed(m_data.m_attr_move._speedMax);
            apex_move.updateInput79();
        }

    }

    /// <summary>
    /// Returns the point itself if the unit fits there. Otherwise it searches outward in a square
    /// spiral of cells and returns the first cell the unit fits in, or the original point after the
    /// search ends.
    /// </summary>
    public Vector3 findNearestPassablePointApex(Vector3 point,bool fitRadius = false)
    {
        IGrid grid = GridManager.instance.GetGrid(point);
        Cell sampleCell = grid.GetCell(point,true);
        CellMatrix z = sampleCell.parent;
        int cellspan = 1;
        if (fitRadius)
        {
            // With fitRadius the footprint span is the radius truncated to a whole number, so
            // radius 4.7 checks a span of 4.
            cellspan = (int)unitServlet.radius;
        }
        // The check is made on the cell under the requested point.
        if (sampleCell.canPlace(cellspan, apex_unit.attributes))
        {
            return point;
        }
        else
        {
            int desX = sampleCell.matrixPosX;
            int desY = sampleCell.matrixPosZ;
            int offsetX = 0;
            int offsetY = 0;
            int offset = 1;
            int dir = 1; // - 1 ...
            // Spiral steps are span/2 + 1 cells; a span of 4 gives steps of 3 cells.
            int step = cellspan/2 + 1;
            // Each loop walks offset steps along X, then offset steps along Y, then reverses
            // direction and lengthens the legs, up to 49 steps per leg; cells outside the matrix
            // are skipped.
            while (offset < 50)
            {
                for (int i = 0; i < offset; i++)
                {
                    offsetX += step * dir;
                    if (desX+offsetX < z.columns && desX + offsetX >=0 && desY + offsetY < z.rows && desY + offsetY >= 0)
                    {
                        Cell targetCell = z.rawMatrix[desX + offsetX, desY + offsetY];
                        if(targetCell.canPlace(cellspan,apex_unit.attributes))
                        {
                            return targetCell.position;
                        }
                    }
                }
                for (int i = 0; i < offset; i++)
                {
                    offsetY += step * dir;
                    if (desX + offsetX < z.columns && desX + offsetX >= 0 && desY + offsetY < z.rows && desY + offsetY >= 0)
                    {
                        Cell targetCell = z.rawMatrix[desX + offsetX, desY + offsetY];
                        if (targetCell.canPlace(cellspan, apex_unit.attributes))
                        {
                            return targetCell.position;
                        }
                    }
                }
                dir *= -1;
                offset++;
            }
            Debug.LogWarning("no passable point found");
            return point;
            
        }
    }

    /// <summary>
    /// Order matters: the shield is filled first, then clearing the extra shield re-clamps it to
    /// the base maximum. HP starts full except in PVP_YUANZHEN, which uses initHp; MP starts at
    /// initMp, clamped by its setter.
    /// </summary>
    protected virtual void setBasicAttrs()
    {
        if (getAttrBasic() != null)
        {
            m_shieldCurrent = m_shieldMax;
            setExtraShield(0);
            m_flying = getAttrBasic()._isFlying;
            m_hpCurrent = m_hpMax;
            if (BattleManager.getInstance().getCampaignType() == CampaignType.PVP_YUANZHEN)
            {
                m_hpCurrent = this.m_unit.getData(0).m_attr_basic._initHp;
            }
            m_mpCurrent = m_unit.getData(0).m_attr_basic._initMp;
        }
    }

	/// <summary>
	/// Visibility works by switching the unit to the "unseen" or "unit" layer.
	/// </summary>
	public virtual void setVisible(bool vi)
	{
		if (unitServlet != null)
		{
			if (vi == false)
			{
				unitServlet.changeLayer("unseen");
			}
			else
			{
				unitServlet.changeLayer("unit");
            }
		}
	}

    #region ui control functions

	/// <summary>
	/// 显示单位的攻击距离
	/// </summary>
	/// <param name="range">Range, use -1 to auto calculate</param>
	public void showRangeIndicator(float range)
	{
        // The indicator is spawned once as a child laid flat one unit above the unit, and reused
        // afterwards; each call restarts it at radius 0.
        if (m_rangeIndicator == null)
        {
            GameObject rangeObj;
            ResourceManager.tryFindPrefab("RangeIndicator",out rangeObj);
            GameObject newRangeObj = Game79Spawner.Spawn(rangeObj, Vector3.up, Quaternion.identity);
            newRangeObj.transform.parent = this.transform;
            newRangeObj.transform.localPosition = Vector3.up;
            newRangeObj.transform.localRotation = Quaternion.Euler(90, 0, 0);
            m_rangeIndicator = newRangeObj.GetComponent<RangeIndicator>();
        }
        m_rangeIndicator.gameObject.SetActive(true);
        m_rangeIndicator.setRadius(0);
		targetRange = range;

	}

	public void hideRangeIndicator()
	{
		if (m_rangeIndicator)
		{
			m_rangeIndicator.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Also called every logic frame while the unit has not entered.
	/// </summary>
	public virtual void hideStatusBar()
	{
		if (m_hpBar != null)
		{
			m_hpBar.hideBar();
		}
		if (m_shieldBar != null)
		{
			m_shieldBar.hideBar();
		}
	}


    public virtual void showStatusBar(float hpPercent, float shieldPercent)
    {
        // The shield bar is shown only while at least 1 shield point remains.
        m_hpBar.showBar(5f);
        m_hpBar.setPercent(hpPercent);
        m_hpBar.moveBar(unitServlet.getHPBarPositionOnUI());
        if (m_shieldBar != null)
        {
            if (m_shieldCurrent >= 1.0f)
            {
                m_shieldBar.showBar(5f);
                m_shieldBar.setPercent(shieldPercent);
            }
            else
            {
                m_shieldBar.hideBar();
            }
        }
    }

    #endregion

    /// <summary>
    /// Ties go to heavy, then medium, then light. Example: heavy 20, medium 20, light 10 gives
    /// HEAVY_ARMOR. If the best value is zero the result is NONE.
    /// </summary>
    public UnitDefendType getBestAttackBonus()
    {
        float heavyBonus = getAttrAttack()._bvAttackBonusVsHeavyArmor;
        float mediumBonus = getAttrAttack()._bvAttackBonusVsMediumArmor;
        float lightBonus = getAttrAttack()._bvAttackBonusVsLightArmor;
        float best = mediumBonus;
        if (best < heavyBonus)
            best = heavyBonus;
        if (best < lightBonus)
            best = lightBonus;
        if (best == 0)
            return UnitDefendType.NONE;
        if (best == heavyBonus)
            return UnitDefendType.HEAVY_ARMOR;
        if (best == mediumBonus)
            return UnitDefendType.MEDIUM_ARMOR;
        return UnitDefendType.LIGHT_ARMOR;
    }

    public virtual bool canAttack()
    {
        return true;
    }

    /// <summary>
    /// Returns 0 when there is no UnitServlet; processAttack then leaves the cooldown unscaled.
    /// </summary>
    public int getCountPerAttack()
    {
        if (unitServlet == null)
        {
            return 0;
        }
        return this.unitServlet.countPerAttack;
    }


    public Vector2 getPositionOnUI()
    {
        if (unitServlet)
        {
            return unitServlet.getPositionOnUI();
        }
        return Vector2.zero;
    }

    /// <summary>
    /// 获取伤害率
    /// </summary>
    /// <returns></returns>
    public float getDPS()
    {
        // Example: attack 50 with a 0.5 s cooldown gives 100.
        return this.getAttack() / this.getAttrAttack()._bvAttackCDMax;
    }

    /// <summary>
    /// 获取单位当前的状态
    /// </summary>
    /// <returns></returns>
    protected Effect[] getEffects()
    {
        return m_unit.effects;
    }

    /// <summary>
    /// 判断是否存在特定字符串的属性状态
    /// </summary>
    /// <param name="spEffectLabel"></param>
    /// <param name="args"></param>
    /// <returns></returns>
    public bool hasSpEffect(string spEffectLabel, out Dictionary<string, string> args)
    {
        return m_unit.hasSpEffect(spEffectLabel, out args);
    }
    public bool hasSpEffect(string spEffectLabel)
    {
        Dictionary<string, string> args=null;
        return m_unit.hasSpEffect(spEffectLabel, out args);
    }

    /// <summary>
    /// 获取目标选择的设置
    /// </summary>
    /// <returns></returns>
    public virtual TargetFindingStruct getAttackPreference()
    {
		// Searches for the opposite faction with no range limit by default; the last argument is
		// 2.5 × attack range around the unit's position.
		TargetFindingStruct entry = new TargetFindingStruct(getOppositeTeamFaction(), (AttackType)getAttrAttack()._attackType, getPosition(), getSearchEnemyRange(), getPosition(), getAttrAttack()._bvAttackRange * 2.5f);
        return entry;
    }
    

    public bool inAlphaShield()
    {
        AlphaShield temp;
        // True when the unit stands inside an alpha shield of the opposite faction; processAttack
        // then skips attacking.
        return BattleManager.getInstance().insideAlphaShield(transform.position,getOppositeTeamFaction(),out temp);
    }


    protected virtual void stopAttack()
    {
		// Subclasses may override this to stop their attack visuals as well.
		if (attacking)
		{
        	attacking = false;
		}
    }
    /// <summary>
    /// Starts true so the first turnToTarget call turns even below turnMinAngle; it clears once the
    /// unit faces exactly along the look direction.
    /// </summary>
    private bool startTurn = true;

	/// <summary>
	/// Ready only when initialised and entered. The first not-ready call with enterNow set makes
	/// the unit enter but still returns false, so it starts on a later call. A hideUnit unit never
	/// enters, so it never becomes ready.
	/// </summary>
	public virtual bool readyForFrameFunc()
	{
		if (m_inited == true && _entered == true) {
			// ok
		} else {
			if (enterNow && !_entered) {
				enterNow = false;
				entered = true;
			}
			return false;
			// unit is not ready or the unit is not entered.
		}
		return true;
	}

    /// <summary>
    /// Skips damage and goes straight to the death sequence, including the ally explosion.
    /// </summary>
    public void killUnit()
    {
        this.m_hpCurrent = 0;
        unitActionDead();
    }

    public int wave
    {
        get
        {
            // Returns wave 0 when there is no battle unit.
            if (m_unit != null)
            {
                return m_unit.wave;
            }
            return 0;
        }
    }

}
