/*
 * Flies a missile toward a fixed world point on battle logic frames rather than Unity updates.
 * init copies flight settings from a FlyItemAttrStruct and registers the missile with the battle
 * manager. Each frame waits out the start delay, then turns toward the point at a growing rate and
 * moves forward at a growing speed until it meets a shield or another end condition. hitTarget
 * then hides the visuals and fires the callback, shake, hit effect, sound and splash damage, and
 * the object is destroyed once its destroy delay runs out.
 */
using UnityEngine;

public class PositionGuidedMissile : MonoBehaviour, BattleLogicFrameInterface {
   
	public AudioClip explotionAudio;
	
    protected float m_destoryDelay = 0;
    protected float m_accSpeed = 0;
    protected float m_shakeCamera = 0;
    protected float m_delay = 0;
    private GameObject m_hitEffect;
    protected float m_rotateSpeedAcc = 0;
    protected float m_rotateSpeed = 0;
    protected float m_spawnTime;
    protected Transform m_tr;
    public float m_speed = 10f;
	protected float m_lifeTime = 0.5f;
	protected float m_dist = 10000f;
	private Vector3 targetPosition;

	public delegate void OnHit ();

	public OnHit f_onHit;
	
	private UnitTeamFaction teamFaction;
	private float targetRadius;

	private float timer;

	public GameObject m_missileHead;
	public GameObject m_missileTail;
	
	private DamageStruct ds;

	private TestPositionGuidedMissile test;

	private bool hit;
	
	/// <summary>
	/// Resets the hit state and timer and shows the visuals each time the object is enabled; m_tr,
	/// which init reads, is set here.
	/// </summary>
	void OnEnable () {
		m_tr = transform;
		timer = 0;
		hit = false;
		ShowUp ();
	}
	
	public void init (Vector3 targetPosition, FlyItemAttrStruct fas, UnitTeamFaction teamFaction, float targetRadius, DamageStruct ds = new DamageStruct ()) {
		this.targetPosition = targetPosition;
		this.teamFaction = teamFaction;
		m_speed = fas.speed;
		m_accSpeed = fas.accSpeed;
		m_lifeTime = fas.lifeTime;
		m_delay = fas.startDelay;
		m_destoryDelay = fas.destoryDelay;
		m_hitEffect = fas.hitEffect;
		this.targetRadius = targetRadius;
		m_rotateSpeedAcc = fas.rotateSpeedAcc;
		m_rotateSpeed = fas.rotateSpeed;
		m_shakeCamera = fas.hitShake;
		this.ds = ds;

		// A rotateSpeedAcc of -1 in the settings requests a turn acceleration derived from the
		// flight time.
		if (m_rotateSpeedAcc == -1) {
			float beginDist = Vector3.Distance (m_tr.position, targetPosition);
			// Solves d = v t + a t² / 2 for t at the initial speed and acceleration; v = 10, a =
			// 20 and d = 30 give (sqrt(1300) - 10) / 20, about 1.3 seconds.
			float time = (Mathf.Sqrt (2 * m_accSpeed * beginDist + m_speed * m_speed) - m_speed) / m_accSpeed;
			m_rotateSpeedAcc = 360 / time * time;
		}
		
		timer = 0;

		test = gameObject.GetComponent<TestPositionGuidedMissile>();

		BattleManager.getInstance().addBattleLogicFrameUnit(this);
	}
	
	public virtual void ClearUp() {
		if (m_missileHead) {
			m_missileHead.renderer.enabled = false;
		}
		if (m_missileTail) {
			ParticleEmitter[] pes = GetComponentsInChildren<ParticleEmitter>();
			foreach (ParticleEmitter pe in pes) {
				pe.emit = false;
			}
		}
	}

	protected virtual void ShowUp() {
		if (m_missileHead) {
			m_missileHead.renderer.enabled = true;
		}
		if (m_missileTail) {
			ParticleEmitter[] pes = GetComponentsInChildren<ParticleEmitter>();
			foreach (ParticleEmitter pe in pes) {
				pe.emit = true;
			}
		}
	}

	public void onBattleLogicFrame()
	{
		// The start delay holds the missile still and keeps the lifetime timer from running.
		if (m_delay > 0) {
			m_delay -= BattleManager.getInstance().getDeltaTime();
			return;
		}

		timer += BattleManager.getInstance().getDeltaTime();

		// After a hit the missile only counts down the destroy delay, and it is destroyed once
		// that falls below zero.
		if (hit) {
			m_destoryDelay -= BattleManager.getInstance().getDeltaTime();
			if (m_destoryDelay < 0) {
				Object.Destroy(gameObject);
			}
		}else {

			Vector3 targetPosition = this.targetPosition;

			Quaternion turnTo = Quaternion.LookRotation(targetPosition - m_tr.position);
			m_rotateSpeed += m_rotateSpeedAcc * BattleManager.getInstance().getDeltaTime();
			m_tr.rotation = Quaternion.RotateTowards(m_tr.rotation, turnTo, m_rotateSpeed * BattleManager.getInstance().getDeltaTime());

			m_speed += m_accSpeed * BattleManager.getInstance().getDeltaTime();
			float dist = Vector3.Distance (m_tr.position, targetPosition);
			float moveDist = m_speed * BattleManager.getInstance().getDeltaTime();
			
			BLFIShield shield;
			Vector3 safePoint;
			// Crossing into a shield during this frame's move ends the flight at once and places
			// the missile at the returned safe point.
			if (BattleManager.getInstance().checkEnterShield(m_tr, moveDist, teamFaction, out shield, out safePoint)) {
				hitTarget();
				m_tr.position = safePoint;

				return;
			}
			
			// The flight also ends when the lifetime runs out, the distance budget m_dist is
			// spent, the missile is within targetRadius of the point in 3D, or it drops below y =
			// 0.
			if (timer>= m_lifeTime || m_dist <= 0 || dist < targetRadius || m_tr.position.y < 0) {
				hitTarget();
			} else {
				m_dist -= moveDist;
				m_tr.position += m_tr.forward * moveDist;
			}
		}

	}

	public void hitTarget () {
		hit = true;
		ClearUp ();

		if (f_onHit != null) {
			f_onHit();
		}

		if (m_shakeCamera > 0) {
			BattleManager.getInstance().shakeCamera(m_shakeCamera);
		}
		
		if (m_hitEffect) {
			Game79Spawner.Spawn(m_hitEffect, m_tr.position, Quaternion.identity, false);
		}
		
		if (audio != null)
		{
			audio.volume = GameRoot.cameraSound.soundVolume;
			audio.Play();
		}

		// Splash damage is placed on the ground plane, using the missile's x and z.
		BattleManager.getInstance( ).splashDamage ( new Vector2( m_tr.position.x, m_tr.position.z ), ds, teamFaction );
	}
}
