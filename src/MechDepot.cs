/*
 * Shows one mech in a 3D showroom and runs the build, star-up and rank-up effects for it. init
 * stores the mech and snaps the camera. Each frame, Update eases the camera and rebuilds the shown
 * model when the mech's prefab, color or plus no longer matches the last build; if the mech's
 * accessories are missing, it first asks the server for them. While create, addStar or jinjie is
 * set, createModel also spawns an effect copy and keeps the real model at zero scale. Update
 * watches the copy's buildingAnimationStep to reveal the real model and then to finish. upgrade
 * and enhance start particle effects and schedule refreshInfo, which tells the WeaponInfo panel
 * what finished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

/**
 * 机甲仓库的类
 **/ 
public class MechDepot : MonoBehaviour {

	/// <summary>
	/// 机甲仓库实例
	/// </summary>
	public static MechDepot instance;
	/// <summary>
	/// 建造机甲特效
	/// </summary>
	public ParticleSystem mechBuild;
	
	/// <summary>
	/// 超级机甲灯光
	/// </summary>
	public Light superMechLight;

	/// <summary>
	/// 机甲位置
	/// </summary>
	public Vector3 modelPosition = new Vector3(2f, 1f, 0f);

	/// <summary>
	/// 超级机甲视角位置
	/// </summary>
	public Vector3 viewSuperMechPosition;
	/// <summary>
	/// 查看超级机甲初始朝向
	/// </summary>
	public Vector3 viewSuperMechLookAtPosition;
	/// <summary>
	/// 相机初始位置
	/// </summary>
	private Vector3 createPosition;
	/// <summary>
	/// 相机查看普通机甲位置
	/// </summary>
	private Vector3 viewPosition;
	/// <summary>
	/// 朝向
	/// </summary>
	private Vector3 lookAtPosition;
	/// <summary>
	/// 现在相机的位置
	/// </summary>
	private Vector3 cameraPosition;
	/// <summary>
	/// 现在相机的朝向
	/// </summary>
	private Vector3 cameraLookatPosition;
	/// <summary>
	/// 主摄像机FastBloom，控制强光效果
	/// </summary>
	private FastBloom mainCameraFastBloom ;

	/// <summary>
	/// 正在查看机甲
	/// </summary>
	private bool viewMeching;
	/// <summary>
	/// 现在机甲颜色
	/// </summary>
	private int currentColor ;
	/// <summary>
	/// 现在机甲加成数
	/// </summary>
	private int currentPlus ;
	/// <summary>
	/// 子弹模型仓库
	/// </summary>
	public Dictionary<Accessory,List<UnitServlet>> accessoryModels;


	/// <summary>
	/// 是否建造
	/// </summary>
	public bool create;
	/// <summary>
	/// 是否晋升
	/// </summary>
	public bool addStar;
	/// <summary>
	/// 是否升阶
	/// </summary>
	public bool jinjie;
	
	/// <summary>
	/// 查看超级机甲状态
	/// </summary>
	private int viewSuperMechStatus;
	
	/// <summary>
	/// Values for viewSuperMechStatus. setViewSuperMechStatus closes the WeaponInfo panel for
	/// VIEW_SUPER_MECH_ALL and opens it for any other value.
	/// </summary>
	private static readonly int 
		/// <summary>
		/// 查看超级机甲全体
		/// </summary>
		VIEW_SUPER_MECH_ALL = 0, 
		/// <summary>
		/// 查看超级机甲远程武器
		/// </summary>
		VIEW_SUPER_MECH_SUB_WEAPON = 1;
	


	/// <summary>
	/// 升级特效
	/// </summary>
	public ParticleSystem upgradeEffect;
	/// <summary>
	/// 改造特效
	/// </summary>
	public ParticleSystem gaizaoEffect;
	/// <summary>
	/// 动作，因为需要刷新页面，得记住是干什么
	/// </summary>
	private int job ;
	/// <summary>
	/// 主机甲
	/// </summary>
	public UnitServlet model;
	/// <summary>
	/// 特效主机甲
	/// </summary>
	public UnitServlet effectModel;
	/// <summary>
	/// 老主机甲
	/// </summary>
	public UnitServlet oldModel;

