/*
 * Runs a camera that orbits this object's position and fills a spherical map with campaign icons
 * for one campaign block. init requests the block list. Its callback picks a block and requests
 * it, and that block's callback rebuilds the icons through closeMap and openMap. openMap sets
 * inited last, which lets Update run. Angles are kept as view (the resting pose), target (the
 * goal) and current (what is drawn). Panning writes target and current together, while Update
 * eases current toward target and carries fling momentum after a pan. The camera's position comes
 * from the current angles and distance, and it looks at a separately eased look-at point.
 */
using UnityEngine;
using System.Collections.Generic;
using TouchScript.Gestures;

public class MapScreen : MonoBehaviour
{
	public static MapScreen	instance;

	CampaignIcon	focusCampaignIcon;
	/// <summary>
	/// Holds STATUS_VIEW or STATUS_FOCUS and is written only by focusCampaign.
	/// </summary>
	private int		status;
	private static readonly int STATUS_VIEW = 0;
	private static readonly int STATUS_FOCUS = 1;

	public Light flashLight;

	/// <summary>
	/// focusCampaign(null) sets the look-at point to this object's position, and the current
	/// look-at point is then snapped to it so the camera does not first ease in from the origin.
	/// </summary>
	void Start()
	{
		inited = false;
		instance = this;
		focusCampaign(null);

		currentCameraLookAtPosition = cameraLookAtPosition;
	}

	/// <summary>
	/// Only sets goals (target angles, distance, look-at point, up vector); Update does the
	/// movement. Null returns to the stored view values.
	/// </summary>
	public void focusCampaign(CampaignIcon campaignIcon)
	{
		if (campaignIcon == null)
		{
			status = STATUS_VIEW;
			targetJing = viewJing;
			targetWei = viewWei;
			targetDistance = viewDistance;
			cameraLookAtPosition = transform.position;

			// Divides by the sine of the negated wei in radians; for example, a viewWei of -30
			// gives sin(30°) = 0.5, so length is twice viewDistance.
			float length = viewDistance / Mathf.Sin(-viewWei / 180f * Mathf.PI);
			Quaternion cameraRotation = Quaternion.Euler(viewWei, -viewJing, 0f);
			Vector3 cameraOffset = (cameraRotation * new Vector3(0f, 0f, -1f)) * currentDistance;
			cameraLookAtUp = new Vector3(0f, length, 0f) - cameraOffset;
		} else
		{
			status = STATUS_FOCUS;

			focusCampaignIcon = campaignIcon;
			// Targets sit offset from the icon's angles, so an icon at (40, 10) gives target jing
			// 45 and wei -5.
			targetJing = focusCampaignIcon.campaign.iconPositionX + 5f;
			targetWei = focusCampaignIcon.campaign.iconPositionZ - 15f;

			targetDistance = 25f;

			// The look-at point lies on the radius-20.2 sphere around this object, the same radius
			// openMap uses to place icons, at the icon's own wei (target plus 15).
			Quaternion targetCameraRotation = Quaternion.Euler(new Vector3(targetWei + 15f, -targetJing, 0));
			Vector3 targetCameraOffset = (targetCameraRotation * new Vector3(0f, 0f, -1f)) * 20.2f;
			cameraLookAtPosition = targetCameraOffset + transform.position;

			Quaternion realCameraRotation = Quaternion.Euler(targetWei, -targetJing, 0f);
			Vector3 realCameraOffset = (realCameraRotation * new Vector3(0f, 0f, -1f)) * targetDistance;
			// Finds the angle between looking from the target camera offset toward the center and
			// looking toward the icon.
			Quaternion lookRot1 = Quaternion.LookRotation(Vector3.zero - realCameraOffset);
			Vector3 cpgIconDir = focusCampaignIcon.transform.position - transform.position - realCameraOffset;
			Quaternion lookRot2 = Quaternion.LookRotation(cpgIconDir);
			float cameraLookAtIntervalAngle = Quaternion.Angle(lookRot1, lookRot2);

			float targetIconLookAngle = 90f - cameraLookAtIntervalAngle - 15f;//15为自定义的角度
			float lookAtVecLength = cpgIconDir.magnitude / Mathf.Sin(targetIconLookAngle / 180f * Mathf.PI);

			Quaternion cameraAfterChangeRotation = Quaternion.Euler(targetWei, -targetJing, 0f);
			Vector3 cameraAfterChangeOffset = (cameraAfterChangeRotation * new Vector3(0f, 0f, -1f)) * (lookAtVecLength + 20.2f) - realCameraOffset;

			cameraLookAtUp = realCameraOffset;
		}
	}

