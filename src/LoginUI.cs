/*
 * Handles sign-in along two paths chosen by GameRoot.ClientMode: 1 sends the typed username and
 * password, 0 goes through the platform SDK. A login request leads to loginCallBack, which saves
 * credentials and the server id to PlayerPrefs and then loads player data. Character creation
 * replaces this object's children and, after createPlayerCB's welcome tip, also ends in initData.
 * Update keeps the server name current and slides the SDK account box.
 */
using UnityEngine;
using SimpleJson;
//账号登陆页面
public class LoginUI : FVUI {

	public UIInput userNameInput;
	public UIInput passWordInput;

	public UILabel xuanfuName;

	public UIButton registerButton;
	public UILabel registerLabel;
	public UIButton loginButton;

    public GameObject xuanfu;

	public UILabel xuanfuLabel;

	public GameObject usernameGO;

	public GameObject passwordGO;
	
	public UILabel version;

	/// <summary>
	/// PlayerPrefs keys; Start reads back the username and password that loginCallBack writes under
	/// them.
	/// </summary>
	public static string  UN_FLAG = "U_N";
	public static string  PW_FLAG = "P_W";
	
	public static string FIRST_FLAG =  "FIRST";
	
	public static string SERVER_FLAG =  "S_F";
    public static string SERVER_FLAG_HISTORYS =  "S_F_H";

    private string  userName;
    private string  password;

#region 角色创建
	
	
	public UIInput InputPlayerName;
	
	
	
	#endregion

    protected override void Awake() {
        base.Awake();

		version.text = PlayerPrefs.GetString(GameEntry.CurrProgramVersionFlag);
        // Resets timeScale to 1 so this screen runs at normal speed.
        Time.timeScale = 1;
    }

    protected override void Start() {
		base.Start();
        userNameInput.value = PlayerPrefs.GetString(UN_FLAG);
        passWordInput.value = PlayerPrefs.GetString(PW_FLAG);
		PlayerPrefs.SetString(FIRST_FLAG , FIRST_FLAG);
		
	}

    /// <summary>
    /// Mode 1 shows the server selector and sets the window to 340 high. Mode 0 hides the
    /// credential fields and register button, centres the login button between anchors -100 and
    /// 100, and shrinks the window to 200.
    /// </summary>
    public void Custom() {
		if (GameRoot.ClientMode == 1)
        {
			xuanfu.SetActive (true);
			xuanfuName.text = ServerInfo.curr.getViewName();
			uiw.height = 340;
		}
		else if (GameRoot.ClientMode == 0)
        {
			userNameInput.gameObject.SetActive (false);
			passWordInput.gameObject.SetActive (false);
			registerButton.gameObject.SetActive (false);
			usernameGO.SetActive (false);
			passwordGO.SetActive (false);
			loginButton.GetComponentInChildren<UILabel> ().text = "Enter";
			loginButton.enabled = true; 
			UIWidget w = loginButton.GetComponent<UIWidget>();
			w.leftAnchor.absolute = - 100;
			w.rightAnchor.absolute = 100;
			
			xuanfu.SetActive (true);
			uiw.height = 200;
			xuanfuName.text = ServerInfo.curr.getViewName();
		}
    }
    public UIWidget uiw;

    protected override void Update() {
        if (ServerInfo.curr != null) {
            xuanfuName.text = ServerInfo.curr.getViewName();
        }

		// Runs only in SDK mode after SDK login while the switch-account box is enabled. The box
		// moves through Util.moveTo toward 280 only while its y is at or above 280, and
		// onChangeAccountBtnClick puts it back at Account_Y.
		if (GameRoot.ClientMode == 0 && PlatformManager.getInstance().sdkLogined && PlatformManager.showSwitchAccountBox ) 
		{
			if (accountBox != null)
			{
				if(accountBox.transform.localPosition.y >= 280)
				{
					float num = Util.moveTo( accountBox.transform.localPosition.y, 280, 3 );
					accountBox.transform.localPosition = new Vector3( accountBox.transform.localPosition.x, num, accountBox.transform.localPosition.z );
					
					string nowUser = PlatformManager.getInstance().sdkUser;
					// A null or empty SDK user shows as You in the greeting.
					loginedUser = ( nowUser != null && nowUser != "" ) ? nowUser : "You";
					accountLabel.text = StringConstants.replace("{0}, welcome to the game!", new string[] {loginedUser});
				}
			} 
        }
    }

	private const float Account_Y = 380;
	public UIWidget accountBox;
	public UIButton changeAccountBtn;
	
	public UILabel changeAccountLabel;
	public UILabel accountLabel;
	public UILabel usernameLabel;
	public UILabel passwordLabel;
	public UILabel loginLabel;
	public UILabel playermoveLabel;
	
