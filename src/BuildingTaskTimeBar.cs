/*
 * Progress bar for a building task. After init supplies a building, each frame while its status
 * isn't NORMAL, the slider shows (totalTime - expiredTime) / totalTime capped at 1, and the label
 * shows expiredTime formatted as time.
 */
using UnityEngine;

public class BuildingTaskTimeBar : MonoBehaviour
{
	
	public UILabel timeLabel;
	

	public UISlider timeSlider;
	
	private Building building;

    // Use this for initialization
    void Start()
    {
	}
	
	// Update is called once per frame
	void Update()
	{
        if (building != null && building.getBuildingStatus() != BuildingStatus.NORMAL)
		{
			float ratio = (float) ((building.totalTime - building.expiredTime)/ building.totalTime);
            ratio = Mathf.Min(ratio,1);
			timeSlider.value = ratio;
			timeLabel.text = StringConstants.getTime(building.expiredTime);
		}
	}
	
	public void init(Building building)
	{
		this.building = building;
	}
}