	/// <summary>
	/// 是否正在特效
	/// </summary>
	public bool effecting;
	

	/// <summary>
	/// The mech being shown. It is null until init and again after OnDisable, and Update skips the
	/// rebuild check while it is null.
	/// </summary>
	private Mech mech;
	/// <summary>
	/// Together with currentColor and currentPlus, this records what the current model was built
	/// from. Update rebuilds as soon as any of the three differs from the mech, so setting it to
	/// null forces a rebuild.
	/// </summary>
	private string currentPrefab;

	private void Awake() {
		// The normal-view camera sits closer on pads: x is 6.5 when GameRoot.isPad and 5.5
		// otherwise.
		viewPosition = new Vector3(GameRoot.isPad ? 6.5f : 5.5f,8f,-12f);
		createPosition = new Vector3(9f,8f,-12f);
		viewSuperMechPosition = new Vector3(12.5f,12f,-19.56f);
		// The super-mech view looks at the model's own spot, copied from modelPosition as it
		// stands at Awake.
		viewSuperMechLookAtPosition = modelPosition;
	}

	/// <summary>
	/// 初始化
	/// </summary>
	private void Start() {
		instance = this;
		PanGesture pan = gameObject.AddComponent<PanGesture>();
		pan.Panned += onPan;
	}

	private void onPan(object sender, EventArgs e) {
		
		// 在升级面板的情况下不要改变方向
		SuperMechInfo superMechInfo = UIUtil.instance.getFVUIComponent<SuperMechInfo>() as SuperMechInfo;
		// Any open SuperMechInfo panel blocks rotation.
		if (superMechInfo) {
			return;
		}
		
		// 拖拽
		PanGesture pan = sender as PanGesture;

		if(model!= null){
			float rotationY = model.gameObject.transform.localRotation.eulerAngles.y;
			// The drag length in normalized screen units, times 720, gives degrees. A move of 0.25
			// of the screen to the right turns the model by 0.25 * 720 = 180 degrees in the
			// negative direction; the same move to the left turns it by +180. The x direction only
			// picks the sign.
			rotationY += (pan.NormalizedScreenPosition - pan.PreviousNormalizedScreenPosition).magnitude * 720f *(pan.NormalizedScreenPosition.x>pan.PreviousNormalizedScreenPosition.x ? -1 : 1);
			// Rebuilding the rotation from the y angle alone keeps the model upright.
			model.gameObject.transform.localRotation = Quaternion.Euler(0f,rotationY,0f);
		}
	}

	/// <summary>
	/// Update calls this every frame to ease the camera, and init calls it once with rightnow to
	/// place the camera at once. For a mech without mechType 6, create uses createPosition and
	/// looks at the model; otherwise the camera uses viewPosition and looks 3 units left of the
	/// model. With mechType 6, or with no mech, the super-mech position and look point are used.
	/// </summary>
	private void updateCameraPosition(bool rightnow = false) {
		Vector3 destinationPosition ;
		if (mech != null && mech.mechType != 6) {
			if (create) {
				destinationPosition = createPosition;
				lookAtPosition = modelPosition + Vector3.up * 0f;
			} else {
				destinationPosition = viewPosition;
				lookAtPosition = modelPosition + Vector3.left * 3f + Vector3.up * 0f;
			}
		} else {
			destinationPosition = viewSuperMechPosition;
			lookAtPosition = viewSuperMechLookAtPosition;
		}

		if (cameraPosition != destinationPosition) {
			if (!rightnow) {
				// Without rightnow, the position and look point move through Util.pushTo once per
				// frame instead of jumping.
				cameraPosition = Util.pushTo(cameraPosition,destinationPosition,10f,0.01f);
			} else {
				cameraPosition = destinationPosition;
			}
		}

		if (cameraPosition != lookAtPosition) {
			if (!rightnow) {
				cameraLookatPosition = Util.pushTo(cameraLookatPosition,lookAtPosition,10f,0.01f);
			} else {
				cameraLookatPosition = lookAtPosition;
			}
		}

		// Both stored vectors are offsets from the depot, so they are added to its localPosition.
		GameRoot.mainCamera.transform.localPosition = transform.localPosition + cameraPosition ;
		GameRoot.mainCamera.transform.LookAt(transform.localPosition + cameraLookatPosition);

	}

