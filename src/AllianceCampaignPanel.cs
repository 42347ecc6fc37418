/*
 * init stores the alliance and requests its zerg-attack campaign block; the callback fills icons
 * in list order from each CampaignBlock and shows the current player's remaining attempts today.
 */
using UnityEngine;

public class AllianceCampaignPanel : MonoBehaviour {

	public AllianceCampaignIcon[] icons;
	public UILabel chanceRemainLabel;

	private Alliance alliance;

	// Use this for initialization
	void Start () {
	}

	public void init(Alliance alliance){
		this.alliance = alliance;
		refresh();
	}

	private void refresh(){
		AllianceAction.viewAllianceZergAtkCampaignBlock(viewZergAtkCampaignBlockCallback);
	}
	
	private void viewZergAtkCampaignBlockCallback(Result re){
		if(re == null || re.objects == null)
		{
			Debug.Log("?");
			return;
		}
		foreach (object obj in re.objects){
			if(obj is CampaignBlock){
				CampaignBlock cb = obj as CampaignBlock;
				int num = 0;
				// icons is indexed by the position in campaignList, so it needs at least as many
				// entries as there are campaigns.
				foreach(Campaign campaign in cb.campaignList){
					icons[num].init(campaign);
					num++;
				}
			}else if(obj is AllianceData){
			}
		} 
		int remain = DataStore.currentPlayer.allianceData.restZergAtkCampaignTimes;
		chanceRemainLabel.text = string.Format(StringConstants.SURPLUS_TODAY,remain.ToString()) ;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
