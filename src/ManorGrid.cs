/*
 * Switches a manor grid cell between four child overlays. setStatus turns on exactly the object
 * that matches the status and turns the other three off.
 */
using UnityEngine;

public class ManorGrid : MonoBehaviour
{
	public GameObject allowGrid ;
	public GameObject disallowGrid ;
	public GameObject grid ;
    public GameObject disGrid;

	/// <summary>
	/// These numbers differ from ManorManager's CREATE_STATUS values (allow is 2 here but 1 there),
	/// so one can't be passed in place of the other unchanged.
	/// </summary>
	public static readonly int STATUS_ALLOW = 2 ;
	public static readonly int STATUS_NOT_ALLOW = 1 ;
	public static readonly int STATUS_NONE = 0 ;
	public static readonly int STATUS_NONE_NOT_ALLOW = 3 ;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// A status outside 0 to 3 matches no branch and leaves every overlay as it was.
	/// </summary>
	public void setStatus(int status)
	{
		if(status == STATUS_ALLOW)
		{
            disGrid.SetActive(false);
			grid.SetActive(false) ;
			disallowGrid.SetActive(false) ;
			allowGrid.SetActive(true) ;
		}
		else if(status == STATUS_NOT_ALLOW)
		{
            disGrid.SetActive(false);
            grid.SetActive(false);
            disallowGrid.SetActive(true);
            allowGrid.SetActive(false);
		}
		else if(status == STATUS_NONE)
		{
            disGrid.SetActive(false);
            grid.SetActive(true);
            disallowGrid.SetActive(false);
            allowGrid.SetActive(false);
		}
        else if (status == STATUS_NONE_NOT_ALLOW)
        {
            disGrid.SetActive(true);
            grid.SetActive(false);
            disallowGrid.SetActive(false);
            allowGrid.SetActive(false);
        }
	}
}
