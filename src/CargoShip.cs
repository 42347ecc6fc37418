/// <summary>
/// Cargo ship record: level, label, name, prefab, start and target planet labels, carried army, and
/// departure and arrival times, all plain properties.
/// </summary>
public class CargoShip : DataObject {
  public CargoShip() {
  }

  public int level {
    get;
    set;
  }

  public string label {
    get;
    set;
  }

  public string name {
    get;
    set;
  }

  public string prefab {
    get;
    set;
  }

  public string startPlanetLabel {
    get;
    set;
  }

  public string targetPlanetLabel {
    get;
    set;
  }

  public Army army {
    get;
    set;
  }

  public double deportTime {
    get;
    set;
  }
  public double arriveTime {
    get;
    set;
  }
}
