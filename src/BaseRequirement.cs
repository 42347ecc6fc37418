/// <summary>
/// One requirement with a target value, current value, satisfied flag and tip; its description is
/// empty unless overridden.
/// </summary>
public class BaseRequirement : DataObject{
	
	public string tip{get;set;}
	public double value{get;set;}
	public double currentValue{get;set;}
	public bool satisfied{get;set;}
	
	public virtual string getDescription(){
		return string.Empty;
	}
}
