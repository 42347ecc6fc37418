/*
 * A side-selection screen drawn over an extended ArenaBG background, which onClose removes. Each
 * of the three choose buttons asks for confirmation, then sends its side code "0", "1" or "2". Any
 * reply removes all UI and opens the universe view.
 */
using UnityEngine;

public class AllianceSideUI : PopFVUI
{

	// Use this for initialization
	void Awake()
	{
		base.Awake();
	}
	void Start () {
		base.Start();
		UIUtil.extendBg("ArenaBG");
		init();
	}
	
	// Update is called once per frame
	void Update () {
		base.Update();
	}
	public override void onClose() {
		UIUtil.delExtendBg();
	}
	

	public void init()
	{
	}
	public void refresh(){

	}

	public void resultCallBack(Result r=null){
		if(r!=null){

		}
		refresh();
	}
	public void choseTongmeng()
	{
		TipUtil.createCommonTip(StringConstants.SIDE_CHOSE_TIP, choseTongmengTip);
	}
	void choseTongmengTip(){
		AllianceAction.choseSide("0", choseCallback);
	}

	public void choseDiguo()
	{
		TipUtil.createCommonTip(StringConstants.SIDE_CHOSE_TIP, choseDiguoTip);
	}
	void choseDiguoTip(){
		AllianceAction.choseSide("1", choseCallback);
	}

	public void choseLianbang()
	{
		TipUtil.createCommonTip(StringConstants.SIDE_CHOSE_TIP, choseLianbangTip);
	}
	void choseLianbangTip(){
		AllianceAction.choseSide("2", choseCallback);
	}
	public void choseCallback(Result r)
	{
		// The result is not inspected; every reply leads to the universe view.
		UIUtil.removeAllUI();
		ManorManager.getInstance().openUniverse();
	}

	public void fanhui()
	{
		UIUtil.removeUI(gameObject);
	}

}
