using UnityEngine;
/// <summary>
/// Rush campaign icon. 掠夺战战报界面掠夺战icon
/// </summary>
public class RushCampaignIcon : MonoBehaviour {
    public GameRoot.VOF onClick;
    public bool responseOnclick;

    public UILabel rushname;
    public UIGrid labelGrid;
    public UIGrid itemGrid;

   /// <summary>
   /// Kept from SetData so refresh can redraw without new arguments.
   /// </summary>
   private LootResult localLootResult;
   private int num;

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
    /// Creates the icon.
    /// </summary>
    /// <returns>The icon.</returns>
    /// <param name="parent">Parent.</param>
    /// <param name="response">If set to <c>true</c> response.</param>
    public static RushCampaignIcon CreateIcon(GameObject parent, bool response = true)
    {
        RushCampaignIcon icon = UIUtil.createComponentUI("RushCampaignIcon", parent) as RushCampaignIcon;
		icon.responseOnclick = response;
        return icon;
    }

    /// <summary>
    /// Sets the data.
    /// </summary>
    /// <param name="lootresult">Lootresult.</param>
    /// <param name="num">Number.</param>
    public void SetData(LootResult lootresult = null, int num = -1 )
    {
        // A null result keeps both the earlier result and its round number.
        if (lootresult != null)
        {
            this.localLootResult = lootresult;
            this.num = num;
        }
        refresh();
    }

    /// <summary>
    /// Refresh the itemGrid and labelGrid
    /// </summary>
    public void refresh()
    {
        if (localLootResult != null)
        {
            // The round number is shown, with -1 when none was given.
            rushname.text = string.Format(StringConstants.ROUND,num);
            UIUtil.processLootResult(localLootResult, labelGrid, itemGrid);
            // The grids are repositioned after processLootResult fills them so the new children
            // lay out.
            itemGrid.Reposition();
            labelGrid.Reposition();
        }
    }


    public void OnClick()
    {
        if (responseOnclick)
        {
            onClick(gameObject);
        }
    }
}
