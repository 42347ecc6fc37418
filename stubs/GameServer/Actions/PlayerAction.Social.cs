// Part of the game-server stand-in: PlayerAction's social commands (visiting a base, choosing a camp).
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>PlayerAction (social): another player's base, and the player's camp.</summary>
    public partial class PlayerAction
    {
        /// <summary>
        /// visitPlayerManor(id): another player as its base's visitor sees it: its values, alliance,
        /// camp and base, not what else it holds (mails, missions, units...).
        /// </summary>
        public object[] visitPlayerManor(Request request)
        {
            Social.Begin(request);
            double id = request.GetDouble("id");
            Account other = Social.Players(request.State).FirstOrDefault(a => Obj.GetDouble(a.Player, "id") == id);
            if (other == null) throw new GameException("PLAYER_NOT_FOUND");
            if (other == request.Account) throw new GameException("PLAYER_VISIT_SELF");
            ManorRules.Derive(request.State, other.Player, request.Now);
            Dictionary<string, object> view = Obj.Scalars(other.Player);
            foreach (string key in new[] { "manor", "alliance", "camp" })
                if (other.Player.ContainsKey(key)) view[key] = other.Player[key];
            return new object[] { view };
        }

        /// <summary>
        /// choseSide(side): the player's camp, chosen once, which pays its prize in diamonds; a
        /// member of an alliance with a camp takes that camp.
        /// </summary>
        public object[] choseSide(Request request)
        {
            Social.Begin(request);
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> camp = Social.Camp(request.State, request.GetInt("side"));
            if (Obj.GetObj(player, "camp") != null) throw new GameException("CAMP_ALREADY_CHOSEN");
            Dictionary<string, object> allianceCamp = Obj.GetObj(Obj.GetObj(player, "alliance"), "camp");
            if (allianceCamp != null && allianceCamp != camp) throw new GameException("ALLIANCE_SIDE_DIFFERENT");
            player["camp"] = camp;
            player["token"] = Obj.GetInt(player, "token") + Obj.GetInt(camp, "prize");
            return new object[] { player };
        }
    }
}
