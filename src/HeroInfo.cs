/*
 * Pop-up whose name label shows a counter that rises by one each frame, with a handler that shows
 * an info tip naming what was clicked.
 */
using UnityEngine;

public class HeroInfo : PopFVUI
{
    private Hero hero;
    public UILabel heroName;
    public UIGrid uiGrid;
    private int i;

    public HeroInfo()
    {
    }

    private void Start()
    {
    	testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();
    	testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();
    	testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();
    	testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();
    	testCHI();testCHI();testCHI();testCHI();testCHI();testCHI();
    }

    private void Update()
    {
    	// The counter is post-incremented, so the first frame shows 0.
    	heroName.text = (i++).ToString();
    }

    public void testCHI() {
    }

    public void onhi(string name) {
		TipUtil.createInfoTip("click:" + name);
    }
}
