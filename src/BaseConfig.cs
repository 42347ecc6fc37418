/// <summary>
/// Base for config data. The name, prefab and requirement list are public properties, while the
/// class name, label and description sit in private fields behind get/set methods. The description
/// pair is virtual so that subclasses can replace how it is stored or built.
/// </summary>
public class BaseConfig {
	
	public string name{get;set;}//名字
	public bool selected;
	public string prefab { get; set; }//mesh/prefab
	private string className;//unity class name
	private string label;//label
	private string description;
	public BaseRequirement[] requirementList{get;set;}
	public string getClassName(){
		return className;
	}
	
	public void setClassName(string className){
		this.className = className;
	}
	
	public string getLabel(){
		return label;
	}
	
	public void setLabel(string label){
		this.label = label;
	}
	
	public virtual string getDescription(){
		return description;
	}
	public virtual void setDescription(string description){
		this.description = description;
	}
}
