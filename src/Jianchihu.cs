/*
 * Mech unit whose turret Animation, found in Awake, plays alongside the body. nextPose plays the
 * body and gun pose together every 10 seconds, attack animates only the gun, and idle just stops
 * the body if it is running.
 */
using UnityEngine;

public class Jianchihu : MechServlet
{
	public Animation gunAnimation;

	protected override void Awake()
	{
		base.Awake();
		if (this.m_turretTransform)
		{
			this.gunAnimation = this.m_turretTransform.GetComponentInChildren<Animation>();
		}
	}

	protected override void nextPose()
	{
		if (this.m_animation.GetClip(this.poseList[this.currentPose]) != null)
		{
			// The gun pose plays only when the body has that clip.
			this.m_animation.Play(this.poseList[this.currentPose]);
			this.gunAnimation.Play(this.poseList[this.currentPose]);
		}
		this.currentPose++;
		if (this.currentPose == this.poseList.Length)
		{
			this.currentPose = 0;
		}
		this.nextPoseTime = 10f;
	}

	public override void unitActionAttack()
	{
		if (this.gunAnimation != null)
		{
			this.gunAnimation.Play(GameConstants.ANI_LABEL_ATTACK);
		}
	}

	public override void unitActionIdle()
	{
		if (this.m_animation.IsPlaying(GameConstants.ANI_LABEL_RUN))
		{
			this.m_animation.Stop();
		}
	}
}