	private Vector3 cameraLookAtUp;
	private Vector3 currentCameraLookAtUp;
	private Vector3 cameraLookAtPosition;
	private Vector3 currentCameraLookAtPosition;
	/// <summary>
	/// Camera offset from this object's position, rebuilt by onChangeRotation from the current
	/// angles and distance.
	/// </summary>
	private Vector3 viewCameraPosition;

	/// <summary>
	/// False until openMap finishes; Update returns early while it is false.
	/// </summary>
	public bool inited
	{
		get;
		private set;
	}

	private bool panning;
	private float lastJing;
	private float lastWei;
	/// <summary>
	/// Fling speeds in degrees per second; the ASpeed fields keep the speed sampled at release and
	/// serve as the fixed decay rate.
	/// </summary>
	private float jingSpeed;
	private float weiSpeed;
	private float jingASpeed;
	private float weiASpeed;

	private FastBloom mainCameraFastBloom;

	protected virtual void OnEnable()
	{
		PanGesture panGesture = map.AddComponent<PanGesture>();
		panGesture.Panned += onPanned;
		panGesture.PanStarted += onPanStarted;
		panGesture.PanCompleted += onPanCompleted;

		PressGesture pressGesture = map.AddComponent<PressGesture>();
		pressGesture.Pressed += onPressed;
	}

	protected virtual void OnDisable()
	{
		var panGesture = map.GetComponent<PanGesture>();
		if(panGesture != null)
		{
			panGesture.Panned -= onPanned;
			panGesture.PanStarted -= onPanStarted;
			panGesture.PanCompleted -= onPanCompleted;
			Destroy(panGesture);
		}

		var pressGesture = map.GetComponent<PressGesture>();
		if(pressGesture != null)
		{
			pressGesture.Pressed -= onPressed;
		}
		// Switches off the bloom that Update re-enables each frame.
		if(GameRoot.mainCamera != null)
		{
			(GameRoot.mainCamera.GetComponent("FastBloom") as FastBloom).enabled = false;
		}
	}

	virtual public void onPanCompleted(object sender, System.EventArgs e)
	{
		panning = false;
	}
	
	virtual public void onPressed(object sender, System.EventArgs e)
	{
	}

	virtual public void onPanStarted(object sender, System.EventArgs e)
	{
		// Seeds the last angles so the first speed sample measures only movement made during this
		// pan, and clears leftover momentum.
		panning = true;
		lastJing = currentJing;
		lastWei = currentWei;
		jingSpeed = 0;
		weiSpeed = 0;
	}

	virtual public void onPanned(object sender, System.EventArgs e)
	{
		PanGesture panGesture = sender as PanGesture;
		// A full-width normalized drag turns jing by 120 degrees and a full-height drag turns wei
		// by 65; for example, moving 0.25 of the width to the right lowers targetJing by 30.
		targetJing += -(panGesture.NormalizedScreenPosition.x - panGesture.PreviousNormalizedScreenPosition.x) * 120f;
		targetWei += -(panGesture.NormalizedScreenPosition.y - panGesture.PreviousNormalizedScreenPosition.y) * 65f;
		limitTargetPosition();

		// The pan also overwrites the view values, so focusCampaign(null) returns here. Setting
		// current equal to target skips easing, so the map tracks the gesture directly.
		viewJing = targetJing;
		viewWei = targetWei;
		viewDistance = targetDistance;
		currentJing = targetJing;
		currentWei = targetWei;
		onChangeRotation();
	}

	private void onChangeRotation()
	{
		// Rotates the back vector (0,0,-1) by wei as pitch and negated jing as yaw, then scales it
		// by distance; wei 0 and jing 0 at distance 50 give (0,0,-50).
		Quaternion cameraRotation = Quaternion.Euler(currentWei, -currentJing, 0f);
		Vector3 cameraOffset = (cameraRotation * new Vector3(0f, 0f, -1f)) * currentDistance;
		viewCameraPosition = cameraOffset;
	}

