/*
 * Checks ChatMessage.parseSystemAnnounce on the XML held in talk. A SYSTEM_ANNOUNCE gives its talk
 * attribute with &amp; decoded, and a VIP level-up names the player and the VIP level. An unknown
 * element gives null, and cut-off XML throws.
 */
using Xunit;

public class AnnouncementTests
{
	[Fact]
	public void ASystemAnnouncementIsReadFromItsXml()
	{
		ChatMessage message = new ChatMessage();
		message.talk = "<SYSTEM_ANNOUNCE talk=\"Servers restart at 5 &amp; 6\"/>";
		Assert.Contains("Servers restart at 5 & 6", message.parseSystemAnnounce());
		message.talk = "<PLAYER_VIP_LEVELUP playerName=\"Rex\" vipLevel=\"3\"/>";
		string announce = message.parseSystemAnnounce();
		Assert.Contains("Rex", announce);
		Assert.Contains("VIP3", announce);
	}

	[Fact]
	public void AnUnknownOrBrokenAnnouncementGivesNothingOrFails()
	{
		ChatMessage message = new ChatMessage();
		message.talk = "<SOMETHING_ELSE/>";
		Assert.Null(message.parseSystemAnnounce());
		message.talk = "<SYSTEM_ANNOUNCE talk=";
		Assert.ThrowsAny<System.Exception>(() => message.parseSystemAnnounce());
	}
}
