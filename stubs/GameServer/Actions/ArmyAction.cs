// Part of the game-server stand-in: the commands of the client's ArmyAction.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>ArmyAction: the armies the player keeps on the server.</summary>
    public class ArmyAction : ActionHandler
    {
        /// <summary>ArmyAction type of the army aboard the star ship (MechTeamUI): up to 4 mechas and a command ship.</summary>
        private const string StarShip = "1";
        private const int MaxMechs = 4;

        /// <summary>
        /// adjustArmy(type, mechIds, commandShipId): sets the army of that type to the player's
        /// mechas (ids separated by ','; the command ship apart). Keys: ARMY_TYPE_UNKNOWN,
        /// MECH_NOT_FOUND, ARMY_MECH_TOO_MANY, ARMY_MECH_EMPTY, NOT_COMMAND_SHIP. Answers the army, then the player.
        /// </summary>
        public object[] adjustArmy(Request request)
        {
            Dictionary<string, object> player = request.Player;
            if (request.Get("type") != StarShip) throw new GameException("ARMY_TYPE_UNKNOWN", request.Get("type"));
            List<object> mechs = request.Get("mechIds").Split(',').Where(s => s.Length > 0).Distinct()
                .Select(s => (object)Armory.Mech(player, double.Parse(s, System.Globalization.CultureInfo.InvariantCulture))).ToList();
            if (mechs.Count > MaxMechs) throw new GameException("ARMY_MECH_TOO_MANY");
            if (mechs.Count == 0) throw new GameException("ARMY_MECH_EMPTY");
            string shipId = request.Get("commandShipId", "");
            if (shipId.Length > 0)
            {
                Dictionary<string, object> ship = Armory.Mech(player, double.Parse(shipId, System.Globalization.CultureInfo.InvariantCulture));
                if (Obj.GetInt(ship, "mechType") != Armory.CommandShip) throw new GameException("NOT_COMMAND_SHIP", shipId);
                mechs.Add(ship);
            }
            Dictionary<string, object> army = Obj.GetObj(player, "starShipArmy");
            if (army == null)
            {
                army = Obj.New("Army");
                army["id"] = request.State.NextId();
                player["starShipArmy"] = army;
            }
            army["mechList"] = mechs;
            army["fightingCapacity"] = mechs.Sum(m => Obj.GetInt((Dictionary<string, object>)m, "fightingCapacity"));
            return new object[] { army, player };
        }
    }
}
