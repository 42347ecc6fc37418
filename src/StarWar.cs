/// <summary>
/// Data record for a star war: status, phase end times, galaxy and reward tables. Its four int
/// constants take their values from StarWarStatus, so status can be compared with them without a
/// cast.
/// </summary>
public class StarWar : DataObject
{
	public StarWar()
	{
	}

	public const int PREPARE = (int)StarWarStatus.PREPARE;
	public const int FIGHT = (int)StarWarStatus.FIGHTING;
	public const int FIGHT_RESULT = (int)StarWarStatus.SETTLE;
	public const int REWARD = (int)StarWarStatus.FINISH;

	public int status { get; set; }

	public double startTime { get; set; }

	public double prepareEndTime { get; set; }

	public double fightEndTime { get; set; }

	public double finalEndTime { get; set; }

	public Galaxy galaxy { get; set; }

	public LootTable[] playerDailyRankingRewards { get; set; }

	public LootTable[] playerFinalRankingRewards { get; set; }

	public LootTable[] allianceRankingRewards { get; set; }

	public LootTable[] campRankingRewards { get; set; }
}
