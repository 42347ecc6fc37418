/// <summary>
/// Kind of a campaign (battle); the server sends it as a number (Campaign.type).
/// </summary>
public enum CampaignType
{
	NORMAL = 0,
	MAIN = 1,
	ELITE = 2,
	CAMPAIGN = 3,
	PVE_ATTACK = 4,
	PVE_DEFEND = 5,
	PVP_PLUNDER = 6,
	PVP_DUEL_TOWER = 7,
	PVP_YUANZHEN = 8,
	SOLAR_WAR = 9,
	PLANET_REBEL = 10,
	CARGO_SHIP = 11
}
