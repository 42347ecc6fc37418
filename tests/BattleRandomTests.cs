/*
 * Checks BattleRandomUtil with a 100-number series where entry i is i x 7 + 3. Starting at index
 * 98 gives 689, then 696, then wraps to 3, and a three-number series is refused.
 */
using System.Linq;
using Xunit;

public class BattleRandomTests
{
	private static string Series()
	{
		return string.Join(",", Enumerable.Range(0, 100).Select(i => (i * 7 + 3).ToString()));
	}

	[Fact]
	public void ReplaysTheSeriesFromTheStartIndexAndWrapsAfterAHundred()
	{
		BattleRandomUtil.initRandom(Series(), 98);
		Assert.Equal(98 * 7 + 3, BattleRandomUtil.getRandomValue());
		Assert.Equal(99 * 7 + 3, BattleRandomUtil.getRandomValue());
		Assert.Equal(3, BattleRandomUtil.getRandomValue());
	}

	[Fact]
	public void AShortSeriesIsRefused()
	{
		Assert.ThrowsAny<System.Exception>(() => BattleRandomUtil.initRandom("1,2,3", 0));
	}
}
