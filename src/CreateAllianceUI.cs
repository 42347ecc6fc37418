using UnityEngine;

/// <summary>
/// Popup to found an alliance: name, notice, contact, admittance type and level. On success every
/// popup closes and the new alliance's info screen opens.
/// </summary>
public class CreateAllianceUI : PopFVUI
{
	public UILabel inputname;
	public UILabel inputinfo;
	public UILabel inputQQ;
	public UILabel allianceType;
	public UILabel limitLevel;

	/// <summary>
	/// The quit penalty and an empty name are refused here with a tip; nothing is sent then.
	/// </summary>
	public void quedingButton()
	{
		Player p = DataStore.currentPlayer;
		if (p.restQuitAlliancePunishTime > 0)
		{
			// Penalty seconds split into h/m/s, e.g. 3725 gives 1, 2, 5.
			int restHour = ((int)p.restQuitAlliancePunishTime) / 3600;
			int restMin = ((int)p.restQuitAlliancePunishTime % 3600) / 60;
			int restSec = ((int)p.restQuitAlliancePunishTime % 3600) % 60;
			TipUtil.createInfoTip(string.Format(StringConstants.CAN_CREATE_ALLIANCE, restHour, restMin, restSec));
			return;
		}

		if (inputname.text == string.Empty)
		{
			TipUtil.createInfoTip(StringConstants.NANE_EMPTY_NOT_CREATE);
			return;
		}

		// Admittance type is taken by matching the displayed label text; an unmatched label sends
		// an empty string.
		string admittanceType = string.Empty;
		if (allianceType.text == StringConstants.ANYONE)
		{
			admittanceType = 0.ToString();
		}
		else if (allianceType.text == StringConstants.ADMIT_JOIN_ALLIANCE)
		{
			admittanceType = 1.ToString();
		}
		else if (allianceType.text == StringConstants.REFUSE_EVERYONE)
		{
			admittanceType = 2.ToString();
		}
		// On this platform the contact text goes in the last argument instead of the second.
		if (PlatformManager.isMELVOFEN())
		{
			AllianceAction.foundAlliance(inputname.text, string.Empty, admittanceType, limitLevel.text, inputinfo.text, foundAllianceCallBack, inputQQ.text);
		}
		else
		{
			AllianceAction.foundAlliance(inputname.text, inputQQ.text, admittanceType, limitLevel.text, inputinfo.text, foundAllianceCallBack, string.Empty);
		}
	}

	public void foundAllianceCallBack(Result r)
	{
		removeAllUI();
		AllianceInfoUI info = UIUtil.createComponentUI("AllianceInfoUI", null, true, false) as AllianceInfoUI;
		UIUtil.addBGCB(info.gameObject, info.fanhui);
	}

	public void fanhui()
	{
		UIUtil.removeUI(gameObject);
	}
}
