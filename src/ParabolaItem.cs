/*
 * Lobbed projectile advanced by battle logic frames. init derives launch speeds from distance and
 * launch height and registers with BattleManager; each frame then applies gravity G and steps
 * along a heading fixed by yRotation, hitting on entering a shield or reaching the ground. A hit
 * deals splash damage at the impact and reports each affected unit through f_onHitTarget;
 * afterwards f_onHit fires every frame until the destroy delay lapses and the object goes to
 * Game79Spawner.Destroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParabolaItem : MonoBehaviour, BattleLogicFrameInterface
{
		static readonly float  G = 20;

		float m_destoryDelay;
		float m_speed;
		float m_delay ;
		GameObject m_hitEffect;
		Transform m_source;
		DamageStruct ds;
		Transform m_tr;
		
		public delegate void OnHit();
		public OnHit f_onHit;

		float m_shakeCamera;

		public delegate void OnHitTarget(BattleUnitServlet unit,bool splash);
		public OnHitTarget f_onHitTarget;
		float timer;
		float speedV;
		float speedH;
		UnitTeamFaction targetTeam;

		float yRotation;
		bool hit;
		void OnEnable()
		{
				m_tr = transform;
				timer = 0;
				hit = false;
				ShowUp();
				
		}
		public void init(Transform source,UnitTeamFaction targetTeam ,float distance,float yRotation,float delay,float destoryDelay,GameObject hitEffect,DamageStruct ds,float hitShake = 0){
				this.m_source = source;
			this.targetTeam = targetTeam;
			this.m_shakeCamera = hitShake;
			this.yRotation = yRotation;

			// Vertical and horizontal speeds are equal, distance over sqrt(2(h+d)/G); from height
			// 0 at distance 20 this is about 14.1 units per second.
			this.speedV = distance/Mathf.Sqrt(2*(source.transform.position.y + distance)/G);//上升速度
			this.speedH = speedV;//水平速度 
			this.m_delay = delay;
			this.m_destoryDelay = destoryDelay;
			this.m_hitEffect = hitEffect;
			this.ds = ds;
			timer = 0;
			
			BattleManager.getInstance().addBattleLogicFrameUnit(this);
		}
		
		protected virtual void ClearUp(){
				
		}
		protected virtual void ShowUp(){
				
		}
		
		public virtual void onBattleLogicFrame(){
				if(m_delay>0)
				{
						m_delay-=BattleManager.getInstance().getDeltaTime();
						// Kept at zero scale during the delay so it is hidden until launch.
						transform.localScale = Vector3.zero;
				}
				else 
				{
						timer+=BattleManager.getInstance().getDeltaTime();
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
						//飞行
						speedV-= G*BattleManager.getInstance().getDeltaTime();
					
						// Step length uses the combined speed, so the shield test covers this
						// frame's real travel along the arc.
						float moveDist = (new Vector2(speedH,speedV)).magnitude*BattleManager.getInstance().getDeltaTime();
						BLFIShield shield;Vector3 position;
						if(BattleManager.getInstance().checkEnterShield(m_tr,moveDist,targetTeam,out shield, out position)){
							hitTarget();
							shield.onHit(position,ds);
							m_tr.position = position;
						}
						else {
							
								// Rise and fall come from speedV, forward motion along yRotation
								// from speedH; the item faces its motion and returns to full
								// scale.
								Vector3 moveAmount = Vector3.up * speedV * BattleManager.getInstance().getDeltaTime() 
							+ Quaternion.Euler(0,yRotation,0)*Vector3.forward*speedH*BattleManager.getInstance().getDeltaTime();
								m_tr.position += moveAmount; 
								m_tr.LookAt(m_tr.position+moveAmount);
								m_tr.localScale = Vector3.one;
						}
						// Reaching y of zero or below counts as landing.
						if(m_tr.position.y <=0)
						{
								hitTarget();
						}
				}
		}
		/// <summary>
		/// Unlike the guided missile, every impact applies splash through
		/// BattleManager.splashDamage at the ground-plane position, with no target needed.
		/// </summary>
		void hitTarget()
		{
				
				hit = true;
				ClearUp();
				if(m_shakeCamera>0)
						BattleManager.getInstance().shakeCamera(m_shakeCamera);
				if(m_hitEffect)
						Game79Spawner.Spawn(m_hitEffect,transform.position,Quaternion.identity,false);

				// Each returned unit, if any, is reported with splash true.
				List<BattleUnitServlet> units = BattleManager.getInstance().splashDamage(new Vector2(m_tr.transform.position.x,m_tr.transform.position.z),ds,targetTeam);          
				if(units != null && units.Count > 0)
				{
						foreach (BattleUnitServlet unit in units) 
								{
										if(f_onHitTarget!=null)
												f_onHitTarget(unit,true);
								}
				}

		}
}
