/*
 * Animates a resource icon flying from a start point to a target in local UI space, then destroys
 * itself, notifies the target icon and plays a sound. CreateFlyItem spawns the prefab, and init
 * picks the sprite, speed and launch angle. Type 0 curves toward the target while speeding up; any
 * other type first brakes along its launch direction, then dashes straight at the target.
 */
using UnityEngine;

public class UIFlyItem : MonoBehaviour {

	public int step;

	public UISprite sprite;

	private Vector2 targetPosition;

	private Quaternion direction;

	private ZoomIcon targetIcon;
	private float speed;

	private float roatateSpeed;

	private float speedAcc = 2000;

	private int type;

	private AudioClip audioClip;

	// Use this for initialization
	void Start () {
	}

	public static UIFlyItem CreateFlyItem(PlayerAttribute att, Vector2 position, Vector2 targetPosition,  GameObject parent , ZoomIcon targetIcon = null, int type = 0, AudioClip audioClip = null)
	{
		
		UIFlyItem flyItem = UIUtil.createComponentUI("UIFlyItem", parent) as UIFlyItem;
		
		flyItem.init(att, position, targetPosition, targetIcon, type, audioClip);

		return flyItem;
	}

	// Update is called once per frame
	void Update () {
		// An exact comparison works here because both movement branches snap onto the target when
		// the next step would overshoot; Destroy is deferred, so hit and the sound still run.
		if(transform.localPosition.Equals((Vector3)targetPosition))
		{
			Destroy(this.gameObject);

			if(targetIcon != null)
				targetIcon.hit();
			GameRoot.cameraSound.playAudio(audioClip);
		}
		else
		{
			if(type == 0)
			{
				speed += Time.deltaTime * speedAcc;
				speedAcc += Time.deltaTime * 1000;

				Vector3 v = (Vector3)targetPosition - transform.localPosition;
				// Turn rate scales inversely with distance, so the curve tightens near the target:
				// at 500 units it is 150 * 1000 / 500 = 300 degrees per second.
				this.direction = Quaternion.RotateTowards(this.direction, Quaternion.LookRotation(v),this.roatateSpeed * 1000 / v.magnitude * Time.deltaTime);

				if(v.magnitude <= speed * Time.deltaTime)
				{
					transform.localPosition = targetPosition;
				}
				else
				{
					this.transform.localPosition += (this.direction * Vector3.forward) * this.speed * Time.deltaTime;
				}
			}
			else
			{
				if(step == 0)
				{
					speed -= Time.deltaTime * 2000;
					speedAcc += Time.deltaTime * 4000;
					if(speed < 0)
						speed = 0;

					this.transform.localPosition += (this.direction * Vector3.forward) * this.speed * Time.deltaTime;


					// Starting at 500 and losing 2000 per second, speed hits zero after about 0.25
					// s, while speedAcc grows from 2000 to about 3000 for the dash.
					if(speed == 0)
					{
						step = 1;
						direction = Quaternion.LookRotation((Vector3)targetPosition - transform.localPosition);
					}
				}
				else
				{
					speed += Time.deltaTime * speedAcc;

					Vector3 v = (Vector3)targetPosition - transform.localPosition;

					if(v.magnitude <= speed * Time.deltaTime)
					{
						transform.localPosition = targetPosition;
					}
					else
					{
						this.transform.localPosition += (this.direction * Vector3.forward) * this.speed * Time.deltaTime;
					}

				}
			}

		}
	}

    public void init(PlayerAttribute att, Vector2 position, Vector2 targetPosition, ZoomIcon targetIcon, int type, AudioClip audioClip)
    {
		this.speedAcc = type == 0 ? 800 : 2000;
		this.type = type;
		this.targetPosition = targetPosition;

		string name = string.Empty;

		this.audioClip = audioClip;

		switch (att)
        {
			case PlayerAttribute.CRYSTAL:
				name = "crystal";
				break;
			case PlayerAttribute.GAS:
				name = "gas";
				break;
			case PlayerAttribute.MONEY:
				name = "jinbi";
				break;
			case PlayerAttribute.BATTLE_POINT:
				name = "battlePoint";
				break;
			case PlayerAttribute.EXP:
				name = "main_exp";
				break;
        }

		// Gives a random size of 38 to 48 pixels square.
		this.sprite.width = (int)(UnityEngine.Random.value * 10) + 38;
		this.sprite.height = this.sprite.width;
		this.sprite.spriteName = name;
		this.speed = type == 0 ? 80 : 500;
		this.roatateSpeed = 150;
		this.transform.localPosition = position;
		// Yaw 90 lays forward in the XY plane, so pitch sets the launch angle: any heading for
		// type 0, an upward fan for other types.
		direction = Quaternion.Euler(type == 0 ? UnityEngine.Random.value * 360 : UnityEngine.Random.value * 90 - 135, 90, 0);
		this.targetIcon = targetIcon;
		this.step = 0;

    }
}
