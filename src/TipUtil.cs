/*
 * Creates and tracks the game's pop-up tips under GameRoot.tipRoot. Modal tips (common, loading,
 * info) share one slot, currTip, so creating any of them first removes the previous one. Press
 * tips use a second slot, currPressTip, and a two-call sequence. The first createPressTip on an
 * icon only attaches a PressTip component holding the text. A later call on the same icon builds
 * the panel, fills its labels and starts config requests whose success callbacks add stars,
 * adaptability, skill and effect text; it then places the panel beside the icon and clamps it
 * inside the design resolution.
 */
using UnityEngine;

public class TipUtil {
	/// <summary>
	/// Holds the one modal tip on screen; each create method removes the old one before assigning
	/// the new one.
	/// </summary>
	public static GameObject currTip {
		get;
		private set;
	}
	/// <summary>
	/// Holds the shown press-tip panel, which the config callbacks read to find the labels they
	/// fill; a callback returns at once while it is null.
	/// </summary>
	public static GameObject currPressTip {
		get;
		private set;
	}
	public TipUtil () {
	}

	/// <summary>
	/// Button labels keep their prefab text unless a non-empty override is given. The info text
	/// goes into the first UILabel found under the tip, so the prefab's label order decides which
	/// label shows it.
	/// </summary>
	public static CommonTip createCommonTip (string info, GameRoot.VVF confirm, GameRoot.VVF cancel = null, string conL = null, string canL = null) {
		if (currTip != null) {
			UIUtil.removeUI (currTip);
		}
		CommonTip tip = UIUtil.createComponentUI ("CommonTip", GameRoot.tipRoot, tween : false) as CommonTip;
		tip._confirmCb = confirm;
		tip._cancelCb = cancel;
		if (!string.IsNullOrEmpty (conL)) {
			tip.confirmLabel.text = conL;
		}
		if (!string.IsNullOrEmpty (canL)) {
			tip.cancelLabel.text = canL;
		}
		tip.GetComponentInChildren<UILabel> ().text = info;
		currTip = tip.gameObject;
		return tip;
	}


	/// <summary>
	/// Same flow as createCommonTip, but the confirm callback is a GameRoot.VVVF and the second
	/// callback is stored in _cb; only the confirm label can be overridden.
	/// </summary>
	public static LoadingTip createLoadingTip (string info, GameRoot.VVVF confirm, GameRoot.VVF cb, string conL = null) {
		if (currTip != null) {
			UIUtil.removeUI (currTip);
		}
		LoadingTip tip = UIUtil.createComponentUI ("LoadingTip", GameRoot.tipRoot, tween : false) as LoadingTip;
		tip._confirmCb = confirm;
		tip._cb = cb;
		if (!string.IsNullOrEmpty (conL)) {
			tip.confirmLabel.text = conL;
		}
		tip.GetComponentInChildren<UILabel> ().text = info;
		currTip = tip.gameObject;
		return tip;
	}

	/// <summary>
	/// The callback is optional and is stored in tcb as given, null included.
	/// </summary>
	public static InfoTip createInfoTip (string info, GameRoot.VVF cb = null) {
		if (currTip != null) {
			UIUtil.removeUI (currTip);
		}
		InfoTip tip = UIUtil.createComponentUI ("InfoTip", GameRoot.tipRoot, tween : false) as InfoTip;
		tip.tcb = cb;
		tip.GetComponentInChildren<UILabel> ().text = info;
		currTip = tip.gameObject;
		return tip;
	}

	public static void removePressTip () {
		if (currPressTip != null) {
			UIUtil.removeUI (currPressTip);
		}
	}