	private void Update() {
		// FastBloom is looked up lazily and re-enabled each frame, because OnDisable turns it off
		// on the shared main camera.
		if(mainCameraFastBloom == null){
			mainCameraFastBloom = GameRoot.mainCamera.GetComponent("FastBloom") as FastBloom ;
		}

		if(!mainCameraFastBloom.enabled){
			mainCameraFastBloom.enabled = true;
		}
		updateCameraPosition();

		if (mech != null) {
			// Only createModel updates the recorded values, so this test stays true every frame
			// until a model is actually built.
			if (currentPrefab != mech.getMainBodyPrefabWithGeneration() || currentColor != mech.color || currentPlus != mech.plus) {
				//如果有那么先销毁了
				if (model) {
					// On a plain change, the old model goes at once. During a star-up or rank-up
					// it is kept in oldModel, so it stays on screen until the effect reveals the
					// new one.
					if (!addStar && !jinjie) {
						Destroy(model.gameObject);
					} else {
						oldModel = model;
					}
				}
				if (mech.accessoryList == null) {
					//没有查看机甲的子弹，那么请求服务器数据
					if (!viewMeching) {
						MechAction.viewMech(mech.getStringId(), new HttpCommand.success(viewCallBack));
						viewMeching = true;
					}
				} else {
					//先初始化一些变量
					createModel(); //这下面创建模型
				}
			}
		}

		if (effectModel != null) {
			// Step 3 of the effect reveals the real model, which createModel left at zero scale,
			// and removes the kept old model. The zero-scale test makes this run once.
			if (effectModel.buildingAnimationStep == 3 && model.transform.localScale == Vector3.zero ) {
				mechBuild.Play();
				model.transform.localScale = Vector3.one * 0.7f;
				model.changeColorAndLayer(DataStore.currentPlayer.color,"room");
				model.playPose();

				if (oldModel != null) {
					Destroy(oldModel.gameObject);
				}
			}
			// Step 0 ends the effect. After Destroy, Unity's overloaded null comparison makes
			// effectModel read as null on later frames, so this block stops running.
			if (effectModel.buildingAnimationStep == 0) {
				Destroy(effectModel.gameObject);

				// A fresh build opens the info panel: SuperMechInfo for mechType 6 and WeaponInfo
				// for any other type.
				if (create) {
					if (mech.mechType == 6) {
						SuperMechInfo mechInfo = (UIUtil.instance.getFVUIComponent<SuperMechInfo>()as SuperMechInfo);
						mechInfo.open(true);
					} else {
						WeaponInfo mechInfo = (UIUtil.instance.getFVUIComponent<WeaponInfo>()as WeaponInfo);
						mechInfo.open(true);
					}
				}

				create = false;
				// Star-up and rank-up each clear their flag, refresh the panel and flash a label:
				// 1 for a star-up, 2 for a rank-up.
				if (addStar) {
					addStar = false;
					refreshInfo();

					WeaponInfo mechInfo = (UIUtil.instance.getFVUIComponent<WeaponInfo>()as WeaponInfo);
					if (mechInfo != null) {
						mechInfo.startFlashLabel(1);
					}

				}
				if (jinjie) {
					jinjie = false;
					refreshInfo();
					WeaponInfo mechInfo = (UIUtil.instance.getFVUIComponent<WeaponInfo>()as WeaponInfo);
					if (mechInfo != null) {
						mechInfo.startFlashLabel(2);
					}
				}
			}
		}
	}

