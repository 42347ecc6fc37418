/*
 * Shows defend campaigns: Start requests the timing campaign block, and the callback adds a button
 * per campaign, binds each button to the scroll view and shows the player's remaining defense
 * count.
 */
using UnityEngine; 

public class DefendCpgUI : FVUI {
	public UIGrid cpgButtonGrid;
	public UILabel restDefTime;
	public UIScrollView sclView;

	private void Start () {
		init();
        UIUtil.extendBg("ArenaBG", true, true);
	}

	private void init () {
		CampaignBlockAction.viewTimingCampaignBlock(new HttpCommand.success(viewTimingCampaignBlockCallback));
	}

    public void viewTimingCampaignBlockCallback(Result re) {
        object[] objects = re.objects;
        foreach(object obj in objects) {
            if(obj is CampaignBlock) {
                CampaignBlock campaignBlock = obj as CampaignBlock;
                foreach (Campaign campaign in campaignBlock.campaignList) {
                    DefendCpgButton temCompButton = DefendCpgButton.createDefendButton(cpgButtonGrid.gameObject, campaign);
                    // Binding to sclView lets dragging a button scroll the list.
                    temCompButton.uidsv.scrollView = sclView;
                }
                cpgButtonGrid.repositionNow = true;
            }
            // The loop stops after the first object whatever its type, so only objects[0] can
            // supply campaigns.
            break;
        }
        restDefTime.text = StringConstants.TODAY_LAST_DEFENSE_TIME
            + DataStore.currentPlayer.restDefCampaignTimes;
    }

    public void RemoveUI() {
		UIUtil.removeUI(gameObject);
        UIUtil.delExtendBg(true);
	}
	
	public static void deleMCFgotoDefendCpgUI () {
		DefendCpgUI d = UIUtil.createComponentUI("DefendCpgUI", null, true) as DefendCpgUI;
	}
	
	/// <summary>
	/// Order follows the hierarchy of active buttons; an index at or past the count returns null.
	/// </summary>
	public DefendCpgButton getCampaignIcon (int index) {
		DefendCpgButton [] cpgButtonArray = cpgButtonGrid.GetComponentsInChildren<DefendCpgButton>();
        if(index >= cpgButtonArray.Length) {
            return null;
        }
        return cpgButtonArray[index];
	}
}
