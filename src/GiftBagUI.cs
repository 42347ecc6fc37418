/*
 * Popup that sends the text typed into inputLabel as a gift code through GiftBagAction. When that
 * request succeeds, it closes itself and opens a MissionAwardUI showing the returned result.
 */
using UnityEngine;

public class GiftBagUI : PopFVUI
{
	public UILabel inputLabel;

	public GiftBagUI()
		: base()
	{
	}

	private void Awake()
	{
		base.Awake();
	}

	private void Start()
	{
		base.Start();
		this.init();
	}

	private void Update()
	{
		base.Update();
	}

	public void init()
	{

	}

	public void refresh()
	{

	}

	public void resultCallBack(Result r = null)
	{
		this.refresh();
	}

	public void setData()
	{

	}

	//确定激活按钮
	public void quedingButton()
	{
		GiftBagAction.activateGiftCode(this.inputLabel.text, new HttpCommand.success(this.activateGiftCodeCallBack));
	}

	public void activateGiftCodeCallBack(Result r)
	{
		this.fanhui();
		MissionAwardUI missionAwardUI = UIUtil.createComponentUI("MissionAwardUI", null, true, false, null) as MissionAwardUI;
		missionAwardUI.setShowChestData(r, null, "huo_de_jiang_li");
		missionAwardUI.deleteUibg = false;
		// The background callback is the award popup's own fanhui, so tapping its background
		// closes that popup.
		UIUtil.addBGCB(missionAwardUI.gameObject, new GameRoot.VVF(missionAwardUI.fanhui));
	}

	//返回按钮
	public void fanhui()
	{
		// Both the back button and a successful activation close this popup here.
		UIUtil.removeUI(base.gameObject, null, false);
	}
}
