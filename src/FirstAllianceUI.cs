/*
 * A popup offering two alliance choices. createButton and selectButton each open a further
 * component UI and register that UI's own fanhui as its background callback, while fanhui here
 * removes this popup. init and refresh have empty bodies.
 */
using UnityEngine;

public class FirstAllianceUI : PopFVUI
{
    public FirstAllianceUI()
    {

    }

	void Awake()
	{
        base.Awake();
    }

	// Use this for initialization
	void Start ()
	{
        base.Start();
        init();
	}

	// Update is called once per frame
	void Update () {
        base.Update();
	}

    /// <summary>
    /// 初始化
    /// </summary>
    public void init()
    {
        
    }

    public void refresh()
    {

    }

    public void resultCallBack(Result r = null)
    {
        if(r != null)
        {

        }
        refresh();
    }

    public void createButton()
    {
        CreateAllianceUI ui = UIUtil.createComponentUI("CreateAllianceUI", null, true) as CreateAllianceUI;
        // Registers the new UI's own fanhui, not this class's, as the background callback for the
        // new UI's game object.
        UIUtil.addBGCB(ui.gameObject, ui.fanhui);
    }

    public void selectButton()
    {
        SelectAllianceUI ui = UIUtil.createComponentUI("SelectAllianceUI", null, true) as SelectAllianceUI;
        UIUtil.addBGCB(ui.gameObject, ui.fanhui);
    }

    public void fanhui()
    {
        UIUtil.removeUI(this.gameObject);
    }
}
