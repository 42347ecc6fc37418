/*
 * List entry for a destination that shows either a fixed place chosen by a type number or a
 * campaign with its remaining attempts and lock state. Clicks are forwarded to the onClick
 * delegate only while responseOnclick is true. Both SetData overloads store their input and call
 * refresh, which applies the type first and the campaign after, so a campaign's name wins.
 */
using UnityEngine;

public class PathwayIcon : MonoBehaviour
{
    public GameRoot.VOF onClick;
    public bool responseOnclick;
    public UILabel nameLabel;
    public UILabel progressLabel;
    public UISprite iconSprite;
    public Campaign localCampaign;
    public UILabel nandu;

    /// <summary>
    /// -1 matches no branch in refresh, so nothing type-based is drawn until SetData(int) is
    /// called.
    /// </summary>
    public int localType = -1;
    // Use this for initialization
    void Awake()
    {
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static PathwayIcon CreateIcon(GameObject parent, bool response = true)
    {
        PathwayIcon ui = (PathwayIcon)UIUtil.createComponentUI("PathwayIcon", parent, false, false, null);
        ui.responseOnclick = response;
        return ui;
    }

    public void SetData(Campaign campaign = null)
    {
        // A null campaign keeps the one already stored and only redraws.
        if (campaign != null)
        {
            this.localCampaign = campaign;
        }
        refresh();
    }

    public void SetData(int type)
    {
        localType = type;
        refresh();
    }

    public void refresh()
    {
        // Types 0, 1, 3 and 4 each set a fixed name and a green go-to label; any other value
        // leaves the labels as they are.
        if (localType == 0)//竞技场
        {
            nameLabel.text = StringConstants.ARENA;
            progressLabel.text = StringConstants.GO_TO;
            progressLabel.color = Color.green;
        }
        else if (localType == 1)//宝箱游历
        {
            nameLabel.text = StringConstants.CHEST;
            progressLabel.text = StringConstants.GO_TO;
            progressLabel.color = Color.green;
        }
        else if (localType == 3)//掠夺者商店
        {
            nameLabel.text = StringConstants.PLUNDER_STORE;
            progressLabel.text = StringConstants.GO_TO;
            progressLabel.color = Color.green;
        }
        else if (localType == 4)//征途商店
        {
            nameLabel.text = StringConstants.EXPEDITION_STORE;
            progressLabel.text = StringConstants.GO_TO;
            progressLabel.color = Color.green;
        }

        if (localCampaign != null)
        {
            if (localCampaign.difficulty == 1)
            {
                nandu.gameObject.SetActive(true);
            }
            nameLabel.text = localCampaign.templeteName;
            // Remaining attempts: a rushLimit of 3 with rushTimes 1 shows (2/3); a limit of 0, or
            // a negative limit other than -1, leaves the label unchanged.
            if (localCampaign.rushLimit > 0)
            {
                progressLabel.text = "(" + (localCampaign.rushLimit - localCampaign.rushTimes) + "/" + localCampaign.rushLimit + ")";
            }
            else if (localCampaign.rushLimit == -1)//无限
            {
                progressLabel.text = string.Empty;
            }
            // Being enterable turns clicks back on even if CreateIcon turned them off.
            if (localCampaign.enterable)
            {
                responseOnclick = true;
            }
            else
            {
                progressLabel.text = StringConstants.NOT_UNLOCK_;
                progressLabel.color = Color.red;
                responseOnclick = false;
            }
        }
    }

    /// <summary>
    /// NGUI sends OnClick to the object when it is clicked.
    /// </summary>
    public void OnClick()
    {
        if (responseOnclick)
        {
            this.onClick(gameObject);
        }
    }
}
