/*
 * Mech unit with a separate turret animation and three stepper components. Awake finds the
 * turret's Animation and Start speeds up both run clips to 1.5. Each action method drives the body
 * and gun animations together, starting the steppers for running and stopping them for idle and
 * attack.
 */
using UnityEngine;

public class Heiguafu : MechServlet
{
	public Stepper stepperF;

	public Stepper stepperM;

	public Stepper stepperB;

	public Animation gunAnimation;

	protected override void Awake()
	{
		base.Awake();
		if (this.m_turretTransform)
		{
			this.gunAnimation = this.m_turretTransform.GetComponentInChildren<Animation>();
		}
	}

	/// <summary>
	/// The speed-up applies only when both animations have a run clip, keeping body and gun in
	/// step.
	/// </summary>
	protected override void Start()
	{
		if (this.gunAnimation && this.m_animation && this.gunAnimation[GameConstants.ANI_LABEL_RUN] && this.m_animation[GameConstants.ANI_LABEL_RUN])
		{
			this.m_animation[GameConstants.ANI_LABEL_RUN].speed = 1.5f;
			this.gunAnimation[GameConstants.ANI_LABEL_RUN].speed = 1.5f;
		}
	}

	/// <summary>
	/// Cross-fades body and gun to the current pose, advances currentPose with wraparound, queues
	/// the following pose behind it and sets a 5-second wait. Each animation plays only the clips
	/// it has. Example: with three poses and currentPose 2, it plays pose 2, wraps to 0 and queues
	/// pose 0.
	/// </summary>
	protected override void nextPose()
	{
		if (this.m_animation.GetClip(this.poseList[this.currentPose]) != null)
		{
			this.m_animation.CrossFade(this.poseList[this.currentPose]);
		}
		if (this.gunAnimation.GetClip(this.poseList[this.currentPose]) != null)
		{
			this.gunAnimation.CrossFade(this.poseList[this.currentPose]);
		}
		this.currentPose++;
		if (this.currentPose == this.poseList.Length)
		{
			this.currentPose = 0;
		}
		if (this.m_animation.GetClip(this.poseList[this.currentPose]) != null)
		{
			this.m_animation.CrossFadeQueued(this.poseList[this.currentPose]);
		}
		if (this.gunAnimation.GetClip(this.poseList[this.currentPose]) != null)
		{
			this.gunAnimation.CrossFadeQueued(this.poseList[this.currentPose]);
		}
		this.nextPoseTime = 5f;
	}

	/// <summary>
	/// On each animation that has the clips, attack plays once and idle is queued after it; all
	/// three steppers stop.
	/// </summary>
	public override void unitActionAttack()
	{
		if (this.m_animation != null)
		{
			if (this.m_animation[GameConstants.ANI_LABEL_ATTACK] != null)
			{
				this.m_animation.CrossFade(GameConstants.ANI_LABEL_ATTACK);
			}
			if (this.m_animation.GetClip(GameConstants.ANI_LABEL_IDLE) != null)
			{
				this.m_animation.CrossFadeQueued(GameConstants.ANI_LABEL_IDLE);
			}
		}
		if (this.gunAnimation != null)
		{
			if (this.gunAnimation[GameConstants.ANI_LABEL_ATTACK] != null)
			{
				this.gunAnimation.CrossFade(GameConstants.ANI_LABEL_ATTACK);
			}
			if (this.gunAnimation.GetClip(GameConstants.ANI_LABEL_IDLE) != null)
			{
				this.gunAnimation.CrossFadeQueued(GameConstants.ANI_LABEL_IDLE);
			}
		}
		this.stepperF.stop();
		this.stepperM.stop();
		this.stepperB.stop();
	}

	/// <summary>
	/// The gun's idle restarts only when it isn't already playing, so repeated idle calls don't
	/// restart its cross-fade.
	/// </summary>
	public override void unitActionIdle()
	{
		base.unitActionIdle();
		if (this.gunAnimation != null && this.gunAnimation[GameConstants.ANI_LABEL_IDLE] != null && !this.gunAnimation.IsPlaying(GameConstants.ANI_LABEL_IDLE))
		{
			this.gunAnimation.CrossFade(GameConstants.ANI_LABEL_IDLE);
		}
		this.stepperF.stop();
		this.stepperM.stop();
		this.stepperB.stop();
	}

	/// <summary>
	/// base.unitActionRun handles the body; the gun follows with its own run clip.
	/// </summary>
	public override void unitActionRun(bool forward = true)
	{
		base.unitActionRun(forward);
		if (this.gunAnimation != null && this.gunAnimation[GameConstants.ANI_LABEL_RUN] != null)
		{
			this.gunAnimation.CrossFade(GameConstants.ANI_LABEL_RUN);
		}
		this.stepperF.start();
		this.stepperM.start();
		this.stepperB.start();
	}
}
