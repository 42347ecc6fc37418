// Part of the game-server stand-in: the commands of the client's GalaxyAction (the star war's galaxy).
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>GalaxyAction: the star war's galaxy (see StarWars), for a player of the star-war level.</summary>
    public class GalaxyAction : ActionHandler
    {
        /// <summary>viewGalaxyBase: the galaxy (its systems, routes and war), then the player's craft and star-war data.</summary>
        public object[] viewGalaxyBase(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Pvp.NeedLevel(player, Pvp.StarWarLevel);
            StarWars.Data(request);
            if (!player.ContainsKey("spaceCraft")) player["spaceCraft"] = null;
            return new object[] { StarWars.GalaxyView(request), Campaigns.PlayerPart(player, "spaceCraft", "starWarData") };
        }

        /// <summary>viewGalaxyDetail: the galaxy as it is now (who holds which system, the crafts), then the player's craft and star-war data.</summary>
        public object[] viewGalaxyDetail(Request request)
        {
            return viewGalaxyBase(request);
        }
    }
}