	private static string loginedUser;



	 public void onLoginButtonClick(){

		// Other ClientMode values leave userName and password as they were before the request is
		// sent.
		if (GameRoot.ClientMode == 1)
        {

		 userName  =  userNameInput.value;
		 password = passWordInput.value;

		 }

        else if (GameRoot.ClientMode == 0) {

			// Without an SDK login, this starts the SDK login and returns without sending a login
			// request.
			if (!PlatformManager.getInstance().sdkLogined) {
							PlatformManager.getInstance().sdkLogining = false;
							PlatformManager.getInstance().sdkLogin();
	
							return;

			}

			// Falls back to the platform tag when sdkUID is null.
			userName  =  PlatformManager.getInstance().sdkUID ?? PlatformManager.getPlatformTag();
			password = PlatformManager.getInstance().token;
		}

		 HttpCommand.getInstance().loginRequest(userName, password , new HttpCommand.success(loginCallBack),null);
	 }
	 
	public bool isSaveUP(){
      return PlatformManager.isElmetra();
    }

	/// <summary>
	/// Credentials are saved only when isSaveUP is true, but the server id is always saved before
	/// player data loads.
	/// </summary>
	public void loginCallBack(Result r){
        if (isSaveUP())
        {
			PlayerPrefs.SetString(UN_FLAG , userName);
			PlayerPrefs.SetString(PW_FLAG , password);
		}
		PlayerPrefs.SetString(SERVER_FLAG ,  ServerInfo.curr.id);

        initData();
	}
	
    public void createPlayerUI() {
        // Clears this object's children before adding CreatePlayerUI. Its first button creates the
        // player, and its changeName child rerolls the name; names are loaded before the first
        // random pick.
        GameRoot.DestroyChildren(this.gameObject);

		GameObject go = UIUtil.createGameObjectUI("CreatePlayerUI", this.gameObject, false, false);
		
		go.transform.localPosition = new Vector3(0,0,0);
		
		InputPlayerName = go.GetComponentInChildren<UIInput>();
		EventDelegate.Add(go.GetComponentInChildren<UIButton> ().onClick , createPlayer);
		
		
		RamdomName.LoadPlayerNameText();
		
		InputPlayerName.value = RamdomName.getRandomName();
		EventDelegate.Add(go.transform.FindChild("changeName").GetComponent<UIButton> ().onClick , changePlayerName);
		
	}

	  public void doXuanfu() {

        XuanfuUI ui = UIUtil.createComponentUI("XuanfuUI",null,true,true) as  XuanfuUI ;

        if (ui != null)
        {
            UIUtil.addBGCB(ui.gameObject , ui.RemoveUI);
        }
	}
	
	
	
	public void changePlayerName(){
		InputPlayerName.value = RamdomName.getRandomName();
		
	}
	
    public void createPlayer() {
		
		PlayerAction.createPlayer(InputPlayerName.value , "0" , new HttpCommand.success(createPlayerCB));
	}

    public void initData() {
      PlayerAction.initData(new HttpCommand.success(GameManager.getInstance().initDataCB));
    }
    
    public void createPlayerCB(Result r){
    	// A null result keeps the current player, and a still-null player is reported through
    	// statReportError. Either way the welcome tip gets initData as its callback.
    	if(r!= null){
    		DataStore.currentPlayer = r.objects[0] as Player;
    	}
        if (DataStore.currentPlayer != null) {
            PlatformManager.statCreatePlayer();
        } else {
            PlatformManager.statReportError("CreatePlayerCB:player is null.");
        }
    	string ttt = StringConstants.replace("Dear commander [00ffff]{0}[-],\nwelcome, our conquest is the Sea of Stars!" , new string[]{InputPlayerName.value});
    	TipUtil.createInfoTip(ttt , initData );
	}   
    
    public void registerCallBack(Result r)
    {
		// The tip callback is onLoginButtonClick, which reads the same input fields again to log
		// in.
		TipUtil.createInfoTip("Register successfully", onLoginButtonClick);
    }

    public void onRegisterButtonClick()
    {

        string account = userNameInput.value;
        string password = passWordInput.value;

		HttpCommand.getInstance().registerRequest(account, password, new HttpCommand.success(registerCallBack));
    }

	public void onChangeAccountBtnClick(){ 
		
		accountBox.transform.localPosition = new Vector3( accountBox.transform.localPosition.x, Account_Y, accountBox.transform.localPosition.z );
		PlatformManager.getInstance().sdkSwithAccount();
	}
	
	public void playMovie(){
		object[] obj_new = null;
        // Calls the public static playCG of LoginManager by name through AssetManager, with no
        // arguments.
        AssetManager.callStaticMethod("LoginManager", "playCG",ref obj_new,System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
	}
	
}
