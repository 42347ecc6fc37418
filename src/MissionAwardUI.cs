/*
 * A reward popup that lists loot results in two grids and opens with a shader effect on a
 * background renderer. setShowChestData fills the grids, text and title. fanhui removes the popup
 * and, if deleteUibg is set, hides the shared UI background.
 */
using UnityEngine;

public class MissionAwardUI : PopFVUI {

	public UISprite title;
	public UIGrid gridOne;
	public UILabel text;
	public UIGrid gridMoney;
	public UIButton quedingButton2;

	private LootResult localLootResult;

	public Renderer backrender;


	private int count;
	private float openTimer = 0;
	private Material backMaterial;

	public bool deleteUibg = true;
	public Transform titleTransform;

	public override void onReview()
	{
		backrender.enabled = true;
	}
	
	public override void onHide()
	{
		backrender.enabled = false;
	}
	void Awake()
	{
		base.Awake();
		if (backrender != null)
		{
			// Renderer.materials returns this renderer's own material instances, so animating
			// _Phase does not touch other users of the asset.
			backMaterial = backrender.materials[0];
		}
	}

	void Start () {
		base.Start ();
		
	    transform.localScale = Vector3.one/GameRoot.uiScaleWithDesign;
		init ();
	}
	
	// Update is called once per frame
	void Update () {
		base.Update();
		if (backMaterial != null)
		{
			openTimer += Time.deltaTime;
			// _Phase ramps from 0 to 1 over the first quarter second, e.g. 0.4 at 0.1 s, and then
			// stays at 1.
			if (openTimer < 0.25f)
			{
				backMaterial.SetFloat("_Phase", openTimer * 4);
			}
			else
			{
				backMaterial.SetFloat("_Phase", 1);
			}
		}
	}

	public void init()
	{

	}

	public void setShowChestData(Result r = null,string txt = null, string titleSpriteName = null){
		if(r != null)
		{

			// Every LootResult among the objects is passed to processLootResult, and other object
			// types are skipped. A null txt or title sprite name keeps the existing one.
			for(int i = 0; i<r.objects.Length; i++)
			{
				localLootResult = r.objects[i] as LootResult;
				if(localLootResult != null)
				{
					UIUtil.processLootResult(localLootResult,gridMoney,gridOne);
				}
			}
		}

		if(txt != null)
		   {
				this.text.text = txt;
		   }

		if(titleSpriteName != null)
		{
			this.title.spriteName = titleSpriteName;
		}
		this.refresh();
	}
	
	public void resultCallBack(Result r = null)
	{
		refresh();
	}

	
	public void refresh()
	{
	}

	public void fanhui()
	{
		UIUtil.removeUI(gameObject);
		if (deleteUibg)
		{
			GameRoot.uibg.SetActive(false);
		}

	}
}
