/*
 * Keeps a stack of NGUI pop-up windows and provides the shared UI helpers around it.
 * createGameObjectUI loads a prefab under an anchor. With alone set, it wraps the prefab in its
 * own panel and pushes it onto popUIList through add2PUL, which shifts depths and scales the
 * window beneath. removeUI pops a window and restores the one below through pushback. popUIList
 * and the background's OnClickBG list are kept index-aligned, so each add or remove must touch
 * both. The rest covers the mask, loading and tip overlays, background styling, rect measurement,
 * and token-purchase confirm dialogs that keep their pending state in static fields between the
 * prompt and the click. It also renders loot results either as grid icons or as coloured strings.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public partial class UIUtil
{
	private GameObject anchorObj;



	//------------------------
	//--打开popUI所需的代码
	private static List<GameObject> popUIList = new List<GameObject> ();

	/// <summary>
	/// Count of stacked pop-ups in popUIList. The list is in open order, so its last element is the
	/// topmost window, and entry i pairs with OnClickBG entry i on the background.
	/// </summary>
	public static int getPopUIAmount(){
		return popUIList.Count;
	}
	
	/// <summary>
	/// Shared object through which callers reach the non-static members below, such as
	/// getFVUIComponent, getGuidePanel and getItemRectOnRoot.
	/// </summary>
	public static UIUtil instance = new UIUtil();

	//背景色
	public static Color defaultUIBackgroundColor = new Color(0, 0, 0, 0.85f);
	//代表相机是否可用
	public static  bool oldCameraEnabled = false;

	/// <summary>
	/// Pushes a freshly created window onto the stack. pushback runs before the Add, so it pushes
	/// back the previous top rather than the new window. The new window's panel is raised by 100
	/// and each earlier panel drops by 100, so with two windows already open the gap between the
	/// new one and the old top is 200.
	/// </summary>
	private static void add2PUL(GameObject go,bool tween){
		// go's parent is the UIPanel created by addPP, so the whole panel's depth moves, not just
		// the window.
		NGUITools.AdjustDepth(go.transform.parent.gameObject,  100);//把它放到最上层
		pushback (true,tween);
		popUIList.Add (go);
		if(tween){
			// Optional entrance: the window starts at 90% scale and grows to full size in 0.16 s.
			go.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			TweenScale ts = TweenScale.Begin(go, 0.16f,new Vector3(1f,1f,1f));
			ts.method = UITweener.Method.EaseIn;
		}
		//唤出uibg
		if (!GameRoot.uibg.activeSelf) {
			GameRoot.uibg.SetActive(true);
		}
		// A null placeholder keeps OnClickBG the same length as popUIList; addBGCB later
		// overwrites this slot by index.
		GameRoot.uibg.GetComponent<UIBG> ().OnClickBG.Add (null);

	} 

	/// <summary>
	/// Shifts every stacked window by one layer. With x true, a new window is about to cover the
	/// stack: the current top shrinks to 0.9 if tweened and gets onHide, and each panel drops 100
	/// in depth. With x false, the top has just been removed: the new top returns to full scale and
	/// gets onReview, and each panel rises 100. The loop runs from the end of the list, so i == 0
	/// is always the current top. The matching ±100 means an open followed by a close returns every
	/// remaining window to its earlier depth.
	/// </summary>
	private static void pushback(bool x,bool tween){
		if (x) {
			//当向前推的时候
			for(int i=0 ; i<popUIList.Count ; i++){
				GameObject go = popUIList[popUIList.Count - i -1];
				//如果是最后一个
				if(i == 0 && tween){
					TweenScale ts = TweenScale.Begin(go, 0.16f,new Vector3(0.9f,0.9f,0.9f));
					ts.method = UITweener.Method.EaseOut;
				}
				if(i == 0){
					FVUI fvui = go.GetComponentInChildren<FVUI>();
					if(fvui != null) fvui.onHide ();
				}
				NGUITools.AdjustDepth(go.transform.parent.gameObject,  -100);
			}

		}else{
			for(int i=0 ; i<popUIList.Count ; i++){
				//如果是最后一个
				GameObject go = popUIList[popUIList.Count - i -1];
				if(i == 0 && tween){
					TweenScale ts = TweenScale.Begin(go, 0.16f,new Vector3(1f,1f,1f));
					ts.method = UITweener.Method.EaseIn;
				}
				if(i == 0){
					FVUI fvui = go.GetComponentInChildren<FVUI>();
					if(fvui != null) fvui.onReview ();
				}
				NGUITools.AdjustDepth(go.transform.parent.gameObject, 100);//把它放到最上层
			}
		}
	}
	
	/// <summary>
	/// A click on the background closes the window.
	/// </summary>
	public static void addBGCB(GameObject go){
		// Default background-click behaviour: closes go immediately without a tween.
		addBGCB(go, () => removeUI(go, null, true));
	}

	/// <summary>
	///设置背景点击后的操作。
	/// </summary><param name="cb">回调函数.</param>
	public static void addBGCB(GameObject go,GameRoot.VVF cb){
		// Only windows opened with alone appear in popUIList. For any other object IndexOf gives
		// -1 and no callback is stored.
		int index = popUIList.IndexOf(go);
		if(index >= 0)GameRoot.uibg.GetComponent<UIBG> ().OnClickBG [index] = cb;
	}

	/// <summary>
	/// Wraps a window in its own UIPanel child of go, scaled by GameRoot.uiScaleWithDesign. This
	/// panel is the parent that later gets depth-shifted and is destroyed on close.
	/// </summary>
	private static GameObject addPP(GameObject go){
		UIPanel pp = NGUITools.AddChild<UIPanel> (go);//添加panel（上传的code里面共享panel，place）
		
		//如果是打开了新的窗口
		
		pp.transform.localScale = Vector3.one * GameRoot.uiScaleWithDesign;//uiscale 一个常量值 1024/iphone屏幕宽 or 一个常量值768 / iphone屏幕高
		return pp.gameObject;
		
	}

	/// <summary>
	/// Replaces the extra background, and only while uibg is active, which add2PUL ensures once a
	/// pop-up is open. Earlier "extendbg"-tagged children under the chosen parent are destroyed.
	/// The new prefab is created unstacked, tagged, and the plain uibg is hidden. The bottom flag
	/// picks uibgParentBottom instead of uibgParent.
	/// </summary>
	public static void  extendBg (string bgName, bool bottom = true, bool closeMainCamera=true){

		if (GameRoot.uibg.activeSelf) {
			if(bottom){
				if(GameRoot.uibgParentBottom.transform.childCount > 0){
					for(int i =0 ;i < GameRoot.uibgParentBottom.transform.childCount ; i++){
						if("extendbg".Equals(GameRoot.uibgParentBottom.transform.GetChild(i).tag)){
							// Object.Destroy is deferred to the end of the frame, so childCount
							// and the loop indices stay stable while the loop deletes.
							UnityEngine.Object.Destroy(GameRoot.uibgParentBottom.transform.GetChild(i).gameObject);
						}
					}
				}
				GameObject extendbg = createGameObjectUI(bgName,GameRoot.uibgParentBottom);
				extendbg.tag = "extendbg";
				GameRoot.uibg.SetActive(false);
				
				
			}else{
				// Under uibgParent the scan only runs when there is more than one child.
				if(GameRoot.uibgParent.transform.childCount > 1){
					for(int i =0 ;i <GameRoot.uibgParent.transform.childCount ; i++){
						if("extendbg".Equals(GameRoot.uibgParent.transform.GetChild(i).tag)){
							UnityEngine.Object.Destroy(GameRoot.uibgParent.transform.GetChild(i).gameObject);
						}
					}
				}
				GameObject extendbg = createGameObjectUI(bgName,GameRoot.uibgParent);
				extendbg.tag = "extendbg";
				GameRoot.uibg.SetActive(false);
				
			}

		}

		// The camera is switched off even when uibg was inactive and nothing else changed;
		// delExtendBg turns it back on.
		if (closeMainCamera) {
			GameRoot.mainCamera.enabled = false;
		}
		
	}

	/// <summary>
	/// Removes tagged extra backgrounds from both parents when removeAllBG is true, and from
	/// uibgParent alone otherwise. In every case it re-enables the main camera. removeUI calls it
	/// with true once the last pop-up closes.
	/// </summary>
	public static void delExtendBg (bool removeAllBG = true)
	{

		if (removeAllBG) {
			if(GameRoot.uibgParentBottom.transform.childCount > 0){
				for(int i =0 ;i < GameRoot.uibgParentBottom.transform.childCount ; i++){
					if("extendbg".Equals(GameRoot.uibgParentBottom.transform.GetChild(i).tag)){
						UnityEngine.Object.Destroy(GameRoot.uibgParentBottom.transform.GetChild(i).gameObject);
					}
				}
			}
			
			if(GameRoot.uibgParent.transform.childCount > 1){
				for(int i =0 ;i <GameRoot.uibgParent.transform.childCount ; i++){
					if("extendbg".Equals(GameRoot.uibgParent.transform.GetChild(i).tag)){
						UnityEngine.Object.Destroy(GameRoot.uibgParent.transform.GetChild(i).gameObject);
					}
				}
			}

		} else {
			if(GameRoot.uibgParent.transform.childCount > 1){
				for(int i =0 ;i <GameRoot.uibgParent.transform.childCount ; i++){
					if("extendbg".Equals(GameRoot.uibgParent.transform.GetChild(i).tag)){
						UnityEngine.Object.Destroy(GameRoot.uibgParent.transform.GetChild(i).gameObject);
					}
				}
			}
		}
		GameRoot.mainCamera.enabled = true;
	}
	
	//弹出窗口打开的代码
	public static Component createComponentUI(string prefabName,GameObject uiParent = null,bool alone = false,bool tween=false,string outComponentType=null){
				
		// The component is looked up by type name, so by default the prefab must carry a script
		// named exactly like it. GetComponent(string) yields null when no such component exists.
		GameObject go = createGameObjectUI (prefabName,uiParent,alone,tween);
		
		Component com;
		if(outComponentType == null){
			com = go.GetComponent(prefabName);
		}else{
			com = go.GetComponent(outComponentType);
		}

		return com;
	}
	
	public static Component createAutoComponentUI(string prefabName,GameObject uiParent = null,bool alone = false,bool tween=false,string outComponentType=null){
		
		// Returns the generated "<prefab>Auto" component, which createGameObjectUI attaches when
		// that type exists, unless outComponentType names another one.
		GameObject go = createGameObjectUI (prefabName,uiParent,alone,tween);
		
		Component com;
		if(outComponentType == null){
			com = go.GetComponent(prefabName + "Auto");
		}else{
			com = go.GetComponent(outComponentType);
		}
		
		return com;
	}

	public static GameObject createGameObjectUI(string prefabName,GameObject uiParent = null,bool alone = false,bool tween=false){

		// A null parent means the shared GameRoot.uiAnchor.
		if(uiParent == null){
			uiParent = GameRoot.uiAnchor;
		}
		
		if(alone){
			// alone inserts a fresh panel between the anchor and the window. That is the parent
			// popUIList operations later adjust and destroy.
			uiParent = UIUtil.addPP (uiParent);
		}
		
		UnityEngine.Object prefab = ResourceManager.loadPrefab(prefabName);
		
		GameObject go = NGUITools.AddChild (uiParent, prefab as GameObject);

		if(alone){
			// Stacking happens only after AddChild, because add2PUL needs go and its parent panel
			// to exist.
			add2PUL(go,tween);
		}

		// If a type called prefabName + "Auto" exists, it is attached to every instance, stacked
		// or not.
		Type aT = AssetManager.findType(prefabName + "Auto");
		if(aT!= null){
			go.AddComponent(aT);
		}
		
		return go;
		
	}

	/// <summary>
	/// 关闭所有打开的popUI
	/// </summary>
	/// <param name="bd">Bd.</param>
	/// <param name="tween">If set to <c>true</c> tween.</param>
	public static void removeAllUI(UITweener bd = null,bool tween = false){
		//关闭其他打开的
		while (popUIList.Count > 0) {
			// Each pass pops the top through removeUI, which runs pushback on what remains. Every
			// lower window therefore briefly becomes the top and gets onReview before it is
			// removed in turn. The list is emptied at once even when tweened windows are still
			// animating out.
			removeLastUI(bd,tween);

		}
	}

	public static void removeLastUI(UITweener bd = null,bool tween = false){
		// An empty stack makes this a no-op.
		if(popUIList.Count > 0){
			int index = popUIList.Count - 1;

			removeUI(index,bd,tween);//移除弹出框
		}
	}

	public static void removeUI(GameObject go,UITweener bd = null,bool tween=false){
		// A stacked window is removed by index with full bookkeeping. Anything else is destroyed
		// directly: no list, background-callback or FVUI onClose handling, and go itself rather
		// than its parent is destroyed.
		int index = popUIList.IndexOf (go);

		if(index >=0 ){
			removeUI(index,bd,tween);
		}else{
			//这是界面里面含有popup或者select界面打开了 先关掉它
			UnityEngine.Object.Destroy(go);
		}

	}

	//控制UI关闭以及关闭后的动作
	private static void removeUI (int index,UITweener bd,bool tween)
	{
		// A negative index does nothing. The window leaves popUIList first, then its OnClickBG
		// slot at the same index, so the two lists stay aligned.
		if (index >= 0) {

			//从窗口list除去
			GameObject go = popUIList[index];
			
			popUIList.RemoveAt (index);
			
			GameRoot.uibg.GetComponent<UIBG> ().OnClickBG.RemoveAt (index);
			// When the stack becomes empty, the extra backgrounds, background style and uibg are
			// all reset before pushback runs. pushback then finds nothing to shift.
			if (popUIList.Count == 0) {
				delExtendBg (true);
				restoreDefaultUIBackgroundStyle ();
				GameRoot.uibg.SetActive (false);

			}

			// Runs after the removal, so the window that was directly beneath comes forward and
			// receives onReview.
			pushback (false, tween);

			
			if (tween) {
				// Tweened close: the window shrinks to 0.9 over 0.16 s, and the finish callback
				// later calls onClose and destroys the panel.
				bd = TweenScale.Begin(go, 0.16f,new Vector3(0.9f,0.9f,0.9f));
				bd.method = UITweener.Method.EaseOut;
				// A DR instance captures this particular window, so the deferred callback still
				// destroys the right object after the method has returned.
				bd.SetOnFinished (new EventDelegate.Callback (new DR (go).remove));
			} else {
				// Untweened close: onClose runs before the wrapping panel, with the window inside
				// it, is destroyed in the same frame.
				FVUI fvui2 = go.GetComponentInChildren<FVUI> ();
				if (fvui2 != null)
					fvui2.onClose ();
				UnityEngine.Object.Destroy (go.transform.parent.gameObject);
			}
		}
	}

	/// <summary>
	/// Holds one closing window so a tween's finish event can run the same
	/// onClose-then-destroy-parent steps as the immediate path.
	/// </summary>
	private class DR{//destroy内部类
		private GameObject go;
		public DR(GameObject g){
			go = g;//open object
		}
		
		public void remove(){
			//先状态为关闭
			FVUI fvui2 = go.GetComponentInChildren<FVUI>();
			if(fvui2 != null )fvui2.onClose();
			UnityEngine.Object.Destroy(go.transform.parent.gameObject);
		}
	};
	
	//---



	//mask的做作 多用于不可操作UI界面
	public static void showMask(){
		// The mask is optional; a missing one is silently skipped.
		if (GameRoot.mask != null) {
			GameRoot.mask.SetActive(true);
		}

	}

	public static void hideMask(){
		if (GameRoot.mask != null) {
			GameRoot.mask.SetActive(false);
		}

	}

	//loading的操作
	public static void showLoading(){
		// Shows the loading overlay and resets its UILabel text to a fixed string each time.
		if (GameRoot.loading != null) {
			GameRoot.loading.SetActive(true);
			GameRoot.loading.GetComponent<UILabel>().text = "Loading..";
		}
		GameRoot.loading.SetActive(true);
	}

	public static void hideLoading(){
		GameRoot.loading.SetActive(false);
	}



	//提示框的操作
	public static Component addTip(string prefabName){

		// Tips live under a sibling of uiAnchor named "tip", and the whole container is switched
		// on. The prefab comes straight from Resources under "UI/prefabs/" rather than through
		// ResourceManager. The tip is not stacked in popUIList. The returned component is looked
		// up by the prefab's name.
		GameObject demoAnchor = GameRoot.uiAnchor.transform.parent.Find("tip").gameObject;

		demoAnchor.SetActive(true);

		UnityEngine.Object prefab = Resources.Load("UI/prefabs/"+prefabName) as GameObject;
		
		GameObject demoEntity = NGUITools.AddChild(demoAnchor, prefab as GameObject);
		return demoEntity.GetComponent(prefabName);

	}

	public static void removeTip(){
		// Only hides the "tip" container. Tip instances added earlier stay as its children and
		// show again on the next addTip.
		GameObject demoAnchor = GameRoot.uiAnchor.transform.parent.Find("tip").gameObject;
		demoAnchor.SetActive(false);
	}

	//重置背景样式为默认样式
	public static void restoreDefaultUIBackgroundStyle(){
		// Undoes changeUIBackgroundStyle: 85%-alpha black, the click-blocking collider back on,
		// and an automatic render queue.
		UISprite uibgSprite = GameRoot.uibg.GetComponent<UISprite> ();
		uibgSprite.color = UIUtil.defaultUIBackgroundColor;
		uibgSprite.GetComponent<BoxCollider> ().enabled = true;
		UIPanel uibgPanel = GameRoot.uibgParent.GetComponent<UIPanel>();
		uibgPanel.renderQueue = UIPanel.RenderQueue.Automatic;
	}

	/// <summary>
	/// Restyles the shared background. The collider flag controls whether it catches clicks. A
	/// renderQ value of 0 maps to Automatic, and StartAt also sets startingRenderQueue. Any other
	/// value leaves the panel's queue unchanged.
	/// </summary>
	public static void changeUIBackgroundStyle (Color color, bool collider = true, UIPanel.RenderQueue renderQ = UIPanel.RenderQueue.Automatic, int startAt = 0)
	{
		UISprite uibgSprite = GameRoot.uibg.GetComponent<UISprite> ();
		uibgSprite.color = color;
		uibgSprite.GetComponent<BoxCollider> ().enabled = collider;
		UIPanel uibgPanel = GameRoot.uibgParent.GetComponent<UIPanel>();
		if ((int)renderQ == 0) {
			uibgPanel.renderQueue = UIPanel.RenderQueue.Automatic;
		} else if (renderQ == UIPanel.RenderQueue.StartAt) {
			uibgPanel.renderQueue = UIPanel.RenderQueue.StartAt;
			uibgPanel.startingRenderQueue = startAt;
		}
	}
	/// <summary>
	/// 弹框数据刷新
	/// </summary>
	public FVUI getFVUIComponent<T>() where T : FVUI
	{
		// Searches below the UI root's "Anchor" child for the first component of type T and
		// returns it as FVUI, or null if none is found.
		Transform uiAnchor = GameRoot.uiRootComponent.transform.FindChild("Anchor");
		return (FVUI)uiAnchor.GetComponentInChildren<T>();
	}

	public static bool hasUI(){
		return getPopUIAmount() > 0;
	}
	
	public Transform getGuidePanel(){
		// Returns the UI root's direct child named "GuidePanel", or null if it has none.
		return GameRoot.uiRootComponent.transform.FindChild("GuidePanel");
	}
	public Rect getItemRectOnRoot(UIWidget uiElement){
		Vector2 pivotOffset;
		// Convenience overload that drops the pivot offset.
		return  getItemRectOnRoot((UIRect)uiElement,out pivotOffset);
	}

	/// <summary>
	/// The element's rect in the UI root's space; widgets are centred on their position, which
	/// pivotOffset reports as (0.5, 0.5). An element that is not a widget has no size.
	/// </summary>
	public Rect getItemRectOnRoot(UIRect uiElement, out Vector2 pivotOffset){
		pivotOffset = new Vector2(0.5f, 0.5f);
		Transform root = GameRoot.uiRootComponent.transform;
		Vector3 position = Vector3.zero;
		Vector3 scale = Vector3.one;
		// Composes local transforms from the element up to, but excluding, the UI root. At each
		// ancestor the accumulated position is scaled by that ancestor's localScale, rotated, and
		// offset by its localPosition. Example: an element at (10,0) with scale 1 under a parent
		// at (100,50) with scale 2 gives (120,50) and a total scale of 2. Rotation moves the
		// position but does not affect the size.
		for (Transform t = uiElement.transform; t != null && t != root; t = t.parent) {
			position = t.localPosition + t.localRotation * new Vector3(position.x * t.localScale.x, position.y * t.localScale.y, position.z * t.localScale.z);
			scale = new Vector3(scale.x * t.localScale.x, scale.y * t.localScale.y, scale.z * t.localScale.z);
		}
		UIWidget widget = uiElement as UIWidget;
		// Only widgets have a size. Continuing the example, a 40×20 widget becomes 80×40 and the
		// rect starts at (80,30).
		float width = widget == null ? 0f : widget.width * scale.x;
		float height = widget == null ? 0f : widget.height * scale.y;
		return new Rect(position.x - width * pivotOffset.x, position.y - height * pivotOffset.y, width, height);
	}
	//----------------

	public delegate void Confirm();
	//tip of building
	public delegate void BuildingOrLevelBuilding(string buildingNeedCDToken);

	/// <summary>
	/// Pending state for the single open resource-purchase prompt. A new prompt overwrites the
	/// previous callback and token cost before the first one is confirmed.
	/// </summary>
	private static Confirm localConfirm;
	private static int needToken;
	/// <summary>
	/// Converts the missing resource amount to a token cost through Util.calcResourceToGems and
	/// shows a confirm tip. The text is filled only for GAS and CRYSTAL; any other type shows the
	/// tip with an empty string. The confirm button goes to sureButtonOnClick, which reads the
	/// saved state.
	/// </summary>
	public static void buyResourcesWithTokenTip(double needValue,Confirm confirm,int type){
		localConfirm = confirm;
		string content = string.Empty;
		needToken = Util.calcResourceToGems(needValue);
		//石油
		if (type == (int)PlayerAttribute.GAS){
			content = StringConstants.replace(StringConstants.CANT_BUILD_RESOURCE_NOT_ENOUGH,new string[]{needToken + string.Empty,needValue+StringConstants.PLAYER_ATTRIBUTE_NAME[type]});
		}else if (type == (int)PlayerAttribute.CRYSTAL) {//铀矿
			content = StringConstants.replace(StringConstants.CANT_BUILD_RESOURCE_NOT_ENOUGH,new string[]{needToken + string.Empty,needValue+StringConstants.PLAYER_ATTRIBUTE_NAME[type]});
		}
		TipUtil.createCommonTip(content,sureButtonOnClick,null,null,null);
	}

	//如果确认资源充足,回调确认事件
	public static void sureButtonOnClick(){
		// Only checks the stored needToken against the balance before running the saved callback;
		// no tokens are deducted here. A shortfall opens the recharge prompt instead.
		Player player = DataStore.currentPlayer;
		if (player.token >= needToken) {
			if (localConfirm!=null)
				localConfirm();
		}else{
			TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO,RechargeUI.openRechargeUI,null,null,null);
		}
	}

	public static void openBuyStamina(){
		// Equal to the daily limit shows the VIP-privilege tip, and below the limit offers a
		// purchase. A count above the limit matches neither branch and shows nothing.
		if(DataStore.currentPlayer.buyStaminaTimes == DataStore.currentPlayer.buyStaminaTimesLimit){
			TipUtil.createCommonTip(StringConstants.replace(StringConstants.TIME_NOTENOUGH_INFO,new string[]{DataStore.currentPlayer.buyStaminaTimes +string.Empty}),lookVIPPrivilegePanel,null,StringConstants.CHECK_SPECIAL_RIGHT,null);
		}else if (DataStore.currentPlayer.buyStaminaTimes < DataStore.currentPlayer.buyStaminaTimesLimit){
			TipUtil.createCommonTip(StringConstants.replace(StringConstants.BUY_STAMINA_INFO,new string[]{DataStore.currentPlayer.buyStaminaPrice+string.Empty,DataStore.currentPlayer.buyStaminaTimes+string.Empty}),buyStaminaPanel,null,null,null);
		}

	}

	public static void lookVIPPrivilegePanel(){
		TipUtil.createInfoTip(StringConstants.OPEN_VIP_RIGHT,null);
	}

	private static void buyStaminaPanel(){
		// Buys directly when the price is at most the current token balance; otherwise it routes
		// to recharge.
		if(DataStore.currentPlayer.buyStaminaPrice <= DataStore.currentPlayer.token){
			PlayerAction.buyStamina(null);
		}else if(DataStore.currentPlayer.buyStaminaPrice > DataStore.currentPlayer.token){
			TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO,RechargeUI.openRechargeUI,null,null,null);
		}
	}


	//---------------------------------
	//---------------------------------土豆token 判断

	public static void judgeTokenEnoughOrNotAndCallBack(int needToken,Confirm confirm){
		// Stateless form of the token check: the caller supplies both cost and callback, so no
		// static fields are involved.
		Player player = DataStore.currentPlayer;
		if (player.token >= needToken) {
			if(confirm != null)
				confirm();
		}else{
			TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO,RechargeUI.openRechargeUI,null,null,null);
		}
	}
	//---------------------------------
	//---------------------------------building and you ani


	private static Building minBuilding;
	private static BuildingStatus buildingStatue;
	/// <summary>
	/// Total token cost shown in the building prompt and checked in sureBuildingButtonOnClick.
	/// </summary>
	private static double needAllToken;
	private static BuildingOrLevelBuilding localBuildingOrLevelBuilding;
	/// <summary>
	/// Requires at least one building that is ON_ACTIVE or UPGRADING; otherwise getMinBuilding
	/// returns null. The cost is that building's accelerateCost, plus buyResourceToken when that is
	/// positive. Example: accelerateCost 30 and buyResourceToken 12 give 42, shown with the
	/// combined message.
	/// </summary>
	public static void buyTokenToCDBuildingTime(double buyResourceToken=0,BuildingOrLevelBuilding buildingOrLevelBuilding=null){
		localBuildingOrLevelBuilding = buildingOrLevelBuilding;
		minBuilding = getMinBuilding ();
		buildingStatue = minBuilding.getBuildingStatus();	
		needAllToken = 0;
		if (buyResourceToken <= 0) {//脚本行程一次处理一件事情，所以building与资源的处理不会同时存在
			needAllToken = minBuilding.accelerateCost;
			TipUtil.createCommonTip(StringConstants.replace(StringConstants.CANT_SCV_NOT_ENOUGH_AND_BUILDING_TOKEN,new string[]{needAllToken +string.Empty, minBuilding.config.name,StringConstants.BUILDING_STATUE_NAME[(int)minBuilding.getBuildingStatus()]}),sureBuildingButtonOnClick,null,null,null);
		}else{//建筑CD时间 以及 资源不足的 两种情况都存在的情况下.内容如下
			needAllToken = minBuilding.accelerateCost+buyResourceToken;
			TipUtil.createCommonTip(StringConstants.replace(StringConstants.CANT_SCV_AND_RESOURCE_NOT_ENOUGH_AND_BUILDING_TOKEN,new string[]{needAllToken +string.Empty,minBuilding.config.name,StringConstants.BUILDING_STATUE_NAME[(int)minBuilding.getBuildingStatus()]}),sureBuildingButtonOnClick,null,null,null);
		}

	}
	/// <summary>
	/// Picks the ON_ACTIVE or UPGRADING building with the smallest expiredTime. The strict &lt;
	/// keeps the first of equal times in array order, and the method returns null when no building
	/// qualifies.
	/// </summary>
	public static Building getMinBuilding(){
		double compareBuildingTime = Double.MaxValue;
		Building[] buildings = DataStore.currentPlayer.manor.buildings;
		Building building = null;
		for (int i = 0; i < buildings.Length; i++) {
			if((buildings[i].getBuildingStatus () == BuildingStatus.ON_ACTIVE) || (buildings[i].getBuildingStatus () == BuildingStatus.UPGRADING)){
				if(buildings[i].expiredTime < compareBuildingTime){
					compareBuildingTime = buildings[i].expiredTime;
					building = buildings[i];
				}
			}
			
		}
		return building;
	}
	
	//如果确认资源充足,回调确认事件
	public static void sureBuildingButtonOnClick(){

		// Checks the balance against needAllToken, then tells the saved callback, as a string,
		// whether the chosen building still has a positive expiredTime ("true") or not ("false").
		// A null callback is skipped.
		Player player = DataStore.currentPlayer;
		if (player.token >= needAllToken) {
			if(minBuilding.expiredTime > 0 ){//建筑物还是处list于建造状态.并没有改变状态
				if(localBuildingOrLevelBuilding != null)
					localBuildingOrLevelBuilding("true");
			}else{//已建造状态
				if(localBuildingOrLevelBuilding != null)
					localBuildingOrLevelBuilding("false");

			}
		}else{
			TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO,RechargeUI.openRechargeUI,null,null,null);
		}
	}

	//---------------------------------
	// 处理LootResult结果
	public static void processLootResult(LootResult localLootResult,UIGrid attributeGrid,UIGrid itemGrid){
		// Fills two grids from one loot result, and a null result adds nothing. Object loot is
		// first gathered in order: accessories, heroes, materials, mechs, soul stones. Scalar
		// attributes then go into attributeGrid before those objects are turned into icons in
		// itemGrid.
		List<DataObject> dataObjectLoot = new List<DataObject>();
		if (localLootResult != null) {
			//ACC
			if(localLootResult.accLootResult != null){
				for(int i = 0; i < localLootResult.accLootResult.Length; i++){
					dataObjectLoot.Add((DataObject)localLootResult.accLootResult[i]);
				}
			}
			//Hero
			if(localLootResult.heroLootResult != null){
				for(int i = 0; i < localLootResult.heroLootResult.Length; i++){
					dataObjectLoot.Add((DataObject)localLootResult.heroLootResult[i]);
				}
			}
			//Material79
			if(localLootResult.materialLootResult != null){
				for(int i = 0; i < localLootResult.materialLootResult.Length; i++){
					dataObjectLoot.Add((DataObject)localLootResult.materialLootResult[i]);
				}
			}
			//Mech
			if(localLootResult.mechLootResult != null){
				for(int i = 0; i < localLootResult.mechLootResult.Length; i++){
					dataObjectLoot.Add((DataObject)localLootResult.mechLootResult[i]);
				}
			}
			//soulStone
			if(localLootResult.soulStoneLootResult != null){
				for(int i = 0; i < localLootResult.soulStoneLootResult.Length; i++){
					dataObjectLoot.Add((DataObject)localLootResult.soulStoneLootResult[i]);
				}
			}
			
			//exp
			if(localLootResult.expLoot != 0){
				// Each scalar reward gets an icon only when non-zero, so negative values are shown
				// too. Each icon gets a press tip placed on top that shows the attribute's name.
				AttributeIcon ai =AttributeIcon.CreateAttributeIcon((float)localLootResult.expLoot,PlayerAttribute.EXP,attributeGrid.gameObject);
				TipUtil.createPressTip(ai.gameObject,StringConstants.PLAYER_ATTRIBUTE_NAME[(int)PlayerAttribute.EXP],null,"top");
			}//gas
			if(localLootResult.gasLoot != 0){
				// Gas and crystal also pass their extra-reward amounts to the icon.
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon((float)localLootResult.gasLoot,PlayerAttribute.GAS,attributeGrid.gameObject,(float)localLootResult.extraRewardGas);
				TipUtil.createPressTip(ai.gameObject,StringConstants.PLAYER_ATTRIBUTE_NAME[(int)PlayerAttribute.GAS],null,"top");
			}//money
			if(localLootResult.moneyLoot != 0){
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon((float)localLootResult.moneyLoot,PlayerAttribute.MONEY,attributeGrid.gameObject);
				TipUtil.createPressTip(ai.gameObject,StringConstants.PLAYER_ATTRIBUTE_NAME[(int)PlayerAttribute.MONEY],null,"top");
			}//stamina
			if(localLootResult.staminaLoot != 0){
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon((float)localLootResult.staminaLoot,PlayerAttribute.STAMINA,attributeGrid.gameObject);
				TipUtil.createPressTip(ai.gameObject,StringConstants.PLAYER_ATTRIBUTE_NAME[(int)PlayerAttribute.STAMINA],null,"top");
			}
			
			//burning expeditionToekn
			if(localLootResult.burningExpeditionTokenLoot != 0){
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon((float)localLootResult.burningExpeditionTokenLoot,PlayerAttribute.BURNING_EXPEDITION_TOKEN,attributeGrid.gameObject);
				TipUtil.createPressTip(ai.gameObject,StringConstants.PLAYER_ATTRIBUTE_NAME[(int)PlayerAttribute.BURNING_EXPEDITION_TOKEN],null,"top");
			}//toekn
			if(localLootResult.tokenLoot != 0){
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon((float)localLootResult.tokenLoot,PlayerAttribute.CREDIT,attributeGrid.gameObject);
				TipUtil.createPressTip(ai.gameObject,StringConstants.PLAYER_ATTRIBUTE_NAME[(int)PlayerAttribute.CREDIT],null,"top");
			}
			//科技值
			//mech
			if(localLootResult.mechTechPointLoot != 0){
				// The tech-point, plunder and later entries look up names by fixed index instead
				// of by casting the PlayerAttribute value.
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon((float)localLootResult.mechTechPointLoot,PlayerAttribute.MECH_TECH_POINT,attributeGrid.gameObject);
				TipUtil.createPressTip(ai.gameObject,StringConstants.PLAYER_ATTRIBUTE_NAME[19],null,"top");
			}//soldier
			if(localLootResult.soldierTechPointLoot != 0){
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon((float)localLootResult.soldierTechPointLoot,PlayerAttribute.SOLDIER_TECH_POINT,attributeGrid.gameObject);
				TipUtil.createPressTip(ai.gameObject,StringConstants.PLAYER_ATTRIBUTE_NAME[18],null,"top");
			}//building
			if(localLootResult.buildingTechPointLoot != 0){
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon((float)localLootResult.buildingTechPointLoot,PlayerAttribute.BUILDING_TECH_POINT,attributeGrid.gameObject);
				TipUtil.createPressTip(ai.gameObject,StringConstants.PLAYER_ATTRIBUTE_NAME[20],null,"top");
			}//sweepTicket
			if(localLootResult.sweepTicketLoot != 0){
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon((float)localLootResult.sweepTicketLoot,PlayerAttribute.SWEEP_TICKET,attributeGrid.gameObject);
				TipUtil.createPressTip(ai.gameObject,StringConstants.PLAYER_ATTRIBUTE_NAME[(int)PlayerAttribute.SWEEP_TICKET],null,"top");
			}//crystal
			if(localLootResult.crystalLoot != 0){
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon((float)localLootResult.crystalLoot,PlayerAttribute.CRYSTAL,attributeGrid.gameObject,(float)localLootResult.extraRewardCrystal);
				TipUtil.createPressTip(ai.gameObject,StringConstants.PLAYER_ATTRIBUTE_NAME[(int)PlayerAttribute.CRYSTAL],null,"top");
			}
			//plunderToken
			if(localLootResult.plunderTokenLoot != 0){
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon((float)localLootResult.plunderTokenLoot,PlayerAttribute.PLUNDER_TOKEN,attributeGrid.gameObject);
				TipUtil.createPressTip(ai.gameObject,StringConstants.PLAYER_ATTRIBUTE_NAME[17],null,"top");
			}//plunderTimes
			if(localLootResult.plunderTimesLoot != 0){
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon((float)localLootResult.plunderTimesLoot,PlayerAttribute.PLUNDER_TIMES,attributeGrid.gameObject);
				TipUtil.createPressTip(ai.gameObject,StringConstants.PLAYER_ATTRIBUTE_NAME[21],null,"top");
			}//allianceToken
			if(localLootResult.allianceTokenLoot != 0){
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon((float)localLootResult.allianceTokenLoot,PlayerAttribute.ALLIANCE_TOKEN,attributeGrid.gameObject);
				TipUtil.createPressTip(ai.gameObject,StringConstants.PLAYER_ATTRIBUTE_NAME[22],null,"top");
			}//ionCannonTimes
			if(localLootResult.ionCannonTimesLoot != 0){
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon((float)localLootResult.ionCannonTimesLoot,PlayerAttribute.IONCANNON_TIMES,attributeGrid.gameObject);
				TipUtil.createPressTip(ai.gameObject,StringConstants.PLAYER_ATTRIBUTE_NAME[23],null,"top");
			}//missibleBombingTimes
			if(localLootResult.missibleBombingTimesLoot != 0){
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon((float)localLootResult.missibleBombingTimesLoot,PlayerAttribute.MISSIBLEBOMBING_TIMES,attributeGrid.gameObject);
				TipUtil.createPressTip(ai.gameObject,StringConstants.PLAYER_ATTRIBUTE_NAME[24],null,"top");
			}//massTreatmentTimes
			if(localLootResult.massTreatmentTimesLoot != 0){
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon((float)localLootResult.massTreatmentTimesLoot,PlayerAttribute.MASSTREATMENT_TIMES,attributeGrid.gameObject);
				TipUtil.createPressTip(ai.gameObject,StringConstants.PLAYER_ATTRIBUTE_NAME[25],null,"top");
			}//starWarToken

			if (localLootResult.starWarTokenLoot != 0){
				AttributeIcon ai = AttributeIcon.CreateAttributeIcon((float)localLootResult.starWarTokenLoot,PlayerAttribute.STAR_WAR_TOKEN,attributeGrid.gameObject);
				TipUtil.createPressTip(ai.gameObject,StringConstants.PLAYER_ATTRIBUTE_NAME[26],null,"top");
			}
			//dataObjectLoot
			for (int i = 0; i < dataObjectLoot.Count; i++) {
				// Each object is tested against every loot type with as. Hero, mech and soul-stone
				// icons get no press tip, unlike materials and accessories.
				Material79 m = dataObjectLoot[i] as Material79;
				if( m != null ){
					MaterialIcon mIcon = MaterialIcon.CreateMaterialIcon(itemGrid.gameObject);
					mIcon.SetData(m, true);
					TipUtil.createPressTip(mIcon.gameObject,m.config.name,null,"top");
				}

				Hero h = dataObjectLoot[i] as Hero;
				if(h != null){
					HeroIcon hIcon = HeroIcon.CreateHeroIcon(itemGrid.gameObject);
					hIcon.SetHeroIconData(h);
				}
				Mech mech = dataObjectLoot[i] as Mech;
				if(mech != null){
					ArmorIcon aIcon = ArmorIcon.CreateArmorIcon(itemGrid.gameObject,false,true);
					aIcon.SetArmorIconData(mech);
				}
				Accessory acc = dataObjectLoot[i] as Accessory;
				if(acc!= null){
					AccessoryIcon aIcon = AccessoryIcon.CreateAccessoryIcon(itemGrid.gameObject);
					aIcon.SetAccessoryIconData(acc, null);
					TipUtil.createPressTip(aIcon.gameObject,acc.config.name,null,"top");
				}
				
				SoulStone ss = dataObjectLoot[i] as SoulStone;
				if(ss != null){
					SoulStoneIcon ssi = SoulStoneIcon.CreateSoulStoneIcon(itemGrid.gameObject);
					ssi.SetSoulStoneIconData(ss);
				}
			}
		}
	}

	public static List<string > processLootResult(LootResult localLootResult, string nameColor="[ffffff]", string numColor="[ffffff]"){
		// Builds one coloured line per reward in the same order as the grid version, and returns
		// an empty list for a null result. Accessory lines always use white and ignore nameColor
		// and numColor. Hero counts come from soulStoneNumber, and each mech counts as "1".
		List<string > reList = new  List<string >();

		if (localLootResult != null) {
			//acc
			if(localLootResult.accLootResult != null){
				for(int i = 0; i < localLootResult.accLootResult.Length; i++){
					addDesToList(reList,localLootResult.accLootResult[i].getColorName(),localLootResult.accLootResult[i].count+"", "[ffffff]","[ffffff]");
				}
			}
			//hero
			if(localLootResult.heroLootResult != null){
				for(int i = 0; i < localLootResult.heroLootResult.Length; i++){
					addDesToList(reList,localLootResult.heroLootResult[i].config.name,localLootResult.heroLootResult[i].soulStoneNumber+"", nameColor,numColor);
				}
			}
			//materia
			if(localLootResult.materialLootResult != null){
				for(int i = 0; i < localLootResult.materialLootResult.Length; i++){
					addDesToList(reList,localLootResult.materialLootResult[i].config.name,localLootResult.materialLootResult[i].count+"", nameColor,numColor);
				}
			}
			//mech
			if(localLootResult.mechLootResult != null){
				for(int i = 0; i < localLootResult.mechLootResult.Length; i++){
					addDesToList(reList,localLootResult.mechLootResult[i].getColorName(),"1", nameColor,numColor);
				}
			}
			//soulStone
			if(localLootResult.soulStoneLootResult != null){
				for(int i = 0; i < localLootResult.soulStoneLootResult.Length; i++){
					addDesToList(reList,localLootResult.soulStoneLootResult[i].config.name,localLootResult.soulStoneLootResult[i].count+"", nameColor,numColor);
				}
			}
			//exp
			if(localLootResult.expLoot != 0){
				addDesToList(reList,StringConstants.PLAYER_ATTRIBUTE_NAME[(int)PlayerAttribute.EXP],localLootResult.expLoot+"", nameColor,numColor);
			}//gas
			if(localLootResult.gasLoot != 0){
				addDesToList(reList,StringConstants.PLAYER_ATTRIBUTE_NAME[(int)PlayerAttribute.GAS],localLootResult.gasLoot+"", nameColor,numColor);
			}//money
			if(localLootResult.moneyLoot != 0){
				addDesToList(reList,StringConstants.PLAYER_ATTRIBUTE_NAME[(int)PlayerAttribute.MONEY],localLootResult.moneyLoot+"", nameColor,numColor);
			}//stamina
			if(localLootResult.staminaLoot != 0){
				addDesToList(reList,StringConstants.PLAYER_ATTRIBUTE_NAME[(int)PlayerAttribute.STAMINA],localLootResult.staminaLoot+"", nameColor,numColor);
			}
			
			//burning expeditionToekn
			if(localLootResult.burningExpeditionTokenLoot != 0){
				addDesToList(reList,StringConstants.PLAYER_ATTRIBUTE_NAME[(int)PlayerAttribute.BURNING_EXPEDITION_TOKEN],localLootResult.burningExpeditionTokenLoot+"", nameColor,numColor);
			}//toekn
			if(localLootResult.tokenLoot != 0){
				addDesToList(reList,StringConstants.PLAYER_ATTRIBUTE_NAME[(int)PlayerAttribute.CREDIT],localLootResult.tokenLoot+"", nameColor,numColor);
			}
			//科技值
			//mech
			if(localLootResult.mechTechPointLoot != 0){
				addDesToList(reList,StringConstants.PLAYER_ATTRIBUTE_NAME[19],localLootResult.mechTechPointLoot+"", nameColor,numColor);
			}//soldier
			if(localLootResult.soldierTechPointLoot != 0){
				addDesToList(reList,StringConstants.PLAYER_ATTRIBUTE_NAME[18],localLootResult.soldierTechPointLoot+"", nameColor,numColor);
			}//building
			if(localLootResult.buildingTechPointLoot != 0){
				addDesToList(reList,StringConstants.PLAYER_ATTRIBUTE_NAME[20],localLootResult.buildingTechPointLoot+"", nameColor,numColor);
			}//sweepTicket
			if(localLootResult.sweepTicketLoot != 0){
				addDesToList(reList,StringConstants.PLAYER_ATTRIBUTE_NAME[(int)PlayerAttribute.SWEEP_TICKET],localLootResult.sweepTicketLoot+"", nameColor,numColor);
			}//crystal
			if(localLootResult.crystalLoot != 0){
				addDesToList(reList,StringConstants.PLAYER_ATTRIBUTE_NAME[(int)PlayerAttribute.CRYSTAL],localLootResult.crystalLoot+"", nameColor,numColor);
			}
			//plunderToken
			if(localLootResult.plunderTokenLoot != 0){
				addDesToList(reList,StringConstants.PLAYER_ATTRIBUTE_NAME[17],localLootResult.plunderTokenLoot+"", nameColor,numColor);
			}//plunderTimes
			if(localLootResult.plunderTimesLoot != 0){
				addDesToList(reList,StringConstants.PLAYER_ATTRIBUTE_NAME[21],localLootResult.plunderTimesLoot+"", nameColor,numColor);
			}//allianceToken
			if(localLootResult.allianceTokenLoot != 0){
				addDesToList(reList,StringConstants.PLAYER_ATTRIBUTE_NAME[22],localLootResult.allianceTokenLoot+"", nameColor,numColor);
			}//ionCannonTimes
			if(localLootResult.ionCannonTimesLoot != 0){
				addDesToList(reList,StringConstants.PLAYER_ATTRIBUTE_NAME[23],localLootResult.ionCannonTimesLoot+"", nameColor,numColor);
			}//missibleBombingTimes
			if(localLootResult.missibleBombingTimesLoot != 0){
				addDesToList(reList,StringConstants.PLAYER_ATTRIBUTE_NAME[24],localLootResult.missibleBombingTimesLoot+"", nameColor,numColor);
			}//massTreatmentTimes
			if(localLootResult.massTreatmentTimesLoot != 0){
				addDesToList(reList,StringConstants.PLAYER_ATTRIBUTE_NAME[25],localLootResult.massTreatmentTimesLoot+"", nameColor,numColor);
			}
		}
		return reList;
	}


	private static void addDesToList(List<string> list,string name, string num, string nameColor="[ffffff]", string numColor="[ffffff]"){
		// Uses NGUI colour markup, where [rrggbb] starts a colour and [-] ends it. Example: name
		// "Gas", num "500" and both colours "[ffffff]" give "[ffffff]Gas[-][ffffff]X500[-]".
		list.Add(nameColor + name +"[-]"+ numColor+"X" + num+"[-]");
	}



}
