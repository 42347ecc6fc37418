/// <summary>
/// Whether a campaign can be entered; PASSED is the same state as PASS.
/// </summary>
public enum CampaignStatus
{
	HIDE,
	LOCK,
	UNAVAILABLE,
	DISABLE,
	ALLOW,
	PASS,
	PASSED = PASS
}
