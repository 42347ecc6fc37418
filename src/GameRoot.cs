using UnityEngine;

/// <summary>
/// The first scene's object. It builds the UI root that the scenes would have held (anchors, tip
/// layer, screen overlays, popup background, loading label), the main camera with its sound
/// player, and the services (HttpCommand, GameManager, the platform manager), reads the settings,
/// and opens the login screen (not at the staff's start). Everything under it is kept through
/// scene loads.
/// </summary>
public class GameRoot : MonoBehaviour
{
	public delegate void VVF();
	public delegate void VOF(GameObject go);
	public delegate void VSF(string s);
	public delegate void VVVF(VVF cb);

	/// <summary>
	/// 0: the platform SDK signs in; 1: account and password with a server list.
	/// </summary>
	public static int ClientMode = 1;
	/// <summary>
	/// Machine id sent with initData; "0" when there is none.
	/// </summary>
	public static string MID = "0";

	public static IHttpCommand httpCommand;
	public static Camera mainCamera;
	public static CameraSound cameraSound;

	public static GameObject uiRootComponent;
	public static GameObject uiAnchor;
	public static GameObject tipRoot;
	public static GameObject screen;
	public static GameObject starScreen;
	public static GameObject mask;
	public static GameObject loading;
	public static GameObject uibg;
	public static GameObject uibgParent;
	public static GameObject uibgParentBottom;

	public static float uiScaleWithDesign = 1f;
	public static float uiToScreenScale = 1f;
	public static float uiWHRatio = 1f;
	public static bool isPad;

	public static bool loadingScene;
	public static ChangeSceneAction changeSceneAction;
	/// <summary>
	/// The staff's start: no login screen; the start opens the revenue screen (MoneyUI) instead.
	/// </summary>
	public static bool staffStart;

	private static GameRoot instance;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		PlayerPrefs.SetString(GameEntry.CurrProgramVersionFlag, GameEntry.programVersion);

		uiWHRatio = Screen.width / (float)Screen.height;
		uiToScreenScale = Screen.height / (float)GameConstants.DISIGN_RESOLUTION_FOR_UI_HEIGHT;
		uiScaleWithDesign = Mathf.Min(1f, uiWHRatio * GameConstants.DISIGN_RESOLUTION_FOR_UI_HEIGHT / GameConstants.DISIGN_RESOLUTION_FOR_UI_WIDTH);
		isPad = uiWHRatio < 1.5f;

		GameObject cameraObject = new GameObject("Main Camera");
		cameraObject.tag = "MainCamera";
		cameraObject.transform.parent = transform;
		mainCamera = cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<FastBloom>();
		cameraSound = cameraObject.AddComponent<CameraSound>();

		uiRootComponent = child(gameObject, "UI Root");
		uiRootComponent.AddComponent<UIPanel>();
		uibgParentBottom = child(uiRootComponent, "uibgParentBottom");
		uibgParentBottom.AddComponent<UIPanel>();
		screen = child(uiRootComponent, "screen");
		starScreen = child(uiRootComponent, "starScreen");
		starScreen.SetActive(false);
		uiAnchor = child(uiRootComponent, "Anchor");
		uibgParent = child(uiRootComponent, "uibgParent");
		uibgParent.AddComponent<UIPanel>();
		uibg = child(uibgParent, "uibg");
		uibg.AddComponent<UISprite>().color = UIUtil.defaultUIBackgroundColor;
		uibg.AddComponent<BoxCollider>();
		uibg.AddComponent<UIBG>();
		uibg.SetActive(false);
		child(uiRootComponent, "GuidePanel");
		tipRoot = child(uiRootComponent, "tip");
		mask = child(uiRootComponent, "mask");
		mask.SetActive(false);
		loading = child(uiRootComponent, "loading");
		loading.AddComponent<UILabel>();
		loading.SetActive(false);

		httpCommand = gameObject.AddComponent<HttpCommand>();
		gameObject.AddComponent<GameManager>();
		PlatformManager.setInstance(gameObject.AddComponent(AssetManager.findType("DynPlatformManager")) as IPlatformManager);
		PlatformManager.getInstance().initSDK();
		httpCommand.initGameRootConfig(null);
		ServerInfo.loadServerList();
	}

	void Start()
	{
		if (staffStart)
			return;
		LoginUI login = UIUtil.createComponentUI("LoginUI") as LoginUI;
		login.Custom();
	}

	private static GameObject child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	/// <summary>
	/// Destroys every child of the object (at the end of the frame; inactive until then).
	/// </summary>
	public static void DestroyChildren(GameObject go)
	{
		foreach (Transform t in go.transform)
		{
			t.gameObject.SetActive(false);
			Destroy(t.gameObject);
		}
	}

	/// <summary>
	/// Closes every window: the popup stack, the rest under the UI anchor, and the guide item.
	/// </summary>
	public static void clearUI()
	{
		UIUtil.removeAllUI();
		DestroyChildren(uiAnchor);
		DestroyChildren(uiRootComponent.transform.FindChild("GuidePanel").gameObject);
	}

	/// <summary>
	/// Closes the open windows and loads the scene; the loading manager shows the loading screen
	/// and, once the scene is in, runs the step that the action names.
	/// </summary>
	public static void loadScene(string sceneName, ChangeSceneAction action)
	{
		changeSceneAction = action;
		loadingScene = true;
		clearUI();
		LoadingManager lm = new LoadingManager(sceneName);
		lm.loadScene();
		instance.StartCoroutine(lm.onLoadScene());
	}
}
