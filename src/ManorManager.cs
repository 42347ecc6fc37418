/*
 * Static access point for the single manor manager. createInstance builds a GameObject, attaches
 * the manager component found by type name, and gives it child transforms for the view point,
 * units and grid. destroyInstance removes it again. The deleMCF methods route actions through that
 * instance, so they need createInstance to have succeeded first.
 */
using System;
using UnityEngine;

public class ManorManager
{
    private static IManorManager instance;
	public static bool canViewManor = false ;
    private static int lastPlayerLevel = -1;

    public static readonly int CREATE_STATUS_ALLOW = 1;
    public static readonly int CREATE_STATUS_NOT_ALLOW = 2;
    public static readonly int CREATE_STATUS_NONE = 0;

    public static IManorManager getInstance()
    {
        // Returns null before createInstance, after a failed creation and after destroyInstance.
        return instance;
    }

    public static void createInstance()
    {
        // A second call keeps the existing instance and only logs a message.
        if (instance != null)
        {
            Debug.Log("Instance already exist! Instantiate failed!");
            return;
        }
        GameObject go = new GameObject("ManorManager");
        // The component type is resolved at run time from its name. If the result isn't an
        // IManorManager, instance stays null and no layers are built.
        instance = go.AddComponent(AssetManager.findType("DynManorManager")) as IManorManager;
        if(instance == null)
        {
            Debug.Log("Instantiate failed!");
            return;
        }
		GameObject ViewPoint = new GameObject("ViewPoint");
		GameObject UnitLayer = new GameObject("UnitLayer");
		GameObject GridLayer = new GameObject("GridLayer");
		ViewPoint.transform.parent = go.transform;
		UnitLayer.transform.parent = go.transform;
		GridLayer.transform.parent = go.transform;
        // Lifts the unit layer 2 units on y, while the view point and grid layers stay where they
        // were created.
        UnitLayer.transform.position = new Vector3(UnitLayer.transform.position.x, UnitLayer.transform.position.y + 2f, UnitLayer.transform.position.z);
        instance.background = UnityEngine.Object.FindObjectOfType<SceneBackground>();
        instance.m_gridLayer = GridLayer.transform ;
        instance.m_unitLayer = UnitLayer.transform ;
        instance.m_viewPoint = ViewPoint.transform ;
        Debug.Log("ManorManager created!");
    }

    public static void destroyInstance()
    {
        if (instance != null)
        {
            UnityEngine.Object.Destroy(instance.gameObject);
            instance = null;
        }
    }

    public static void deleMCFOpenCampaignMap()
    {
        // Reopens the last campaign label and block at the last difficulty only when both were
        // recorded; otherwise it opens the map with null, 0, 0.
        if (GameManager.getInstance().lastOpenCampaignBlock != -1 && GameManager.getInstance().lastOpenCampaignLabel != string.Empty)
        {
            getInstance().openCampaignMap(GameManager.getInstance().lastOpenCampaignLabel, GameManager.getInstance().lastOpenCampaignBlock, GameManager.getInstance().lastDifficuty);
        }
        else
        {
            getInstance().openCampaignMap(null, 0, 0);
        }
    }

    public static void deleMCFOpenArena()
    {
        UIUtil.createComponentUI("ArenaUI", null, true, false, null);
    }

    public static void deleMCFOpenUniverse()
    {
        getInstance().openUniverse();
    }

}
