// Part of the game-server stand-in: the commands of the client's SolarAction (a system of the star war).
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>SolarAction: a system of the star war's galaxy (see StarWars).</summary>
    public class SolarAction : ActionHandler
    {
        /// <summary>viewSolarBase(solarId): the system with its planets and the crafts in it. SOLAR_NOT_FOUND.</summary>
        public object[] viewSolarBase(Request request)
        {
            return new object[] { StarWars.SolarView(request, StarWars.Solar(request, request.GetDouble("solarId")), true) };
        }

        /// <summary>viewSolarDetail(solarId): the system as it is now, then the player's star-war data.</summary>
        public object[] viewSolarDetail(Request request)
        {
            Dictionary<string, object> solar = StarWars.Solar(request, request.GetDouble("solarId"));
            StarWars.Data(request);
            return new object[] { StarWars.SolarView(request, solar, true), Campaigns.PlayerPart(request.Player, "starWarData") };
        }
    }
}