	/// <summary>
	/// 创建模型
	/// </summary>
	private void createModel() {
		// These are recorded first, so the next Update sees a match and does not rebuild again.
		currentColor = mech.color;
		currentPlus = mech.plus;
		currentPrefab = mech.getMainBodyPrefabWithGeneration();
		GameObject prefab;
		// If the prefab is not found, nothing is built. The recorded values already match, though,
		// so no new build is tried until the mech changes.
		ResourceManager.tryFindPrefab(currentPrefab,out prefab);
		if (prefab != null) {
			GameObject gameObject ;
			gameObject = (GameObject)Instantiate(prefab,transform.position +new Vector3(2f,1f,0f), Quaternion.identity);
			model = gameObject.GetComponent<UnitServlet>();
			model.transform.parent = this.transform;
			model.transform.localPosition = modelPosition;
			Vector3 pos = model.m_model.transform.localPosition;
			// The inner m_model is lowered to a quarter of its prefab height; for example, a local
			// y of 2 becomes 0.5. The effect copy gets the same change.
			pos.y /= 4f;
			model.m_model.transform.localPosition = pos;
			
			// The effect copy must exist before createSubModel, because effect sub-models are
			// parented to its m_model.
			if (create || addStar || jinjie) {
				gameObject = (GameObject)Instantiate(prefab);
				effectModel = gameObject.GetComponent<UnitServlet>();
				effectModel.transform.parent = transform;
				effectModel.transform.localPosition = new Vector3(2f, 1f, 0f);
				pos = effectModel.m_model.transform.localPosition;
				pos.y /= 4f;
				effectModel.m_model.transform.localPosition = pos;

				if (create) {
					GameRoot.cameraSound.playAudio(GameRoot.cameraSound.mechBuild,-1);
				} else if (addStar || jinjie){
					GameRoot.cameraSound.playAudio(GameRoot.cameraSound.mechShengXing,-1);
				}
			}
			// accessoryModels is replaced on each build, so it lists only the current model's
			// parts.
			accessoryModels = new Dictionary<Accessory, List<UnitServlet>>();
			createSubModel();

			model.transform.localRotation = Quaternion.Euler(new Vector3(0f,-180,0f));
			// During an effect, the real model starts at zero scale while the copy runs its build
			// animation at 0.75 scale. Update later shows the real model at 0.7.
			if (create || addStar || jinjie) {
				model.transform.localScale = Vector3.zero;
				effectModel.startBuildingAnimation(mech.color, 3f);
				effectModel.transform.localRotation = Quaternion.Euler(new Vector3(0f,-180,0f));
				effectModel.transform.localScale = Vector3.one * 0.75f;
			} else {
				model.transform.localScale = Vector3.one * 0.7f;

				//超级机甲没有待机政策，所以此处不播放
				if(mech.mechType != 6 )
					model.playPose();
			}

			model.changeColorAndLayer(DataStore.currentPlayer.color,"room");
			model.setUnitColor(mech.color);
			model.showFootstep(false);
		}
	}

	/// <summary>
	/// 建造模型会回调的方法
	/// </summary>
	/// <param name="r">请求结果</param>
	public void viewCallBack(Result r) {
		// This only lowers the flag so that Update may request again; the result is not read here.
		viewMeching = false;
	}

	/// <summary>
	/// 建造子弹（武器）模型
	/// </summary>
	private void createSubModel() {
		// list and effectList grow in step, one entry per sub-model created, and they are handed
		// to the model and to the effect copy.
		List<UnitServlet> list = new List<UnitServlet>();
		List<UnitServlet> effectList = new List<UnitServlet>();
		foreach (Accessory accessory in mech.accessoryList) {
			List<UnitServlet> modelList = new List<UnitServlet>();
			// An accessory of type 0 is shown by the main model itself, and type 1 gets its own
			// sub-model. Any other type gets nothing and is left out of accessoryModels.
			if (accessory.config.type == 0) {
				modelList.Add(model);
			} else if (accessory.config.type == 1) {
				// These two prefabs are shown as a pair built from the left piece, with the second
				// one mirrored.
				if (accessory.config.prefab == "TitanAccCannon") {
					modelList.Add(createSubModelAndEffect("TitanAccCanLeft",false,list,effectList));
					modelList.Add(createSubModelAndEffect("TitanAccCanLeft",true,list,effectList));
				} else if (accessory.config.prefab == "TitanAccMissile") {
					modelList.Add(createSubModelAndEffect("TitanAccMisLeft",false,list,effectList));
					modelList.Add(createSubModelAndEffect("TitanAccMisLeft",true,list,effectList));
				} else {
					modelList.Add(createSubModelAndEffect(accessory.config.prefab,false,list,effectList));
				}

			}
			if (modelList.Count > 0) {
				accessoryModels.Add(accessory,modelList);
			}
		}
		// Sub-models are registered only if at least one type 1 accessory produced an entry.
		if (list.Count > 0) {
			model.setSubUnitServlets(list.ToArray());
			if (effectModel != null) {
				effectModel.setSubUnitServlets(effectList.ToArray());
			}
		}
	}

