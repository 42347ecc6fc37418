/*
 * A clickable label for a range of server indexes. createServerIntervalIcon stores start and end
 * and shows them as start--end plus a block suffix. A click passes the icon to onClick when one is
 * set.
 */
using UnityEngine;

/// <summary>
/// Server interval icon.
/// 增加没有过滤拖动的UIDragScrollView，解决拖动服务器icon不能滑动ScrollView的问题。
/// </summary>
public class ServerIntervalIcon : MonoBehaviour 
{
	public delegate void VLF(ServerIntervalIcon sii);

	public UILabel name;
	public int startIndex;
	public int endIndex;
	public UIDragScrollView uidsv;
	public VLF onClick;
	
	
	public static ServerIntervalIcon createServerIntervalIcon(GameObject parent,int start,int end)
	{
		ServerIntervalIcon sii = UIUtil.createComponentUI("ServerIntervalIcon", parent) as ServerIntervalIcon;
		sii.startIndex = start;
		sii.endIndex = end;
		sii.name.text = start +"--"+end +StringConstants.BLOCK;
		return sii;
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void OnClick()
	{
		if(onClick != null)
		{
			onClick(this);
		}
	}
}
