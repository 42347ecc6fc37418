/*
 * Moves the object in a straight line along h_target's direction, turned by its own rotation. It
 * accelerates from rest so that it covers the distance from the origin to h_target in flyTime
 * seconds of battle time.
 */
using UnityEngine;

public class TestPositionGuidedMissile : MonoBehaviour, BattleLogicFrameInterface {

	private float h_accSpeed;
	private float h_speed;
	private Vector3 h_target;

	private Transform m_tranform;

	public float flyTime = 0.3f;
	// Use this for initialization
	void OnEnable () {
		m_tranform = transform;
	}

	public void init (Vector2 h_target, float h_speed) {
		this.h_speed = 0;
		this.h_target = new Vector3 (h_target.x, h_target.y, 0);
		float dist = Vector2.Distance (new Vector2 (0, 0), h_target);
		// From d = a t² / 2, a distance of 9 over 0.3 seconds needs an acceleration of 200.
		h_accSpeed = 2 * dist / (flyTime * flyTime);

		BattleManager.getInstance ().addBattleLogicFrameUnit (this);
	}

	public void onBattleLogicFrame () {
		if (flyTime > 0) {
			// Moves by the average of this frame's start and end speeds times the frame time,
			// which is exact under constant acceleration.
			Vector3 moveDist = m_tranform.rotation * Vector3.Normalize (h_target) *(2 * h_speed + h_accSpeed * BattleManager.getInstance().getDeltaTime()) * BattleManager.getInstance().getDeltaTime () / 2;
			m_tranform.transform.position += moveDist;

			h_speed += h_accSpeed * BattleManager.getInstance().getDeltaTime();
			flyTime -= BattleManager.getInstance().getDeltaTime();
		}
	}
}