	/// <summary>
	/// Placement side for press-tip panels: "bottom", "right" or "left", with anything else acting
	/// as top. It is shared by all icons and written only when createPressTip attaches a new
	/// PressTip, so a panel uses the direction from the last attach, not the argument of the call
	/// that builds it.
	/// </summary>
	static string localDirection;


	
	/// <summary>
	/// Success callback for the hero config request; it reads r.objects[0], so a non-null result
	/// must hold at least one item. Star sprites turn on by count: stars = 3 shows RankSprite1 to
	/// RankSprite3 and hides 4 and 5.
	/// </summary>
	public static void viewHeroConfigCallback (Result r) {
		if (currPressTip == null) {
			return;
		}
		GameObject go_1 = currPressTip.transform.FindChild ("RankSprite1").gameObject;
		UISprite rank1 = go_1.GetComponent<UISprite> ();
		GameObject go_2 = currPressTip.transform.FindChild ("RankSprite2").gameObject;
		UISprite rank2 = go_2.GetComponent<UISprite> ();
		GameObject go_3 = currPressTip.transform.FindChild ("RankSprite3").gameObject;
		UISprite rank3 = go_3.GetComponent<UISprite> ();
		GameObject go_4 = currPressTip.transform.FindChild ("RankSprite4").gameObject;
		UISprite rank4 = go_4.GetComponent<UISprite> ();
		GameObject go_5 = currPressTip.transform.FindChild ("RankSprite5").gameObject;
		UISprite rank5 = go_5.GetComponent<UISprite> ();
		HeroConfig hc = null;
		if (r != null) {
			hc = r.objects [0] as HeroConfig;
		}
		if (hc != null) {
			rank1.gameObject.SetActive (hc.stars > 0);
			rank2.gameObject.SetActive (hc.stars > 1);
			rank3.gameObject.SetActive (hc.stars > 2);
			rank4.gameObject.SetActive (hc.stars > 3);
			rank5.gameObject.SetActive (hc.stars > 4);
			GameObject go = currPressTip.transform.FindChild ("description").gameObject;
			UILabel lab = go.GetComponent<UILabel> ();
			// adaptAbilitys is a comma-separated list of indexes into MECH_TYPE; "0,2" lists
			// entries 0 and 2, one per line after the ADAPTABILITY heading. A non-numeric entry
			// makes int.Parse throw. Without a list the label shows ALLTYPE.
			if (hc.adaptAbilitys != null) {
				string temp = StringConstants.ADAPTABILITY;
				string[] abbs = hc.adaptAbilitys.Split (',');
				foreach (string adt in abbs) {
					int k = int.Parse (adt);
					temp += StringConstants.MECH_TYPE [k] + "\n";
				}
				lab.text = temp;
			} else {
				lab.text = StringConstants.ALLTYPE;
			}
			GameObject go_0 = currPressTip.transform.FindChild ("skillinfo").gameObject;
			UILabel labText = go_0.GetComponent<UILabel> ();
			// Without a skill config the skillinfo label keeps whatever text it already had.
			if (hc.skillConfig != null) {
				labText.text = StringConstants.SKILL + hc.skillConfig.getDescription ();
			}
		}
	}

	/// <summary>
	/// Success callback for the accessory config request. It appends to the text already in
	/// description2, so each call adds lines after what the prefab or an earlier call left there.
	/// </summary>
	public static void viewAccessoryConfigCallBack (Result r) {
		if (currPressTip == null) {
			return;
		}
		GameObject go = currPressTip.transform.FindChild ("description2").gameObject;
		UILabel lab = go.GetComponent<UILabel> ();
		GameObject levelGo = currPressTip.transform.FindChild ("level").gameObject;
		UILabel levelLab = levelGo.GetComponent<UILabel> ();
		if (r != null) {
			AccessoryConfig accConfig = r.objects [0] as AccessoryConfig;
			// A zero levelNeed leaves the level label as it was.
			if (accConfig.levelNeed != 0) {
				levelLab.text = StringConstants.LEVEL_ + accConfig.levelNeed;
			}
			if (accConfig.effConfigList != null && accConfig.effConfigList.Length > 0) {
				for (int i = 0; i<accConfig.effConfigList.Length; i++) {
					// workType 0 prints the value as given and workType 1 prints it as a
					// percentage, so 0.5 shows +50%; any other type adds nothing. The
					// [ff00ff]...[-] pair is NGUI colour markup.
					if (accConfig.effConfigList [i].workType == 0) {
						lab.text = lab.text + accConfig.effConfigList [i].getDescription () + "[ff00ff] +" + accConfig.effConfigList [i].initValue + "[-]\n";
					} else if (accConfig.effConfigList [i].workType == 1) {
						lab.text = lab.text + accConfig.effConfigList [i].getDescription () + "[ff00ff] +" + accConfig.effConfigList [i].initValue * 100d + "%[-]\n";
					}
				}
			}
		}
	}

