using System.Collections.Generic;
using Xunit;

/// <summary>
/// The player's own camp choice, which the star-war button asks for before the galaxy opens: nox (level 20,
/// no guild, no camp) chooses one; a guild member without a camp follows the guild's.
/// </summary>
public class CampChoiceJobTests
{
	private static Dictionary<string, object> Player(Session s, string user)
	{
		return s.Server.State.FindAccount(user).Player;
	}

	[Fact]
	public void APlayerWithoutACampChoosesOneAndThenTheGalaxyOpensWithItsCraftAtTheCampsHome()
	{
		using (Session s = new Session())
		{
			s.Script(Session.Login("nox") + "\ncall ManorUI.onStarwarButton\nframes 10");
			Assert.Contains("awardZhixu [AttributeIcon]", s.Run("show ChooseCampUI(Clone)"));
			s.Script("call ChooseCampUI.chooseZhixu\nframes 40");
			Assert.Contains("StellarServlet", s.Run("show Universe(Clone)"));
			Assert.Equal("CAMP_ORDER", (string)((Dictionary<string, object>)Player(s, "nox")["camp"])["label"]);
			Assert.Equal(60104.0, (double)((Dictionary<string, object>)Player(s, "nox")["spaceCraft"])["solarId"]);
		}
	}

	[Fact]
	public void AGuildMemberWithoutACampFollowsTheGuildsCampBeforeTheGalaxy()
	{
		using (Session s = new Session())
		{
			Player(s, "ozzy")["level"] = 20.0;
			Player(s, "ozzy").Remove("camp");
			s.Script(Session.Login("ozzy") + "\nclick MissionAwardUI(Clone)/quedingButton2\nframes 2\ncall ManorUI.onStarwarButton\nframes 10");
			Assert.Contains("Would you like to follow leader's selection to join? Honor", s.Run("show AllianceMemberCampUI(Clone)"));
			s.Script("click AllianceMemberCampUI(Clone)/button1\nframes 5");
			Assert.Equal("CAMP_HONOR", (string)((Dictionary<string, object>)Player(s, "ozzy")["camp"])["label"]);
			s.Script("call ManorUI.onStarwarButton\nframes 40");
			Assert.Contains("StellarServlet", s.Run("show Universe(Clone)"));
		}
	}
}
