/*
 * Drives an NGUI button for a ship skill, fading and sliding it between hidden and shown
 * positions. It shows remaining uses against the configured limit and counts the skill's cooldown
 * down with battle time. The count is red while cooling down and yellow when ready.
 */
using UnityEngine;

public class ShipSkillButton : MonoBehaviour {

	public UILabel amount;
	public UISprite mask;
	public BattleShipSkill shipSkill;
	
	private Vector3 hidePosition;
	private Vector3 showPosition;
	private UIWidget widget;
	private bool show;

	private int times;
	
	/// <summary>
	/// Starts hidden with the cooldown cleared and the mask collapsed; a negative use count
	/// deactivates the button.
	/// </summary>
	public void init (BattleShipSkill shipSkill, Vector3 hidePosition, Vector3 showPosition) {
		this.shipSkill = shipSkill;
		this.hidePosition = hidePosition;
		this.showPosition = showPosition;

		transform.localPosition = hidePosition;
		show = false;
		shipSkill.cd = 0;
		mask.transform.localScale = new Vector3(1, 0, 1);

		if (shipSkill.times < 0) {
			gameObject.SetActive(false);
		}else {
			gameObject.SetActive(true);
		}

		refresh ();
	}

	// Use this for initialization
	void Start () {
		widget = GetComponent<UIWidget>();
		widget.alpha = 0;
	}
	
	public void refresh () {
		times = shipSkill.times;
		amount.text = "" + shipSkill.times + "/" + DataStore.gameConfiguration.battleShipSkillLimit;
	}

	public void showButton (bool show) {
		this.show = show;
	}

	// Update is called once per frame
	void Update () {
		if (show) {
			if (widget.alpha < 1) {
				// Alpha changes by 5 per second, so a full fade takes 0.2 seconds.
				widget.alpha += Time.deltaTime * 5;
			}
			if (transform.localPosition != showPosition) {
				transform.localPosition = Util.pushTo(transform.localPosition, showPosition, 2, 1f);
			}
		}else {
			if (widget.alpha > 0) {
				widget.alpha -= Time.deltaTime * 5;
			}

			if (transform.localPosition != hidePosition) {
				transform.localPosition = Util.pushTo(transform.localPosition, hidePosition, 2, 1f);
			}
		}

		if (shipSkill == null) {
			return;
		}
		
		if (times != shipSkill.times) {
			refresh();
		}
		
		if (shipSkill.cd > 0) {
			// Cooldown runs only while uses remain, so with zero uses and cooldown left the count
			// stays red.
			if (shipSkill.times > 0) {
				shipSkill.cd -= BattleManager.getInstance().getDeltaTime();
				if (shipSkill.cd < 0) {
					shipSkill.cd = 0;
				}
			}
			if (amount.color != Color.red) {
				amount.color = Color.red;
			}
		}else {
			if (amount.color != Color.yellow) {
				amount.color = Color.yellow;
			}
		}
	}
}
