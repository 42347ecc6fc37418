/*
 * Makes a campaign marker on the map tappable and shows its status. OnEnable adds or reuses a tap
 * gesture and box collider, and spawns a shadow sized from the UnitServlet's shadowRadius;
 * OnDisable unhooks and disables these and destroys the shadow. init stores the campaign, and
 * refresh recolours the unit and attaches a status particle. Tapping an unlocked campaign requests
 * its data and focuses the map on this icon; the callback then opens the level UI.
 */
using UnityEngine;
using System;

public class CampaignIcon : MonoBehaviour
{
    protected GameObject m_shadow;

    private UnitServlet unitServlet;
    private BoxCollider boxCollieder;
    private GameObject particle;

    public Campaign campaign;
    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Components are fetched or added, so repeated enable cycles reuse the same ones. The 6×2×6
    /// collider is centred 1 unit up, which puts its base at the icon's origin. unitServlet is only
    /// assigned here, so init, whose refresh uses it, must run after OnEnable.
    /// </summary>
    protected virtual void OnEnable()
    {
        TouchScript.Gestures.TapGesture tapGesture = GetComponent<TouchScript.Gestures.TapGesture>();
        if (tapGesture == null)
        {
            tapGesture = gameObject.AddComponent<TouchScript.Gestures.TapGesture>();
        }
        tapGesture.Tapped += onTapped;
        tapGesture.enabled = true;

        boxCollieder = GetComponent<BoxCollider>();
        if (boxCollieder == null)
        {
            boxCollieder = gameObject.AddComponent<BoxCollider>();
        }
        boxCollieder.size = new Vector3(6, 2, 6);
        boxCollieder.center = new Vector3(0, 1, 0);
        boxCollieder.enabled = true;

        unitServlet = GetComponent<UnitServlet>();
        if (unitServlet.shadowRadius > 0)
        {
            GameObject shadowIcon;
            ResourceManager.tryFindPrefab("Shadow", out shadowIcon);
            m_shadow = Game79Spawner.Spawn(shadowIcon);
            m_shadow.transform.parent = this.transform;
            m_shadow.transform.localPosition = new Vector3(0.0f, 0.5f, -1f);
            m_shadow.transform.localEulerAngles = new Vector3(90f, 180f, 0.0f);
            // The shadow's scale is twice the radius. A radius of 3, for example, gives a scale of
            // 6.
            m_shadow.transform.localScale = Vector3.one * unitServlet.shadowRadius * 2;
        }
    }

    /// <summary>
    /// Removing the same handler that OnEnable added keeps a later re-enable from subscribing it
    /// twice. The collider is disabled rather than removed, so OnEnable finds and reuses it.
    /// </summary>
    protected virtual void OnDisable()
    {
        TouchScript.Gestures.TapGesture tapGesture = GetComponent<TouchScript.Gestures.TapGesture>();
        if (tapGesture)
        {
            tapGesture.Tapped -= onTapped;
            tapGesture.enabled = false;
        }
        if (boxCollieder)
        {
            boxCollieder.enabled = false;
        }
        Game79Spawner.Destroy(m_shadow);
        m_shadow = null;
        if (particle != null)
        {
            Game79Spawner.Destroy(particle);
        }
    }

    /// <summary>
    /// Locked campaigns ignore taps. Otherwise the view request and the map focus start together,
    /// and the level UI appears later through viewCampaignCallback.
    /// </summary>
    public virtual void onTapped(object sender, EventArgs e)
    {
        if (campaign.campaignStatus != CampaignStatus.LOCK)
        {
            CampaignAction.viewCampaign(campaign.label, viewCampaignCallback);
            MapScreen.instance.focusCampaign(this);
        }
    }

    /// <summary>
    /// The level UI and its background are created even when re is null. Only when a result arrives
    /// is its first object used as the campaign and the UI initialised with 0.
    /// </summary>
    public void viewCampaignCallback(Result re)
    {
        GameLevelUI gameLevelUI = UIUtil.createComponentUI("GameLevelUI") as GameLevelUI;
        UIUtil.addBGCB(gameLevelUI.gameObject);
        if (re != null)
        {
            gameLevelUI.campaign = re.objects[0] as Campaign;
            gameLevelUI.init(0);
        }
    }

    public void init(Campaign campaign)
    {
        this.campaign = campaign;
        refresh();
    }

    /// <summary>
    /// Any earlier particle is destroyed first so that repeated refreshes do not stack effects.
    /// LOCK tints red on a low-light layer; ALLOW tints red on a flashing layer and adds
    /// AllowParticle; PASS tints blue on a highlight layer and adds DefeatParticle. A missing
    /// prefab simply leaves no particle.
    /// </summary>
    private void refresh()
    {
        if (particle != null)
        {
            Game79Spawner.Destroy(particle);
        }
        if (campaign.campaignStatus == CampaignStatus.LOCK)
        {
            unitServlet.changeColorAndLayer(Color.red, "lowLightMap");
        }
        else
        {
            if (campaign.campaignStatus == CampaignStatus.ALLOW)
            {
                unitServlet.changeColorAndLayer(Color.red, "focusFlash");
                GameObject prefab;
                if (ResourceManager.tryFindPrefab("AllowParticle", out prefab))
                {
                    particle = Game79Spawner.Spawn(prefab);
                }
            }
            if (campaign.campaignStatus == CampaignStatus.PASS)
            {
                unitServlet.changeColorAndLayer(new Color(0f, 0.3f, 1f), "highLightMap");
                GameObject prefab;
                if (ResourceManager.tryFindPrefab("DefeatParticle", out prefab))
                {
                    particle = Game79Spawner.Spawn(prefab);
                }
            }
        }
        // The particle's scale is shadowRadius / 5, so a radius of 10 gives scale 2. Any Rotate360
        // clip inside it is slowed to a tenth of its normal speed.
        if (particle != null)
        {
            particle.transform.parent = transform;
            particle.transform.localPosition = Vector3.zero;
            particle.transform.localRotation = Quaternion.identity;
            particle.transform.localScale = Vector3.one * unitServlet.shadowRadius/5;

            Animation[] ans = particle.GetComponentsInChildren<Animation>();
            foreach (Animation an in ans)
            {
                AnimationState state = an["Rotate360"];
                if (state != null)
                {
                    state.speed = 0.1f;
                }
            }
        }


    }

}
