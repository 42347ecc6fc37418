using Xunit;

public class AccountJobTests
{
	[Fact]
	public void TheServerListOffersTheLocalServerAndAClickChoosesIt()
	{
		using (Session s = new Session())
		{
			s.Run("call LoginUI.doXuanfu");
			string list = s.Run("show XuanfuUI(Clone)");
			Assert.Contains("name text=\"1 Local\"", list);
			s.Run("click servers/ServerIcon(Clone)");
			Assert.Contains("xuanfuName text=\"1 Local\"", s.Run("show LoginUI(Clone)"));
			Assert.DoesNotContain("XuanfuUI", s.Run("show"));
		}
	}

	[Fact]
	public void ARegisteredAccountLogsInAndANewOneCreatesItsCommander()
	{
		using (Session s = new Session())
		{
			s.Script("type userNameInput newbie\ntype passWordInput pw1\ncall LoginUI.onRegisterButtonClick\nframes 3");
			Assert.Contains("Register successfully", s.Run("show tip"));
			s.Script("call InfoTip.cb\nframes 3");
			string create = s.Run("show CreatePlayerUI(Clone)");
			Assert.Matches("nameInput input=\"[A-Z][a-z]+[A-Z][a-z]+\"", create);
			s.Script("click createButton\nframes 3");
			Assert.Contains("welcome, our conquest", s.Run("show tip"));
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	[Fact]
	public void AWrongPasswordShowsTheErrorTipAndNothingElse()
	{
		using (Session s = new Session())
		{
			s.Script("type userNameInput demo\ntype passWordInput wrong\ncall LoginUI.onLoginButtonClick\nframes 3");
			Assert.Contains("Incorrect password", s.Run("show tip"));
			Assert.Contains("LoginUI(Clone)", s.Run("show"));
			Assert.DoesNotContain("LoadingUI", s.Run("show"));
		}
	}
}
