using UnityEngine;

/// <summary>
/// One server entry; clicking makes it the current server and runs the callback.
/// </summary>
public class ServerIcon : MonoBehaviour 
{
	public GameRoot.VVF oc;
	public UILabel name;
	public ServerInfo si;
	
	// Use this for initialization
	void Start () 
	{
		name.text = si.getViewName();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void OnClick()
	{
		ServerInfo.curr = si;
		if(oc != null)
		{
			oc();
		}
	}
	
}
