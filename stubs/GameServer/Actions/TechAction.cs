// Part of the game-server stand-in: the commands of the client's TechAction.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>TechAction: the techs of the player's research buildings (see ManorRules).</summary>
    public class TechAction : ActionHandler
    {
        /// <summary>viewTech(id): the tech. TECH_NOT_FOUND.</summary>
        public object[] viewTech(Request request)
        {
            Dictionary<string, object> building;
            return new object[] { ManorRules.Tech(request.Player, request.GetDouble("id"), out building) };
        }

        /// <summary>
        /// activateTech(id): opens a tech not yet researched (level 0) at once, for its first level's
        /// cost and requirements, without research time. Answers the tech and the player.
        /// TECH_NOT_FOUND, TECH_ALREADY_ACTIVE, the keys of ManorRules.Pay.
        /// </summary>
        public object[] activateTech(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> building;
            Dictionary<string, object> tech = ManorRules.Tech(player, request.GetDouble("id"), out building);
            if (Obj.GetInt(tech, "level") > 0) throw new GameException("TECH_ALREADY_ACTIVE");
            ManorRules.Pay(player, Obj.GetList(Obj.GetObj(tech, "config"), "requirementList"), false, 0);
            tech["level"] = 1;
            ManorRules.Derive(request.State, player, request.Now);
            return new object[] { tech, player };
        }
    }
}
