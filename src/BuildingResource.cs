/*
 * Drives a floating resource marker. While idle with its model active, the model bobs around
 * height 6 and the whole object spins. Calling havest plays a short sink-and-shrink animation with
 * a particle effect, then hides the model. show and hide toggle the model and keep isShown in step
 * with it.
 */
using UnityEngine;

public class BuildingResource : MonoBehaviour
{
    public GameObject model;
    [HideInInspector]
    public bool isShown = false;



    /// <summary>
    /// havestTimer counts seconds since havest was called. havestStep is 0 when idle and 1 while
    /// the harvest animation runs.
    /// </summary>
    private float havestTimer = 0f;
    private int havestStep = 0;
    private ParticleSystem havestLight;
    void Start()
    {
    }

    void Update()
    {
        if (havestStep > 0)
        {
            havestTimer += Time.deltaTime;
            if (havestStep == 1)
            {
                // For the first half second the model sinks from height 6 to 3 and the object
                // shrinks from scale 1 to 0. At 0.25 s, for example, the model sits at 4.5 and the
                // scale is 0.5. From 0.5 s to 3 s nothing is updated, so the last near-zero scale
                // holds until hide.
                if (havestTimer < 0.5f)
                {
                    model.transform.localPosition = new Vector3(0f, 6f - havestTimer * 6f, 0f);
                    transform.localScale = Vector3.one * (0.5f - havestTimer) * 2f;
                }
                else if (havestTimer > 3f)
                {
                    havestStep = 0;
                    hide();
                }
            }
        }
        else
        {
            if (model.activeSelf)
            {
                // Sin of time × π bobs with a 2-second period and an amplitude of 0.5. The object
                // turns 50 degrees per second. Scale is reset to 1 here so a shrink left by a
                // harvest is undone.
                model.transform.localPosition = new Vector3(0f, 6f + Mathf.Sin(Time.time * 3.1415926f) * 0.5f, 0f);
                transform.localRotation = Quaternion.Euler(0, Time.time * 50f, 0);
                transform.localScale = Vector3.one;
            }
        }
    }

    public void show()
    {
        model.SetActive(true);
        isShown = true;
    }

    public void hide()
    {
        model.SetActive(false);
        isShown = false;
    }

    public void havest()
    {
        havestStep = 1;
        havestTimer = 0f;
        model.SetActive(true);
        // The light effect is created on the first harvest only and reused afterwards. It is
        // parented to this object at its origin with a -90 degree X rotation.
        if (havestLight == null)
        {
            GameObject prefab;
            ResourceManager.tryFindPrefab("HavestLight", out prefab);
            havestLight = (Instantiate(prefab) as GameObject).particleSystem;
            havestLight.transform.parent = transform;
            havestLight.transform.localPosition = Vector3.zero;
            havestLight.transform.localRotation = Quaternion.Euler(-90, 0f, 0f);
        }
        havestLight.Play();
    }

}