	/// <summary>
	/// Makes one sub-model under the main model's m_model and, during an effect, a twin under the
	/// effect copy's m_model. Mirroring negates the x scale, so (1,1,1) becomes (-1,1,1). If the
	/// prefab is missing, or no effect is running, null goes into the lists in its place.
	/// </summary>
	private UnitServlet createSubModelAndEffect(string prefab,bool mirror,List<UnitServlet> subModels,List<UnitServlet> subEffectModels) {
		GameObject gameObject ;
		UnitServlet subServlet = null;
		UnitServlet subEffectServlet  = null;
		GameObject subPrefab ;
		ResourceManager.tryFindPrefab(prefab,out subPrefab);
		if (subPrefab != null) {
			gameObject = (GameObject)Instantiate(subPrefab,model.transform.position, Quaternion.identity);
			subServlet = gameObject.GetComponent<UnitServlet>();
			subServlet.transform.parent = model.m_model.transform;
			if (mirror) {
				subServlet.transform.localScale = new Vector3(subServlet.transform.localScale.x * -1f,subServlet.transform.localScale.y,subServlet.transform.localScale.z);
			}
			if (create || addStar || jinjie) {
				gameObject = (GameObject)Instantiate(subPrefab);
				subEffectServlet = gameObject.GetComponent<UnitServlet>();
				subEffectServlet.transform.parent = effectModel.m_model.transform;
				subEffectServlet.transform.localPosition = new Vector3(0,0,0);
				subEffectServlet.transform.localRotation = Quaternion.identity;
				if (mirror) {
					subEffectServlet.transform.localScale = new Vector3(subEffectServlet.transform.localScale.x * -1f,subEffectServlet.transform.localScale.y,subEffectServlet.transform.localScale.z);
				}
			}
		}

		subModels.Add(subServlet);
		subEffectModels.Add(subEffectServlet);
		return subServlet;

	}

	/// <summary> 
	/// 载入模型时候运行
	/// </summary>
	public void OnEnable() {
	}
	
	/// <summary>
	/// 消耗模型时候运行
	/// </summary>
	private void OnDisable() {
		// Destroys every model this object built, including an unfinished effect.
		if (model) {
			model.transform.localScale = Vector3.zero;
			Destroy(model.gameObject);
		}
		if (effectModel) {
			effectModel.transform.localScale = Vector3.zero;
			Destroy(effectModel.gameObject);
 		}
		
		if (oldModel) {
			oldModel.transform.localScale = Vector3.zero;
			Destroy(oldModel.gameObject);
		}

		// Clearing mech and currentPrefab makes the next init and Update build a fresh model.
		mech = null;
		currentPrefab = null;

		// Bloom is switched off while the depot is hidden; Update turns it back on.
		if (GameRoot.mainCamera != null) {
			(GameRoot.mainCamera.GetComponent("FastBloom") as MonoBehaviour).enabled = false;
		}

	}

