/*
 * Homing projectile driven by battle logic frames rather than Update. init copies flight
 * attributes and registers with BattleManager, after which onBattleLogicFrame waits out the start
 * delay, then turns toward and flies at the target. A hit comes from entering a shield, timing
 * out, spending its distance budget, coming close enough, going below ground or losing the target.
 * After a hit it calls f_onHit every frame until the destroy delay runs out, then hands the object
 * to Game79Spawner.Destroy; ClearUp and ShowUp are hooks for subclasses.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuidedMissile : MonoBehaviour, BattleLogicFrameInterface
{
		protected float m_destoryDelay;
		protected float m_speed = 10;
		protected float m_accSpeed ;
		protected float m_shakeCamera ;
		public BattleUnitServlet m_target {get;private set;}
		protected float m_lifeTime = 0.5f;
		protected float m_delay ;
		protected GameObject m_hitEffect;
		protected Transform m_source;
		protected DamageStruct ds;
		protected float m_rotateSpeedAcc;
		protected float m_rotateSpeed;
		/// <summary>
		/// Travel budget; each frame's move is subtracted, and reaching zero counts as a hit.
		/// </summary>
		protected float m_dist = 10000;
		protected float m_spawnTime;
		protected Transform m_tr;
		
		public delegate void OnHit();
		public OnHit f_onHit;

		public delegate void OnHitTarget(BattleUnitServlet unit,bool splash);
		public OnHitTarget f_onHitTarget;

		protected float timer;
		protected bool hit;
		/// <summary>
		/// Runs on every enable, so a reused object starts with hit cleared and a fresh timer;
		/// ShowUp lets subclasses restart their visuals.
		/// </summary>
		void OnEnable()
		{
				m_tr = transform;
				timer = 0;
				hit = false;
				ShowUp();
				
		}
		/// <summary>
		/// Must be called after spawning; registering with BattleManager is what makes
		/// onBattleLogicFrame run.
		/// </summary>
		public void init(Transform source,BattleUnitServlet target,FlyItemAttrStruct fas,DamageStruct ds){
			this.m_source = source;
			this.m_target = target;
			this.m_speed = fas.speed;
			this.m_accSpeed = fas.accSpeed;
			this.m_lifeTime = fas.lifeTime;
			this.m_delay = fas.startDelay;
			this.m_destoryDelay = fas.destoryDelay;
			this.m_hitEffect = fas.hitEffect;
			this.m_rotateSpeedAcc = fas.rotateSpeedAcc;
			this.m_rotateSpeed = fas.rotateSpeed;
			this.m_shakeCamera = fas.hitShake;
			this.ds = ds;
			timer = 0;

			BattleManager.getInstance().addBattleLogicFrameUnit(this);
		}
		/// <summary>
		/// Overload for missiles with no given damage: builds a DamageStruct through easyInit(0)
		/// and passes it on.
		/// </summary>
		public void init(Transform source,BattleUnitServlet target,FlyItemAttrStruct fas){
			DamageStruct ds = new DamageStruct();
			ds.easyInit(0);
			init(source,target,fas,ds);
		}
		
		protected virtual void ClearUp(){
				
		}
		protected virtual void ShowUp(){

		}

		public void onBattleLogicFrame(){
				// The start delay counts down on battle delta time; movement and the lifetime
				// timer begin only once it is zero or below.
				if(m_delay>0)
				{
						m_delay-=BattleManager.getInstance().getDeltaTime();
				}
				else 
				{
					
						timer+=BattleManager.getInstance().getDeltaTime();
						// After a hit the missile stays where it is, and f_onHit fires on every
						// frame of the destroy delay, not once.
						if(hit){
								if(f_onHit!=null){
										f_onHit();
								}
								m_destoryDelay-=BattleManager.getInstance().getDeltaTime();
								if(m_destoryDelay<0)
								{
										Game79Spawner.Destroy(this.gameObject,false);
										
								}
								return;
						}
						// With no target, flight ends at once; hitTarget then skips its effects
						// because they need a target.
						if(m_target == null){
								hitTarget();
						}else{
									//指向敌人
								Vector3 targetPos = m_target.unitServlet.m_model.transform.position + new Vector3(0,m_target.unitServlet.height/2,0);
								// Aims at the target's mid-height. The turn rate itself grows by
								// m_rotateSpeedAcc per second, so a rate of 90 with acceleration
								// 180 turns 180 degrees per second after half a second.
								Quaternion newRotaion = Quaternion.LookRotation(targetPos - m_tr.position);
								m_rotateSpeed +=  m_rotateSpeedAcc*BattleManager.getInstance().getDeltaTime();
								m_tr.rotation = Quaternion.RotateTowards(m_tr.rotation,newRotaion,m_rotateSpeed*BattleManager.getInstance().getDeltaTime());
								//飞行
								m_speed+=m_accSpeed*BattleManager.getInstance().getDeltaTime();
								// Distance is measured before this frame's move, so the proximity
								// test uses last frame's position.
								float dist = Vector3.Distance(m_tr.position,targetPos);
								float moveDist = m_speed*BattleManager.getInstance().getDeltaTime();
								BLFIShield shield;Vector3 position;
								// The shield test comes first: if checkEnterShield reports a
								// shield of the target's faction on this step, the missile stops
								// at the reported point and the shield, not the unit, receives the
								// damage.
								if(BattleManager.getInstance().checkEnterShield(m_tr,moveDist,m_target.getTeamFaction(),out shield, out position)){
									hitTarget();
									m_tr.position = position;
									shield.onHit(position,ds);
								}else if(timer>=m_lifeTime || m_dist<=0 || (dist<m_target.unitServlet.radius*(m_target.hasShield()?1:0.7f)
																            || m_tr.position.y<0))
								{
										// A direct hit comes from lifetime used up, distance
										// budget spent, being within the hit radius (full radius
										// if the target has a shield, 70% otherwise), or going
										// below ground; for radius 2 without a shield the missile
										// hits inside 1.4.
										hitTarget();
										if(f_onHitTarget!=null)
												f_onHitTarget(m_target,false);
										// Direct damage is applied only if the target still passes
										// the implicit bool check, using the source's position.
										if(m_target)
												m_target.beAttacked(ds,m_source.position);
								}else{
									// Otherwise it advances along its current facing, so the path
									// bends only as fast as the turn rate allows.
									m_dist -= moveDist;
									m_tr.position += m_tr.forward*moveDist;
								}
						}
				}
		}
		/// <summary>
		/// Sets hit first so later frames take the destroy-delay path. Splash runs only when both a
		/// splash range and f_onHitTarget exist; every unit of the target's faction near the impact
		/// on the ground plane that meets the attack type, except the main target, is reported with
		/// splash true.
		/// </summary>
		protected virtual void hitTarget()
		{
				hit = true;
				ClearUp();
				if(m_target != null){
						if(m_shakeCamera>0)
								BattleManager.getInstance().shakeCamera(m_shakeCamera);
						if(m_hitEffect)
								Game79Spawner.Spawn(m_hitEffect,m_tr.position,Quaternion.identity,false);

						if(ds.splashRange > 0 && f_onHitTarget != null)
						{
								Vector2 pos = new Vector2(m_tr.transform.position.x,m_tr.transform.position.z);
								List<BattleUnitServlet> units = BattleManager.getInstance().getUnitsInRange(m_target.getTeamFaction(),pos,ds.splashRange,UnitCatagory.NONE,AttackType.BOTH);          
								foreach (BattleUnitServlet unit in units) 
								{
										if(!unit.meetAttackType(ds.attackType))
										continue;
										if(unit==m_target)
										continue;
										f_onHitTarget(unit,true);
								}
						}
				}
		}
}
