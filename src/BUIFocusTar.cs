/*
 * Switches the focus-target indicator between a cooldown countdown and a ready state. The caller
 * passes the remaining cooldown through updateTime. The ready flag makes each switch happen only
 * once per transition.
 */
using UnityEngine;

public class BUIFocusTar : MonoBehaviour {

    public UISprite ftSpr;

    public UILabel ftTimerLabel;

    public TweenScale tween;

    bool ready = true;


	// Use this for initialization
	void Awake () {
        ftTimerLabel.gameObject.SetActive(false);
        ready = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only the first positive time after ready, or the first non-positive time after a cooldown,
    /// triggers the switch. The countdown text updates on every positive call.
    /// </summary>
    public void updateTime(float time)
    {
        if (time <= 0)
        {
            if (!ready)
            {
                ready = true;
                focusTarReady();
            }
        }
        else {
            if (ready)
            {
                ready = false;
                focusTarCD();
            }
            refreshTime(time);
        }
    }

    private void refreshTime(float time)
    {
        // Rounds up for display. For example, 2.3 shows "3" and 0.4 shows "1", so "0" never
        // appears during a cooldown.
        ftTimerLabel.text = ((int)time+1).ToString();
    }

    /// <summary>
    /// Resets and stops the scale tween while counting down. focusTarReady plays it again.
    /// </summary>
    private void focusTarCD()
    {
        ftTimerLabel.gameObject.SetActive(true);
        tween.ResetToBeginning();
        tween.enabled = false;
    }

    private void focusTarReady()
    {
        ftTimerLabel.gameObject.SetActive(false);
        tween.PlayForward();
        tween.enabled = true;
    }
}
