/*
 * A card for one mech or one blueprint: init stores the source and refresh draws it. A set mech
 * takes priority over config. The mech view shows its icon, accessory slots, hero and assembly red
 * point. The blueprint view shows its icon and the progress toward its first requirement.
 */
using UnityEngine;
using System;

public class MechPane: MonoBehaviour
{
	public UILabel nameLabel;
	public UISlider processSlider;
	public UISprite redPoint;
	public UIGrid accessoryList;
	public UILabel processLabel;
	public Mech mech;
	public AccessoryConfig config;

	ArmorIcon mechIcon;
	BlueprintIcon blueprintIcon;

	[HideInInspector]
	public bool canCreate=false;

	public GameRoot.VOF onClick;

	public static MechPane CreateMechPane(GameObject parent)
	{
		return UIUtil.createComponentUI("MechPane", parent) as MechPane;//生成物件
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void init(Mech mech)
	{
		this.mech = mech;
		refresh();
	}

	public void init(AccessoryConfig mechConfig)
	{
		config = mechConfig;
		refresh();
	}

	private void refresh()
	{
		if (mech != null) {
			nameLabel.text = mech.getColorName();
			// The icon is created once and reused on later refreshes; only its data is reset.
			if(mechIcon == null)
			{
				mechIcon = ArmorIcon.CreateArmorIcon(this.gameObject,false,false);
				mechIcon.transform.localPosition = new Vector3(-135,-100,0);
			}
				mechIcon.SetArmorIconData(mech);//装载机甲信息

				string[] accPosPrefabs = mech.accReqPrefabs.Split(','), accPosStatuss = mech.accPosStatusArr.Split(',');
				// accPosCount counts only non-empty prefabs. So "A,,B" with statuses "1,2" gives A
				// status 1 and B status 2, and the loop stops once the statuses run out.
				int accPosCount = 0;
				foreach (string prefab in accPosPrefabs) {
						if (prefab == string.Empty)continue;
						if (accPosStatuss.Length <= accPosCount)
								break;
						MechAccPosStatus accPosStatus = (MechAccPosStatus)int.Parse (accPosStatuss [accPosCount]);
						TinyAccessoryIcon.createTinyAccessoryIcon (prefab, accPosStatus, accessoryList.gameObject);
						accPosCount++;
				}
				TinyHeroIcon.createTinyHeroIcon (mech.heroPrefab, mech.heroColor, accessoryList.gameObject);

				redPoint.enabled = mech.assembleAble;
				processSlider.gameObject.SetActive(false);
		} else if (config != null)
		{
			if(blueprintIcon == null)
			{
				blueprintIcon = BlueprintIcon.CreateblueprintIcon(this.gameObject,false);
				blueprintIcon.transform.localPosition = new Vector3(-135,-100,0);
				blueprintIcon.GetComponent<UISprite>().width = 140;
				blueprintIcon.GetComponent<UISprite>().height = 140;
			}
			blueprintIcon.SetblueprintIconData(config, 1);
			nameLabel.text = config.name;

			// Only the first requirement is read, and only if it is a MaterialReq. Otherwise the
			// slider and canCreate keep their earlier state.
			MaterialReq mq = config.requirementList[0] as MaterialReq;
			if(mq != null)
			{
				processSlider.gameObject.SetActive(true);
				processSlider.value = (float)(mq.currentValue/mq.value);
				processLabel.text = mq.currentValue + "/" + mq.value;
				// canCreate becomes true once the owned amount reaches the required amount.
				canCreate = mq.currentValue >= mq.value;
			}

			redPoint.enabled = false;

		}
	}

	public void OnClick()
	{
		onClick(gameObject);
	}
}