	/// <summary>
	/// Wei is clamped to ±75. Jing is wrapped by a single 360 step, so 190 becomes -170; this keeps
	/// it in range for the small per-frame changes that reach it.
	/// </summary>
	private void limitTargetPosition()
	{
		if(targetWei > 75f)
		{
			targetWei = 75f;
		}
		if(targetWei < -75f)
		{
			targetWei = -75f;
		}

		if(targetJing > 180f)
		{
			targetJing -= 360f;
		}
		if(targetJing < -180f)
		{
			targetJing += 360f;
		}

	}

	void Update()
	{
		if(!inited)
		{
			return;
		}

		if(mainCameraFastBloom == null)
		{
			mainCameraFastBloom = GameRoot.mainCamera.GetComponent("FastBloom") as FastBloom;
		}
		if(mainCameraFastBloom.enabled == false)
			mainCameraFastBloom.enabled = true;

		// Intensity swings between 0.9 and 1.9 with a period of 4/3 second.
		flashLight.intensity = Mathf.Sin((float)(Time.fixedTime * Mathf.PI * 1.5)) * 0.5f + 1.4f;

		if(panning)
		{
			// onPanned sets current directly, so this per-frame change gives the drag speed in
			// degrees per second.
			jingSpeed = (currentJing - lastJing) / Time.deltaTime;
			weiSpeed = (currentWei - lastWei) / Time.deltaTime;
			jingASpeed = jingSpeed;
			weiASpeed = weiSpeed;
			lastJing = currentJing;
			lastWei = currentWei;
		}else if(jingSpeed != 0 || weiSpeed != 0)
		{
			targetJing += jingSpeed * Time.deltaTime;
			targetWei += weiSpeed * Time.deltaTime;
			limitTargetPosition();

			// Speed falls linearly by 1.5 times its release value per second, so it stops after
			// about 2/3 second. For example, 90°/s decays at 135°/s² and travels about 30 degrees.
			// The sign checks zero the speed instead of letting it reverse.
			jingSpeed -= jingASpeed * Time.deltaTime * 1.5f;
			weiSpeed -= weiASpeed * Time.deltaTime * 1.5f;
			if(jingSpeed * jingASpeed < 0)
			{
				jingSpeed = 0;
			}
			if(weiSpeed * weiASpeed < 0)
			{
				weiSpeed = 0;
			}
		}
		
		if(currentWei != targetWei || currentJing != targetJing || currentDistance != targetDistance)
		{
			// Shifts current jing by 360 so that easing takes the short way round. With current
			// 170 and target -170, the difference is -340, so current becomes -190 and moves 20
			// degrees to -170.
			if(targetJing - currentJing > 180f)
			{
				currentJing += 360f;
			}
			else if(targetJing - currentJing < -180f)
			{
				currentJing -= 360f;
			}
			Vector2 jingWei = new Vector2(currentJing, currentWei);
			// Jing and wei move together along a straight line, at most 80 degrees per second
			// combined.
			jingWei = Vector2.MoveTowards(jingWei, new Vector2(targetJing, targetWei), 80f * Time.deltaTime);
			currentJing = jingWei.x;
			currentWei = jingWei.y;
			
			currentDistance = Util.moveTo(currentDistance, targetDistance, 40f * Time.deltaTime);
			
			onChangeRotation();
		}
		
		currentCameraLookAtPosition = Vector3.MoveTowards(currentCameraLookAtPosition, cameraLookAtPosition, 40f * Time.deltaTime);
		GameRoot.mainCamera.transform.position = transform.position + viewCameraPosition;
		// A zero up vector uses the LookRotation overload that defaults to world up.
		if(currentCameraLookAtUp.Equals(Vector3.zero))
		{
			GameRoot.mainCamera.transform.rotation = Quaternion.LookRotation(currentCameraLookAtPosition - GameRoot.mainCamera.transform.position);
		} else
		{
			GameRoot.mainCamera.transform.rotation = Quaternion.LookRotation(currentCameraLookAtPosition - GameRoot.mainCamera.transform.position, currentCameraLookAtUp);
		}
	}

