/*
 * One row of the alliance member grid. AllianceInfoUI creates it under the grid and fills it with
 * SetData, and clicks reach onClick only while responseOnclick is true.
 */
using UnityEngine;

public class AllianceMemberIcon : MonoBehaviour
{
    public GameRoot.VOF onClick;
    public bool responseOnclick;
    public UILabel allianceID;
    public UILabel alliancename;
    public UILabel level;
    public UILabel president;
    public UILabel member;
    public Player localPlayer;
    public UISprite highlight;
    public AllianceInfoUI infoUI;
    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// response defaults to true. When it is false, OnClick ignores clicks and onClick may stay
    /// unassigned.
    /// </summary>
    public static AllianceMemberIcon CreateIcon(GameObject parent, bool response = true)
    {
        AllianceMemberIcon icon = UIUtil.createComponentUI("AllianceMemberIcon", parent) as AllianceMemberIcon;
        icon.responseOnclick = response;
        return icon;
    }

    /// <summary>
    /// A null player keeps the previous localPlayer, so SetData(null) only redraws the existing
    /// data.
    /// </summary>
    public void SetData(Player player)
    {
        if (player != null)
        {
            localPlayer = player;
        }
        refresh();
    }
    public void refresh()
    {
        if (localPlayer != null)
        {
            allianceID.text = localPlayer.name;
            level.text = localPlayer.level.ToString();
            president.text = localPlayer.plunderCup + string.Empty;
            // Without allianceData the contribution label keeps its previous text.
            if (localPlayer.allianceData != null)
            {
                member.text = localPlayer.allianceData.contribution + string.Empty;
            }
            // Jobs 0 and 1 set the text and turn it yellow, and job 2 sets only the text. Any
            // other value leaves both text and colour as they were.
            switch (localPlayer.allianceJob)
            {
                case 0:
                    alliancename.text = StringConstants.ALLIANCE_LEADER;
                    alliancename.color = Color.yellow;
                    break;
                case 2:
                    alliancename.text = StringConstants.ALLIANCE_MEMBER;
                    break;
                case 1:
                    alliancename.text = StringConstants.ALLIANCE_DEPUTY_LEADER;
                    alliancename.color = Color.yellow;
                    break;
            }
        }
        else
        {
            allianceID.text = string.Empty;
            alliancename.text = string.Empty;
            level.text = string.Empty;
            member.text = string.Empty;
        }
    }

    /// <summary>
    /// onClick is called without a null check, so it must be assigned whenever responseOnclick is
    /// true.
    /// </summary>
    public void OnClick()
    {
        if (responseOnclick)
        {
            onClick(this.gameObject);
        }
    }
}
