/*
 * Shows one of four ad images, picked at random on start, and holds the static showingAD flag true
 * while the panel lives (re-set every frame) until OnDestroy clears it.
 */
using UnityEngine;

public class ADBannerPanel: PopFVUI
{

    public UITexture imgTexture;

    public UITexture adImg1;

    public UITexture adImg2;

    public UITexture adImg3;

    public UITexture adImg4;

    public string url;
    public bool pixelPerfect = true;
    Texture2D mTex;
    public static bool showingAD = false;

    void Start()
    {

        // The int overload of Random.Range excludes its upper bound, so tag is 0 to 3 and exactly
        // one image is active.
        int tag = Random.Range(0, 4);
        adImg1.gameObject.SetActive(tag == 0 ? true : false);
        adImg2.gameObject.SetActive(tag == 1 ? true : false);
        adImg3.gameObject.SetActive(tag == 2 ? true : false);
        adImg4.gameObject.SetActive(tag == 3 ? true : false);
        showingAD = true;
    }

	void Update(){
		showingAD = true;
	}

    void OnDestroy()
    {
        if (mTex != null)
        {
            Object.Destroy(mTex);
        }
        showingAD = false;
    }
}
