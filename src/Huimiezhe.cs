/// <summary>
/// Mech unit that starts its stepper when running and stops it on idle or attack; its idle only
/// stops the stepper and doesn't call the base idle.
/// </summary>
public class Huimiezhe : MechServlet
{
	public Stepper stepper;

	public MuzzFlash[] muzzFlashes;

	public override void unitActionIdle()
	{
		this.stepper.stop();
	}

	public override void unitActionRun(bool forward = true)
	{
		base.unitActionRun(forward);
		this.stepper.start();
	}

	public override void unitActionAttack()
	{
		base.unitActionAttack();
		this.stepper.stop();
	}
}
