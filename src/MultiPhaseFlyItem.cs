/*
 * Holds the state for a projectile meant to fly in phases, each described by an EFIPhaseItem keyed
 * by phase number in a dictionary. Start resets the phase counters, the timer and the destroy
 * delay, and clamps the start delay to at least zero. onBattleLogicFrame hides the item by scaling
 * it to zero while the start delay runs, then advances phaseTimer. phaseEnd destroys the object
 * when the current phase equals lastPhase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class MultiPhaseFlyItem : MonoBehaviour
{
	/// <summary>
	/// Settings for one flight phase: the target, the distance that triggers the phase, start speed
	/// and acceleration, turn rate and its acceleration, the life time, the distance, and a hit
	/// callback.
	/// </summary>
	public class EFIPhaseItem
	{
		public Transform targetTrans;
		public Vector3 targetPos;
		public float triggerDistance;
		public float startSpeed;
		public float accSpeed;
		public float startPalstance;
		public float accPalstance;
		public float lifeTime;
		public float dist;
		public MultiPhaseFlyItem.deleOnHit onHit;
	}
	public delegate void deleOnHit(MultiPhaseFlyItem item);
	private DamageStruct dsSnap;
	public float startDelay;
	public float destoryDelay;
	public float phaseTimer;
	private Dictionary<int, MultiPhaseFlyItem.EFIPhaseItem> phaseItemList;
	private int currentPhase;
	/// <summary>
	/// Both counters start at -1, so phaseEnd destroys the object until a phase number is assigned.
	/// </summary>
	private int lastPhase = -1;
	private float speed;
	private float palstance;
	private Vector3 originalScale;
	private void Start()
	{
		this.currentPhase = -1;
		this.lastPhase = -1;
		this.phaseItemList = new Dictionary<int, MultiPhaseFlyItem.EFIPhaseItem>();
		this.phaseTimer = 0f;
		this.startDelay = Mathf.Max(this.startDelay, 0f);
		this.destoryDelay = 0f;
	}
	private void phaseEnd()
	{
		if (this.currentPhase == this.lastPhase)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
	private void processMove()
	{
	}
	public virtual void onBattleLogicFrame()
	{
		float deltaTime = BattleManager.getInstance().getDeltaTime();
		if (this.startDelay > 0f)
		{
			this.startDelay -= deltaTime;
			// The last non-zero scale is remembered so that it can be restored on the frame the
			// delay runs out; until then the scale stays at zero.
			if (base.transform.localScale != Vector3.zero)
			{
				this.originalScale = base.transform.localScale;
			}
			base.transform.localScale = (this.startDelay > 0f) ? Vector3.zero : this.originalScale;
		}
		else
		{
			this.phaseTimer += deltaTime;
		}
	}
}
