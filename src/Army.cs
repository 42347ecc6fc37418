/// <summary>
/// Holds a list of mechs together with a fighting capacity value.
/// </summary>
public class Army : DataObject{
	public Mech[] mechList{get;set;}
	public int fightingCapacity{get;set;}
}
