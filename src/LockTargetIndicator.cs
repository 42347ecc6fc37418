/*
 * Spins a marker at 200 degrees per second and plays a shrinking entry animation whenever
 * startAnimEnter is called.
 */
using UnityEngine;

public class LockTargetIndicator : MonoBehaviour {
    public Transform mark;
    float basicScale = 1;
    float exScale = 1;
    static readonly float animTimerMax = 0.4f;
    float animTimer = 0;

    float markAngel = 0;

    // Update is called once per frame
    void Update()
    {
        float deltaTime = Time.deltaTime;

        mark.Rotate(new Vector3(0, deltaTime * 200, 0));

        if (animTimer > 0)
        {
            animTimer -= deltaTime;
            if (animTimer < 0)
            {
                animTimer = 0;
            }

            // Square-root easing: with exScale 2 the size starts at three times basicScale and
            // settles at basicScale when the timer reaches zero.
            float scale = basicScale * (1 + exScale * Mathf.Sqrt(animTimer / animTimerMax));
            transform.localScale = Vector3.one * scale;
        }
    }

    /// <summary>
    /// Input is capped at 6 and halved, so 8 gives a base scale of 3.
    /// </summary>
    public void startAnimEnter(float scale)
    {
        if (scale > 6)
        {
            scale = 6;
        }

        basicScale = scale / 2;
        exScale = 2;

        animTimer = animTimerMax;
    }
}
