/*
 * Screen whose onTujian opens the TuJian UI, named tj, and closes it on a background tap.
 */
using UnityEngine;

public class HybUI : FVUI
{
    void Start()
    {
    }
	
    void Update()
    {
    }

	public void onTujian()
	{
		TuJian tj = UIUtil.createComponentUI("TuJian", null, true, false) as TuJian;
		tj.name = "tj";
		UIUtil.addBGCB(tj.gameObject, tj.remove);
	}
}
