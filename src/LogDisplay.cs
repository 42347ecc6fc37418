/*
 * Shows an on-screen log window. The static DebugLog and InfoLog create the window prefab under
 * GameRoot.uiAnchor on first use and pass the message to its LogDisplay. Each message is added to
 * the combined list and to its own category list, and AllDis, JustInfo and JustDebug choose which
 * list is visible.
 */
using UnityEngine;

public class LogDisplay : MonoBehaviour
{
	public static GameObject Log_Win;
	public UITextList textlist;
	public UITextList debugtext;
	public UITextList infotext;
	public GameObject logwidget;
	bool logActive = true;
	
	public static LogDisplay _instance = null ; 
	
	
	
	void Start ()
	{
		_instance = this; 
		textlist.gameObject.SetActive (true);
		debugtext.gameObject.SetActive (false);
		infotext.gameObject.SetActive (false);
	}
	
	
	
	void Update ()
	{
		
	}
	
	public static void DebugLog (string log = "")
	{
		createComponentUI_Manor();
		
		// The component is fetched from Log_Win instead of _instance, since a window created by
		// this very call has not run Start yet.
		LogDisplay mLogDis = Log_Win.GetComponent("LogDisplay") as LogDisplay ; 
		mLogDis.LogDebug( log);
	}
	public static void InfoLog (string log = "")
	{
		createComponentUI_Manor();
		LogDisplay mLogDis = Log_Win.GetComponent("LogDisplay") as LogDisplay ; 
		mLogDis.LogInfo(log);
		
	}
	
	public void LogActive ()
	{
	   
		// Flips the widget's visibility, so each call undoes the last.
		if (logActive)
		{
			logwidget.SetActive (false);
			logActive = false;
		}
		else
		{
			logwidget.SetActive (true);
			logActive = true;
		}
		
	}
	
		
	
	
	public void LogInfo (string log = "")
	{
		
		textlist.Add ("Info : " + log);
		infotext.Add ("Info : " + log);
	}
	
	public void LogDebug (string log = "")
	{
		textlist.Add ("Debug : " + log);
		debugtext.Add ("Debug : " + log);
	}
	
	public void LogClear ()
	{
		textlist.Clear ();
		infotext.Clear ();
		debugtext.Clear ();
		
	}
	
	
	public void AllDis ()
	{
		textlist.gameObject.SetActive (true);
		debugtext.gameObject.SetActive (false);
		infotext.gameObject.SetActive (false);
	}
	
	public void JustInfo ()
	{
		textlist.gameObject.SetActive (false);
		debugtext.gameObject.SetActive (false);
		infotext.gameObject.SetActive (true);
	}
	
	public void JustDebug ()
	{
		textlist.gameObject.SetActive (false);
		debugtext.gameObject.SetActive (true);
		infotext.gameObject.SetActive (false);
	}
	
	public static void createComponentUI_Manor (){ 

		// Creates the window only once; without an anchor nothing is created.
		if (GameRoot.uiAnchor && !Log_Win) {
			GameObject winPrefab = Resources.Load ("UI/prefabs/LogDisplay/setLogWindowActive") as GameObject;
			Log_Win = NGUITools.AddChild (GameRoot.uiAnchor, winPrefab);
			Log_Win.transform.localPosition = new Vector3 (-500f, 300f, 0f);
		}

	}
	
}