	private string tryFocusCampaignLabel;
	private int tryFocusCampaignBlockIndex;	
	private bool openNow;
	public void init(CampaignMapWidget cpgMapW, string tryFocusCampaignLabel = null, int tryFocusCampaignBlockIndex = 0, bool open = false)
	{
		inited = false;

		cpgMapWidget = cpgMapW;
		// A fresh dictionary is built on each init, and the block callback fills it.
		cpgBlockDict = new Dictionary<int, CampaignBlock>();
		this.tryFocusCampaignLabel = tryFocusCampaignLabel;
		this.tryFocusCampaignBlockIndex = tryFocusCampaignBlockIndex;
		CampaignBlockAction.viewCampaignBlockList(viewCampaignBlockListCallback);
		openNow = open;

		CampaignMapUI ui = UIUtil.createComponentUI("CampaignMapUI") as CampaignMapUI;
		ui.init(tryFocusCampaignLabel, tryFocusCampaignBlockIndex);
	}

	private void viewCampaignBlockListCallback(Result re)
	{
		// Enters the block after the last passed one, or the requested index when a label was
		// given. If that block is missing it tries one earlier, then block 0. For example,
		// lastPassCpgBlock 3 tries 4, then 3, then 0.
		int enterBlockIndex = DataStore.currentPlayer.lastPassCpgBlock + 1;
		if(tryFocusCampaignLabel != null)
		{
			enterBlockIndex = tryFocusCampaignBlockIndex;
		}
		foreach(object o in re.objects)
		{
			CampaignBlock block = o as CampaignBlock;
			// Dictionary.Add throws on a duplicate position.
			cpgBlockDict.Add(block.position, block);
		}

		CampaignBlock b;
		if(cpgBlockDict.TryGetValue(enterBlockIndex, out b))
		{
			CampaignBlockAction.viewCampaignBlock(b.getLabel(), viewCampaignBlockCallback);
		} else if(cpgBlockDict.TryGetValue(enterBlockIndex - 1, out b))
		{
			CampaignBlockAction.viewCampaignBlock(b.getLabel(), viewCampaignBlockCallback);
		} else
		{
			if(cpgBlockDict.TryGetValue(0, out b))
			{
				CampaignBlockAction.viewCampaignBlock(b.getLabel(), viewCampaignBlockCallback);
			}
			Debug.Log("currentCampaignBlock is invalid ,player data need to be reinited");
		}
	}

	private void viewCampaignBlockCallback(Result re)
	{
		// Only the first returned object is used. Old icons are removed before the new block's
		// icons are spawned.
		CampaignBlock cpgBlock = re.objects[0] as CampaignBlock;
		if(cpgBlock != null)
		{
			closeMap();
			openMap(cpgBlock);
		}
	}

	/// <summary>
	/// Aims at a campaign's angles at distance 50 and stores that as the view. Before the first
	/// open, the current pose starts at (0, 0, 80), so the camera eases in from there.
	/// </summary>
	private void viewCampaign(Campaign campaign)
	{
		targetWei = campaign.iconPositionZ;
		targetJing = campaign.iconPositionX;

		targetDistance = 50f;

		viewJing = targetJing;
		viewWei = targetWei;
		viewDistance = targetDistance;

		if(!inited)
		{
			currentJing = 0f;
			currentWei = 0f;
			currentDistance = 80f;
		}

		onChangeRotation();
	}

	private void changeCpgBlock(int blockIndex)
	{
		CampaignBlock block;
		if(cpgBlockDict.TryGetValue(blockIndex, out block))
		{
			CampaignBlockAction.viewCampaignBlock(block.getLabel(), viewCampaignBlockCallback);
			GameManager.getInstance().lastOpenCampaignBlock = blockIndex;
		}
	}

	/// <summary>
	/// Linear search by label; returns null when no icons exist or none match.
	/// </summary>
	public CampaignIcon getCampaignIcon(string label)
	{
		if(campaignList != null)
		{
			foreach(CampaignIcon campaignIcon in campaignList)
			{
				if(campaignIcon.campaign.label == label)
				{
					return campaignIcon;
				}
			}
		}
		return null;
	}

	public void changeToNextCpgBlock()
	{
		// Depends on currBlock having been set by openMap. An index with no block is ignored by
		// changeCpgBlock.
		changeCpgBlock(currBlock.position + 1);
	}

	public void changeToPrevCpgBlock()
	{
		changeCpgBlock(currBlock.position - 1);
	}

