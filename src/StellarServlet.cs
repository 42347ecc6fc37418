/*
 * Shows a solar system's main star as a tappable icon in the galaxy view. init binds the icon to a
 * Solar, creates its StellarTag label and adds a tap gesture that asks Universe to jump to that
 * solar. Update then polls the jump status about once a second and keeps the label on the star's
 * UI position. currentPlayerStay and changeAlpha control a marker effect that is created the first
 * time it is needed.
 */
using UnityEngine;
using TouchScript.Gestures;

/// <summary>
/// Stellar servlet. 恒星，即星系主星图标。
/// </summary>
public class StellarServlet : MonoBehaviour
{
    public Solar solar; 
    GameObject currentMark;
    GameObject guideArrow;
    public ParticleSystem particle;
    StellarTag stellarTag;
    SolarJumpStatus  jumpStatus;

    /// <summary>
    /// Counts down in seconds. Because it starts at zero, the first Update after init refreshes the
    /// jump status at once.
    /// </summary>
    float refreshJumpStatusTimer = 0;

    void Start()
    {
        particle= GetComponentInChildren<ParticleSystem>();
    }

    /// <summary>
    /// 玩家最近的solar所在的stellarServlet。
    /// </summary>
    public bool currentPlayerStay
    {
        get { 
            // The value is stored on the Solar itself, so it is shared with any other code that
            // reads hostPlayerStay.
            return solar.hostPlayerStay;
        }
        set {
            solar.hostPlayerStay=value;
     
            if (value)
            {
                // The marker is created on first use and afterwards only played or stopped.
                if (currentMark == null)
                    currentMark = Util.createGameObject("SolarGuideArrow",Vector3.zero,Quaternion.identity,gameObject);
                currentMark.particleSystem.Play();
            }
            else if (currentMark != null)
            {
                currentMark.particleSystem.Stop();
            }
        }
    }

    /// <param name="alpha"></param>
    public void changeAlpha(float alpha)
    {
        if (particle != null) {
            particle.startColor = new Color(1,1,1,alpha);
        }
        if (currentMark != null) {
            // The marker stays active only at full opacity, so any fade such as 0.5 hides it.
            currentMark.SetActive(alpha == 1);
            if (currentPlayerStay) currentMark.particleSystem.Play();
            else currentMark.particleSystem.Stop();
        }
    }

    void showGuideArrow()
    {
        // The arrow is created the first time it is needed and shown only for CAN_JUMP or
        // CAN_ATTACK; any other status hides an existing arrow.
        if (jumpStatus == SolarJumpStatus.CAN_JUMP || jumpStatus == SolarJumpStatus.CAN_ATTACK)
        {
            if (guideArrow == null)
                guideArrow = Util.createGameObject("StellarArrow", Vector3.zero, Quaternion.identity, gameObject);
            guideArrow.SetActive(true);
        }
        else if (guideArrow != null)
            guideArrow.SetActive(false);
    }

    void Update()
    {
        //一下是星系主星位置显示名称
        if (stellarTag != null)
        {
            // This block only runs once init has created the tag. Resetting the timer to 1 means
            // getJumpStatus is polled about once per second rather than every frame.
            refreshJumpStatusTimer -= Time.deltaTime;
            if (refreshJumpStatusTimer < 0)
            {
                refreshJumpStatusTimer = 1;
                jumpStatus = solar.getJumpStatus();
                stellarTag.setJumpStatus(jumpStatus );
            }

            // The tag follows the star's projected UI position every frame and is visible only
            // while Universe is in galaxy status.
            Vector2 uiPos = Universe.getInstance().getPositionOnUI(transform.position);
            stellarTag.transform.localPosition = uiPos;
            stellarTag.gameObject.SetActive(Universe.getInstance().status == Universe.STATUS_GALAXY);
        }
    }

    public void init(Star star)
    {
        // If the Star is not a Solar, solar is left null.
        solar = star as Solar;

        stellarTag = StellarTag.CreateStellarTag(solar,GameRoot.starScreen);
        TapGesture tapGesture = gameObject.AddComponent<TapGesture>();
        tapGesture.Tapped += onTapped;
  
    }

    public void onTapped(object sender, System.EventArgs e)
    {
        Universe.getInstance().jumpSolar(solar);
    }

    public void OnDisable()
    {
        // The tag is a separate object made by CreateStellarTag rather than a child here, so it is
        // destroyed explicitly.
        if (stellarTag != null &&stellarTag.gameObject!=null)
            Destroy(stellarTag.gameObject);
    }

}
