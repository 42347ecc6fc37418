/*
 * Tests three text helpers directly: filling numbered placeholders, reading tags from a soldier's
 * description, and looking up key:value effect settings.
 */
using Xunit;

public class TextRulesTests
{
	[Fact]
	public void ReplaceFillsNumberedPlaceholders()
	{
		Assert.Equal("Lv 5 of 10", StringConstants.replace("Lv {0} of {1}", new[] { "5", "10" }));
		// With null values the template comes back unchanged.
		Assert.Equal("{0} stays", StringConstants.replace("{0} stays", null));
	}

	[Fact]
	public void SoldierConfigReadsItsTagsFromTheDescription()
	{
		SoldierConfig config = new SoldierConfig();
		config.setDescription("position:3,info:Fast raider");
		Assert.Equal("3", config.getSoldierConfigPosition());
		Assert.Equal("Fast raider", config.getSoldierConfigInfo());
		config.setDescription("name:x");
		// Without a position tag the position falls back to 9 and the info to an empty string.
		Assert.Equal("9", config.getSoldierConfigPosition());
		Assert.Equal("", config.getSoldierConfigInfo());
	}

	[Fact]
	public void EffectSettingsAreKeyValuePairs()
	{
		Effect effect = new Effect();
		effect.effectSetting = "atk:10;def:5;broken";
		Assert.Equal("10", effect.getEffectValue("atk"));
		Assert.Equal("5", effect.getEffectValue("def"));
		// An entry with no colon gives null.
		Assert.Null(effect.getEffectValue("broken"));
	}
}