	private CampaignBlock currBlock;
	public GameObject map;
	private CampaignMapWidget cpgMapWidget;

	private void openMap(CampaignBlock cpgBlock)
	{
		// Stays true unless an ALLOW campaign is found while no focus label is set, and is passed
		// on to the widget.
		bool hasAllowCampaignPosition = true;

		currBlock = cpgBlock;
		campaignList = new List<CampaignIcon>();
		currentAllowCampaign = null;
		foreach(Campaign camp in currBlock.campaignList)
		{
			if(camp.campaignStatus == CampaignStatus.HIDE)
				continue;

			GameObject iconPrefab;
			// Campaigns whose prefab is not found get no icon and are absent from campaignList.
			if(ResourceManager.tryFindPrefab(camp.iconPrefab, out iconPrefab))
			{
				GameObject iconObj = Game79Spawner.Spawn(iconPrefab);
				iconObj.transform.parent = map.transform;

				// Places the icon on a sphere of radius 20.2 under map, with yaw -x + 180. The
				// rotation faces the icon outward and then pitches it 90 degrees, so its local up
				// axis points away from the center.
				Quaternion iconRotation = Quaternion.Euler(new Vector3(camp.iconPositionZ, -camp.iconPositionX + 180, 0f));
				Vector3 iconPosition = (iconRotation * new Vector3(0f, 0f, -1f)) * 20.2f;

				iconObj.transform.localPosition = iconPosition;
				iconObj.transform.localScale = Vector3.one * 0.3f;
				iconObj.transform.localRotation = Quaternion.LookRotation(iconPosition) * Quaternion.Euler(new Vector3(90f, 0f, 0f));

				CampaignIcon campaignIcon = iconObj.AddComponent<CampaignIcon>();
				campaignIcon.init(camp);
				campaignList.Add(campaignIcon);
				if(tryFocusCampaignLabel == null)
				{
					// Each ALLOW campaign overwrites the previous one, so the last in the list
					// decides the view.
					if(camp.campaignStatus == CampaignStatus.ALLOW)
					{
						currentAllowCampaign = campaignIcon;
						viewCampaign(campaignIcon.campaign);
						hasAllowCampaignPosition = false;
					}
				}else
				{
					if(tryFocusCampaignLabel == campaignIcon.campaign.label)
					{
						viewCampaign(campaignIcon.campaign);
						if(openNow)
						{
							// Opens the campaign at once by invoking its tap handler with null
							// arguments.
							campaignIcon.onTapped(null, null);
						}
					}
				}
			}
		}

		CampaignBlock nextCpgBlock, lastCpgBlock;
		// Tells the widget the block name and whether a previous block and a next block exist.
		cpgMapWidget.init(currBlock.name, cpgBlockDict.TryGetValue(currBlock.position - 1, out lastCpgBlock), cpgBlockDict.TryGetValue(currBlock.position + 1, out nextCpgBlock), hasAllowCampaignPosition);
		if(tryFocusCampaignLabel == null && currentAllowCampaign == null)
		{
			// Falls back to the last entry of the block's full campaign array, hidden ones
			// included; an empty array would throw here.
			viewCampaign(currBlock.campaignList[currBlock.campaignList.Length - 1]);
		}

		// Set last, so Update only starts once the icons and angles are ready.
		inited = true;
	}

	public void closeMap()
	{
		if(campaignList != null)
		{
			foreach(CampaignIcon campaignIcon in campaignList)
			{
				// The spawner destroys the icon's object and the component is removed as well; a
				// null list is skipped.
				Game79Spawner.Destroy(campaignIcon.gameObject);
				Destroy(campaignIcon);
			}
		}
		campaignList = null;
	}

	private Dictionary<int, CampaignBlock> cpgBlockDict;
	private List<CampaignIcon> campaignList;
	private CampaignIcon currentAllowCampaign;

	/// <summary>
	/// Angles are in degrees and distances in world units. The view values are the resting pose
	/// that focusCampaign(null) restores, the target values are the goal, and the current values
	/// are what is rendered.
	/// </summary>
	private float viewJing;
	private float viewWei;
	private float viewDistance;
	private float targetJing;
	private float targetWei;
	private float targetDistance;
	private float currentJing;
	private float currentWei;
	private float currentDistance;
}
