/*
 * Base component for manor units. On enable it finds the model's UnitServlet, adds a ground shadow
 * and prepares an AudioSource. On disable it despawns the shadow and range indicator and then
 * removes itself. Subclasses override doStart and onManorLogicFrame, and the base frame keeps the
 * volume in step with the camera sound setting.
 */
using UnityEngine;

public class ManorUnitServlet : MonoBehaviour, ManorServlet
{
    public string m_prefabName;
    protected UnitServlet m_unitServlet;
    protected GameObject m_shadow;
    public bool inited;

    public UnitServlet unitServlet;

    [HideInInspector]
    public RangeIndicator m_rangeIndicator;
    
    protected float targetRange;

    protected float unitScale = 1f;


	// Use this for initialization
	void Start ()
    {
        doStart();
	}

    public virtual void OnEnable()
    {
        // Without a UnitServlet, no shadow or audio is set up.
        unitServlet = GetComponent<UnitServlet>();
        if (unitServlet == null)
        {
            return;
        }
        if (unitServlet.shadowRadius > 0f)
        {
            GameObject shadowPrefab;
            ResourceManager.tryFindPrefab("Shadow", out shadowPrefab);
            m_shadow = Game79Spawner.Spawn(shadowPrefab, false);
            m_shadow.transform.parent = this.transform;
            // The shadow lies flat just above the ground, shifted forward by 0.2 of the radius and
            // scaled by 2.3 × radius × unitScale; a radius of 1 gives scale 2.3 and an offset of
            // 0.2.
            m_shadow.transform.localPosition = new Vector3(0, 0.05f, unitServlet.shadowRadius * 0.2f);
            m_shadow.transform.localEulerAngles = new Vector3(90, 0f, 0f);
            m_shadow.transform.localScale = Vector3.one * unitServlet.shadowRadius * 2.3f * unitScale;
            m_shadow.transform.parent = this.transform;
        }
        if (audio == null)
        {
            gameObject.AddComponent<AudioSource>();
            // The audio property now returns the AudioSource that was just added.
            audio.playOnAwake = true;
            audio.rolloffMode = AudioRolloffMode.Linear;
        }

        audio.Stop();
        audio.mute = false;
    }

    protected virtual void doStart()
    {
    }

    public virtual void OnDisable()
    {
        if(m_shadow != null)
        {
            Game79Spawner.Destroy(m_shadow, false);
            m_shadow = null;
        }
        if (m_rangeIndicator != null)
        {
            Game79Spawner.Destroy(m_rangeIndicator.gameObject, false);
            m_rangeIndicator = null;
        }
        // The component does not survive a disable, so re-enabling the GameObject does not bring
        // it back.
        UnityEngine.Object.Destroy(this);
    }

    public virtual void onManorLogicFrame()
    {
        if (audio != null)
        {
            audio.volume = GameRoot.cameraSound.soundVolume;
        }
        if (!inited)
        {
            return;
        }
    }

    public void showRangeIndicator(float range, int type)
    {
        if (m_rangeIndicator == null)
        {
            GameObject prefab;
            // Type 0 picks the attack indicator and any other value the shield indicator; the
            // indicator is made once and then reused.
            ResourceManager.tryFindPrefab(type == 0 ? "AttackRangeIndicator" : "ShieldRangeIndicator", out prefab);
            GameObject asset = Game79Spawner.Spawn(prefab, Vector3.up, Quaternion.identity, false);

            asset.transform.parent = transform;
            asset.transform.localPosition = Vector3.up;
            asset.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
            m_rangeIndicator = asset.GetComponent<RangeIndicator>();
            m_rangeIndicator.setRadius(0f);
        }
        // Each show restarts the indicator from radius 0, while targetRange keeps the requested
        // radius.
        if (!m_rangeIndicator.gameObject.activeSelf)
        {
            m_rangeIndicator.gameObject.SetActive(true);
            m_rangeIndicator.setRadius(0f);
        }
        targetRange = range;
    }

    public void hideRangeIndicator()
    {
        if (m_rangeIndicator)
        {
            m_rangeIndicator.gameObject.SetActive(false);
        }
    }
}
