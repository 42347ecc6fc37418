/*
 * Floating tag for one solar system. CreateStellarTag builds the UI named "StellarTag", colours
 * the name and binds the solar; Start caches the widget and tween. Update fades the tag in and
 * reacts only to changes in the solar's camp side and output multiplier, and callers push jump
 * status through setJumpStatus to drive the move label.
 */
using UnityEngine;

public class StellarTag : MonoBehaviour
{

	public UILabel nameLabel;
	public UILabel moveLabel;
	public UISlider timeSlider;
	public UISprite campIcon;
	public UILabel multi2Label;
	public UILabel multi3Label;

	private TweenScale tweener;

	Solar solar;

	public UIWidget thisWidget;

	/// <summary>
	/// -1 means no camp, which is the value Update derives when solar.camp is null, so an unowned
	/// solar causes no change.
	/// </summary>
	int campSide = -1;

	double outputMuti;
	
	public static StellarTag CreateStellarTag(Solar solar, GameObject parent = null)
	{
		StellarTag tag = UIUtil.createComponentUI("StellarTag", parent, false, false) as StellarTag;
		tag.nameLabel.text = "[C0C0C0]" + solar.name + "[-]";
		tag.solar = solar;
		return tag;
	}

	// Use this for initialization
	void Start () 
	{
		thisWidget = GetComponent<UIWidget>();
		campIcon.enabled = false;

		tweener = moveLabel.GetComponent<TweenScale>();
	}

	SolarJumpStatus jumpStatus;
	
	// Update is called once per frame
	void Update () 
	{
		// While the universe exists but is not initialised, the tag stays invisible. After that,
		// alpha rises by deltaTime and reaches 1 in about a second.
		if(Universe.getInstance() != null && !Universe.getInstance().isInited())
		{
			thisWidget.alpha = 0;
		}
		else if(thisWidget.alpha < 1)
		{
			thisWidget.alpha += Time.deltaTime;
		}
		
		if (campSide != (solar.camp != null ? solar.camp.side : -1)) {
			campSide = (solar.camp != null ? solar.camp.side : -1);
			// The side is used as an index into CAMP_SIDE_ICON and CAMP_SIDE_COLOR, so it must be
			// valid for both.
			if(campSide >= 0)
            {
                campIcon.enabled = true;
                campIcon.spriteName = StringConstants.CAMP_SIDE_ICON[campSide];
                nameLabel.text = StringConstants.CAMP_SIDE_COLOR[campSide] + solar.name + "[-]";
			}
			else
			{
				campIcon.enabled = false;
			}
		}

		// outputMuti starts at 0, so the first frame applies any nonzero multiplier. Only a value
		// of 2 or 3 shows a label.
		if (solar.outputMulti != outputMuti) {
			outputMuti = solar.outputMulti;
			multi2Label.gameObject.SetActive(outputMuti == 2.0f);
			multi3Label.gameObject.SetActive(outputMuti == 3.0f);
		}
	}
	
	public void setJumpStatus( SolarJumpStatus s )
	{
		// Repeated calls with the same status do nothing, so the tween is not restarted each time.
		if( jumpStatus != s )
		{
			jumpStatus = s;
			if( s == SolarJumpStatus.CAN_JUMP )
			{
				moveLabel.text = StringConstants.JUMP_STATUS_CAN_JUMP;
				moveLabel.color = Color.green;
				
				if( tweener != null && DataStore.currentPlayer.starWarData != null )
				{
					// The pulse plays only when the player holds at least jumpHe3Need he3;
					// otherwise the tween is disabled.
					if( DataStore.currentPlayer.starWarData.he3 >= Universe.jumpHe3Need )
					{
					tweener.enabled = true;
						tweener.PlayForward();
					}
					else 
					{
						tweener.enabled = false;
					}
				}
			}
			else if ( s == SolarJumpStatus.CAN_ATTACK )
			{
				moveLabel.text = StringConstants.JUMP_STATUS_CAN_ATTACK;
				moveLabel.color = Color.red;
				
				if( tweener != null && DataStore.currentPlayer.starWarData != null )
				{
					if( DataStore.currentPlayer.starWarData.he3 >= Universe.jumpHe3Need )
					{
					tweener.enabled = true;
						tweener.PlayForward();
					}
					else 
					{
						tweener.enabled = false;
					}
				}
			}
			else 
			{
				// Other statuses only clear the text, leaving the colour and tween as they were.
				moveLabel.text = string.Empty;
			}
		}
	}
}