	public static void viewMaterialConfigCallBack (Result r) {
	}

	/// <summary>
	/// The first call on an icon only attaches PressTip with the text and description and stores
	/// the direction. A call made once the component exists builds and places the panel. Any panel
	/// already shown is removed first in both cases.
	/// </summary>
	public static void createPressTip (GameObject go, string info, string destription = null, string direction = "top") {
		if (currPressTip != null) {
			UIUtil.removeUI (currPressTip);
		}
		if (go.GetComponent<PressTip> () == null) {
			PressTip tip = go.AddComponent<PressTip> ();
			tip.text = info;
			tip.destription = destription;
			localDirection = direction;
		} else if (go.GetComponent<PressTip> () != null) {
			currPressTip = UIUtil.createGameObjectUI ("PressTip", GameRoot.tipRoot);
			GameObject indexGo1 = currPressTip.transform.FindChild ("name").gameObject;        
			UILabel lab1 = indexGo1.GetComponent<UILabel> ();
			lab1.text = info;
			GameObject indexGo = currPressTip.transform.FindChild ("description").gameObject;        
			UILabel lab = indexGo.GetComponent<UILabel> ();
			lab.text = destription;
			// Without a description the background height drops to 125, and hero or accessory
			// icons below raise it to 200. These heights are set before the size is read for
			// placement, so placement uses them.
			if (destription == null) {
				UISprite bgSpr = currPressTip.GetComponent<UISprite> ();
				bgSpr.height = 125;
			}
			HeroIcon heroIcon = go.GetComponent<HeroIcon> ();
			// Each icon kind is checked separately, so an icon with several of these components
			// can start several requests. The callbacks fill the panel whenever their replies
			// arrive.
			if (heroIcon != null && heroIcon.localLabel != string.Empty) {
				HeroConfigAction.viewHeroConfig (heroIcon.localLabel, new HttpCommand.success (viewHeroConfigCallback));
				UISprite bgSpr = currPressTip.GetComponent<UISprite> ();
				bgSpr.height = 200;
			}
			MaterialIcon matIcon = go.GetComponent<MaterialIcon> ();
			if (matIcon != null && matIcon.localLabel != string.Empty) {
				MaterialConfigAction.viewMaterialConfig (matIcon.localLabel, new HttpCommand.success (viewMaterialConfigCallBack));
			}
			AccessoryIcon accIcon = go.GetComponent<AccessoryIcon> ();
			if (accIcon != null && accIcon.localLabel != string.Empty) {
				AccessoryAction.viewAccessoryConfig (accIcon.localLabel, new HttpCommand.success (viewAccessoryConfigCallBack));
				UISprite bgSpr = currPressTip.GetComponent<UISprite> ();
				bgSpr.height = 200;
			}
			MaterialIcon material = go.GetComponent<MaterialIcon> ();
			// An icon holding an actual material stack also shows its count and requests the
			// config by the stack's label.
			if (material != null && material.material != null) {
				GameObject matcountGo = currPressTip.transform.FindChild ("count").gameObject;
				UILabel countLab = matcountGo.GetComponent<UILabel> ();
				countLab.text = StringConstants.NUMBER_ + material.material.count;
				MaterialConfigAction.viewMaterialConfig (material.material.config.getLabel (),
					new HttpCommand.success (viewMaterialConfigCallBack));
			}
			AccessoryIcon acc = go.GetComponent<AccessoryIcon> ();
			if (acc != null && acc.localAcc != null) {
				GameObject matcountGo = currPressTip.transform.FindChild ("count").gameObject;
				UILabel countLab = matcountGo.GetComponent<UILabel> ();
				countLab.text = StringConstants.NUMBER_ + acc.localAcc.count;
				AccessoryAction.viewAccessoryConfig (acc.localAcc.config.getLabel (), new HttpCommand.success (viewAccessoryConfigCallBack));
				UISprite bgSpr = currPressTip.GetComponent<UISprite> ();
				bgSpr.height = 200;
			}
			SoulStoneIcon ss = go.GetComponent<SoulStoneIcon> ();
			if (ss != null && ss.localSoulStone != null) {
				GameObject matcountGo = currPressTip.transform.FindChild ("count").gameObject;
				UILabel countLab = matcountGo.GetComponent<UILabel> ();
				countLab.text = StringConstants.NUMBER_ + ss.localSoulStone.count;
			}
			
			GameObject borderGo = currPressTip.transform.FindChild ("position").gameObject;    

			// The icon's size is multiplied by its local scale, while the panel's widget size is
			// used unscaled.
			float iconHegiht = go.transform.GetComponent<UIWidget> ().height * go.transform.localScale.y;
			float textHegiht = currPressTip.transform.GetComponent<UIWidget> ().height;

			float iconWidth = go.transform.GetComponent<UIWidget> ().width * go.transform.localScale.x;
			float textWigth = currPressTip.transform.GetComponent<UIWidget> ().width;

			// The panel starts at the icon's world position and is then offset in local units by
			// half of each size plus a gap of 20. For example, with icon height 100 at scale 1,
			// panel height 200 and direction top, the panel moves up 50 + 100 + 20 = 170.
			currPressTip.transform.position = go.transform.position;
			if ("bottom".Equals (localDirection)) {
				currPressTip.transform.localPosition -= new Vector3 (0.0f, textHegiht / 2f + iconHegiht / 2f + 20f, 0f);
			} else if ("right".Equals (localDirection)) {
				currPressTip.transform.localPosition += new Vector3 (textWigth / 2f + iconWidth / 2f + 20f, 0.0f, 0f);
			} else if ("left".Equals (localDirection)) {
				currPressTip.transform.localPosition -= new Vector3 (textWigth / 2f + iconWidth / 2f + 20f, 0.0f, 0f);
			} else {
				currPressTip.transform.localPosition += new Vector3 (0.0f, textHegiht / 2f + iconHegiht / 2f + 20f, 0f);
			}
			// These four checks keep the panel's edges inside a design-resolution box centred on
			// the origin. For a 200-high panel whose bottom falls below minus half the design
			// height, the centre y becomes 100 minus half that height. The bottom check runs
			// before the top check, so a panel taller than the box ends up aligned to the top.
			// Width is clamped the same way.
			if (currPressTip.transform.localPosition.y - textHegiht / 2f < 0 - GameConstants.DISIGN_RESOLUTION_FOR_UI_HEIGHT / 2) {
				currPressTip.transform.localPosition = new Vector3 (currPressTip.transform.localPosition.x, textHegiht / 2f - GameConstants.DISIGN_RESOLUTION_FOR_UI_HEIGHT / 2, currPressTip.transform.localPosition.z);
			}
			if (currPressTip.transform.localPosition.y + textHegiht / 2f > GameConstants.DISIGN_RESOLUTION_FOR_UI_HEIGHT / 2) {
				currPressTip.transform.localPosition = new Vector3 (currPressTip.transform.localPosition.x, GameConstants.DISIGN_RESOLUTION_FOR_UI_HEIGHT / 2 - textHegiht / 2f, currPressTip.transform.localPosition.z);
			}
			if (currPressTip.transform.localPosition.x - textWigth / 2f < 0 - GameConstants.DISIGN_RESOLUTION_FOR_UI_WIDTH / 2) {
				currPressTip.transform.localPosition = new Vector3 (textWigth / 2f - GameConstants.DISIGN_RESOLUTION_FOR_UI_WIDTH / 2, currPressTip.transform.localPosition.y, currPressTip.transform.localPosition.z);
			}
			if (currPressTip.transform.localPosition.x + textWigth / 2f > GameConstants.DISIGN_RESOLUTION_FOR_UI_WIDTH / 2) {
				currPressTip.transform.localPosition = new Vector3 (GameConstants.DISIGN_RESOLUTION_FOR_UI_WIDTH / 2 - textWigth / 2f, currPressTip.transform.localPosition.y, currPressTip.transform.localPosition.z);
			}
		}
	}
		
}