	/// <summary>
	/// 初始化方法 
	/// </summary>
	/// <param name="mech">Mech.</param>
	/// <param name="create">If set to <c>true</c> create.</param>
	public void init(Mech mech, bool create = false) {
		this.mech = mech;
		// superMechLight is lit only for mechType 6.
		if (mech.mechType == 6) {
			superMechLight.gameObject.SetActive(true);
		} else {
			superMechLight.gameObject.SetActive(false);
		}

		this.create = create;
		// A build always rebuilds, even for the same prefab, because a null currentPrefab never
		// matches.
		if (create) {
			currentPrefab = null ;
		}

		upgradeEffect.gameObject.SetActive(false);
		upgradeEffect.Stop(true);

		gaizaoEffect.gameObject.SetActive(false);
		gaizaoEffect.Stop(true);
		if (create) {
			WeaponInfo mechInfo = (UIUtil.instance.getFVUIComponent<WeaponInfo>()as WeaponInfo);
			mechInfo.close();
			if (model) {
				Destroy(model.gameObject);
			}
		} else if (mech.mechType == 6) {
			//设置一下
			setViewSuperMechStatus(VIEW_SUPER_MECH_ALL); //包括武器啊什么的
		}
		
		// Snaps the camera for the new mech instead of easing it there.
		updateCameraPosition(true);
	}

	private void setViewSuperMechStatus(int vstatus) {
		viewSuperMechStatus = vstatus;
		WeaponInfo mechInfo = (UIUtil.instance.getFVUIComponent<WeaponInfo>()as WeaponInfo);

		if (viewSuperMechStatus == MechDepot.VIEW_SUPER_MECH_ALL) {
			mechInfo.close();
		} else {
			mechInfo.open(false);
		}
	}
	
	/// <summary>
	/// 增加继承特效
	/// </summary>
	public void upgrade() {
		if (upgradeEffect != null && upgradeEffect.gameObject != null) {
			upgradeEffect.gameObject.SetActive(true);
			upgradeEffect.Play(true);
		}
		GameRoot.cameraSound.playAudio(GameRoot.cameraSound.mechUpgrade,-1);
		// refreshInfo first runs after 0.3 s here (2 s in enhance) and then every 2 s. It cancels
		// all invokes on its first run that finds WeaponInfo, so it repeats only while that panel
		// is absent.
		InvokeRepeating("refreshInfo",0.3f,2f);
		job = 1;
		effecting = true;
	}
	
	/// <summary>
	/// 增加强化特效
	/// </summary>
	public void enhance() {
		if (gaizaoEffect != null && gaizaoEffect.gameObject != null) {
			gaizaoEffect.gameObject.SetActive(true);
			gaizaoEffect.Play(true);
		}
		InvokeRepeating("refreshInfo",2f,2f);
		GameRoot.cameraSound.playAudio(GameRoot.cameraSound.mechPromote,-1);
		job = 2;
		effecting = true;
	}
	
	private void refreshInfo() {
		WeaponInfo mechInfo = (UIUtil.instance.getFVUIComponent<WeaponInfo>()as WeaponInfo);

		if (mechInfo == null) {
			return;
		}

		// job picks the panel call: 1 calls upgradeOver, 2 calls enhanceOver, 4 calls jinjieOver,
		// and anything else, such as 3, calls refresh.
		if (job == 1) {
			mechInfo.upgradeOver();
		} else if (job == 2) {
			mechInfo.enhanceOver();
		} else if (job == 4) {
			mechInfo.jinjieOver();
		} else {
			mechInfo.refresh();
		}
		
		effecting = false;
		CancelInvoke();
	}

	/// <summary>
	/// This only marks a star-up. The effect plays at Update's next rebuild, which needs the mech's
	/// prefab, color or plus to change. Meanwhile the model is turned to face front and its pose is
	/// stopped.
	/// </summary>
	public void shengxing() {
		addStar = true;
		if (model != null) {
			model.gameObject.transform.localRotation = Quaternion.Euler(0f,180f,0f);
			model.stopPose();
		}
		job = 3;
		effecting = true;
	}

	/// <summary>
	/// Same as shengxing, but for a rank-up, with job 4.
	/// </summary>
	public void doJinjie() {
		jinjie = true;
		if (model != null) {
			model.gameObject.transform.localRotation = Quaternion.Euler(0f,180f,0f);
			model.stopPose();
		}
		job = 4;
		effecting = true;
	}
}
