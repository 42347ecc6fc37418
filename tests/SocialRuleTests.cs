/*
 * Tests chat filtering, the mail list order and rank names directly in the test process, without a
 * Session. The UI tests reset the frame loop, build a panel or icon from its resource, and call it
 * with hand-built data.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SocialRuleTests
{
	[Fact]
	public void ChatTextLosesTheCharactersThatWouldBreakTheRequest()
	{
		Assert.Equal("a＋b＆c＝d｜e％f，g；h！i＃j＠k", StringConstants.filteChatMessage("a+b&c=d|e%f,g;h!i#j@k"));
		Assert.Equal("tab\tnew\nline", StringConstants.filteChatMessage("t\\ab\tne\u0007w\nli\u001bne"));
	}

	/// <summary>
	/// Builds a category 1 mail. The list test expects statuses 0 and 1 to be shown and 2 to be
	/// left out.
	/// </summary>
	private static Mail NewMail(string subject, int status, double createDate)
	{
		Mail mail = new Mail();
		mail.subject = subject;
		mail.status = status;
		mail.createDate = createDate;
		mail.category = 1;
		return mail;
	}

	/// <summary>
	/// Five mails with createDate 1 to 5: the unread ones come first, newest first (5, then 2),
	/// then the read ones (4, then 1). The status 2 mail is not shown.
	/// </summary>
	[Fact]
	public void TheMailListShowsUnreadThenReadMailEachNewestFirstAndNoAnsweredOnes()
	{
		FrameLoop.Reset();
		EmailPanel panel = (Object.Instantiate(Resources.Load("EmailPanel")) as GameObject).GetComponent<EmailPanel>();
		Player player = new Player();
		player.mailList = new[] { NewMail("old read", 1, 1), NewMail("old unread", 0, 2), NewMail("taken", 2, 3), NewMail("new read", 1, 4), NewMail("new unread", 0, 5) };
		Result result = new Result();
		result.objects = new object[] { player };
		panel.viewMailListCallBack(result);

		List<string> shown = new List<string>();
		foreach (Transform row in panel.mailItemList.transform)
			shown.Add(row.GetComponent<EmailItem>().subject.text);
		Assert.Equal(new[] { "new unread", "old unread", "new read", "old read" }, shown);
	}

	/// <summary>
	/// For leader, deputy and member, the member row and the alliance row must both show the same
	/// StringConstants name for the job.
	/// </summary>
	[Fact]
	public void EveryRankReadsTheSameOnTheMemberRowsAndThePlayerRows()
	{
		FrameLoop.Reset();
		AllianceMemberIcon member = (Object.Instantiate(Resources.Load("AllianceMemberIcon")) as GameObject).GetComponent<AllianceMemberIcon>();
		AllianceIcon row = (Object.Instantiate(Resources.Load("AllianceIcon")) as GameObject).GetComponent<AllianceIcon>();
		string[] names = { StringConstants.ALLIANCE_LEADER, StringConstants.ALLIANCE_DEPUTY_LEADER, StringConstants.ALLIANCE_MEMBER };
		int[] jobs = { AllianceJob.LEADER, AllianceJob.DEPUTY_LEADER, AllianceJob.MEMBER };
		for (int i = 0; i < jobs.Length; i++)
		{
			Player player = new Player();
			player.allianceJob = jobs[i];
			member.SetData(player);
			row.SetData(player);
			Assert.Equal(names[i], member.alliancename.text);
			Assert.Equal(names[i], row.alliancename.text);
		}
	}
}
