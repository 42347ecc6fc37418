/// <summary>
/// Data record for a craft, with its solar ids, morale, score and their changes, camp and ranking.
/// fullName adds the server short name in brackets when it differs from
/// DataStore.gameConfiguration.localServerShortName, so a craft named Nova from server S2 reads
/// "[S2]Nova", while a local one reads just Nova.
/// </summary>
public class SpaceCraft : DataObject
{
    public SpaceCraft()
    {
    }

    public string fullName
    {
        get
        {
            if (serverShortName != DataStore.gameConfiguration.localServerShortName)
            {
                return "[" + serverShortName + "]" + name;
            }
            return name;
        }
    }

    public string name { get; set; }

    public string allianceName { get; set; }

    public string serverShortName { get; set; }

    public double solarId { get; set; }

    public int status { get; set;}

    public double preSolarId { get; set; }

    public int morale { get; set; }

    public int level { get; set; }

    public int score { get; set; }

    public int moraleChange { get; set; }

    public int scoreChange { get; set; }

    public bool beatEnemyBack { get; set; }

    public bool occupySolar { get; set; }

    public string prefab { get; set; }

    public Camp camp { get; set; }

    public double relatedId { get; set; }

    public int ranking { get; set; }

    public int battleEndMorale { get; set; }
}
