/// <summary>
/// Common base giving each object a double id, a class name string and a selected flag; getStringId
/// truncates the id to long, so 12345.9 becomes "12345".
/// </summary>
public class DataObject {
  public DataObject() {
  }

  public bool selected;

	private string className;
  public void setClassName(string className){
		this.className = className;
	}
	public string getClassName(){
		return className;
	}
	
	#region id
	private double id;

  public string getStringId()
  {
    return ((long)id).ToString();
  }

	public void setId(double id){
		this.id = id;
	}
  public double getId() {
    return id;
  }
  #endregion
}
