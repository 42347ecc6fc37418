/*
 * Shows the current campaign block's name with previous, next and close buttons, and passes button
 * presses on to the map screen and an optional map UI. init must run first: it stores the three
 * flags that the click handlers and Update check, and it shows or hides the buttons to match.
 */
using UnityEngine;

public class CampaignMapWidget : MonoBehaviour {

    public GameObject pane;
    public UILabel labelBlockName;
    public LabelButton nextCBlockBtn;
    public UILabel nextBtnLabel;
    public LabelButton prevCBlockBtn;
    public UILabel prevBtnLabel;
    public LabelButton closeBtn;
    public UILabel closeBtnLabel;

    public CampaignMapUI mapUI;

    bool _hasPrev = false;
    bool _hasNext = false;
    bool _nextEnable = false;

    void Start() {

    }

    void OnEnabled() {
        _hasPrev = false;
        _hasNext = false;
        _nextEnable = false;
    }

    /// <summary>
    /// Moves forward only when a next block exists and is enabled. Each of the two targets is
    /// called when present, so both may switch blocks on one click.
    /// </summary>
    public void onClickNextCBlockBtn() {
        if (_hasNext && _nextEnable){
            if (MapScreen.instance != null)
                MapScreen.instance.changeToNextCpgBlock();
            if (mapUI != null)
                mapUI.changeToNextCpgBlock();
        }       
    }
    public void onClickPrevousCBlockBtn() {
        if (_hasPrev){
            if (MapScreen.instance != null)
                MapScreen.instance.changeToPrevCpgBlock();
            if (mapUI != null)
                mapUI.changeToPrevCpgBlock();
        }
            
    }

    public void onClickCloseBtn(GameObject button) {
        ManorManager.getInstance().closeCampaignMap();
    }

    /// <summary>
    /// mapUI defaults to null, which leaves the click handlers calling only MapScreen. The next
    /// button is shown whenever hasNext is true, but it is set to Normal only when nextEnable is
    /// also true.
    /// </summary>
    public void init(string blockLabel, bool hasPrev, bool hasNext, bool nextEnable, CampaignMapUI mapUI = null) {
        labelBlockName.text = blockLabel;
        this.mapUI = mapUI;
        _hasPrev = hasPrev;
        _hasNext = hasNext;
        _nextEnable = nextEnable;
        if (_hasNext)
        {
            this.nextCBlockBtn.gameObject.SetActive(true);
            if (_nextEnable)
                nextCBlockBtn.button.SetState(UIButtonColor.State.Normal, true);
        }
        else
        {
            this.nextCBlockBtn.gameObject.SetActive(false);
        }

        if (_hasPrev)
        {
            this.prevCBlockBtn.gameObject.SetActive(true);
        }
        else
        {
            this.prevCBlockBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// While next is not enabled, the Disabled state is applied again every frame, so any state the
    /// button itself sets is overwritten on the following frame.
    /// </summary>
    void Update() {
        if (!_nextEnable)
        {
            nextCBlockBtn.button.SetState(UIButtonColor.State.Disabled, true);
        }
    }
}
