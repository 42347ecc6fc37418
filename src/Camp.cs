/*
 * Plain settable name, prize, label, description and side for a camp.
 */
using UnityEngine;

public class Camp : DataObject{
	#region properties
	public string name {
		get; set;
	}
	public int prize {
		get; set;
	}
	public string label {
		get; set;
	}
	public string description {
		get; set;
	}
  public int side {
		get; set;
	}
	#endregion
}
