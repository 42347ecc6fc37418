// Part of the game-server stand-in: the base-defence command of the client's BuildingAction.
using System.Collections.Generic;

namespace GameServer
{
    public partial class BuildingAction : ActionHandler
    {
        /// <summary>
        /// appointDefenceMech(id, mechId): the mecha (none when mechId is left out) defends the
        /// building, leaving any other building it defended. Keys: BUILDING_NOT_FOUND,
        /// BUILDING_NO_DEFENCE_MECH (its config has no place for one), MECH_NOT_FOUND,
        /// COMMAND_SHIP_NOT_DEFENDER. Answers the building, then the player.
        /// </summary>
        public object[] appointDefenceMech(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> building = ManorRules.Building(player, request.GetDouble("id"));
            if (!Obj.GetBool(ManorRules.ConfigOf(request.State, building), "hasDefenceMech")) throw new GameException("BUILDING_NO_DEFENCE_MECH");
            string mechId = request.Get("mechId", "");
            Dictionary<string, object> mech = null;
            if (mechId.Length > 0)
            {
                Armory.Derive(request.State, player);
                mech = Armory.Mech(player, double.Parse(mechId, System.Globalization.CultureInfo.InvariantCulture));
                if (Obj.GetInt(mech, "mechType") == Armory.CommandShip) throw new GameException("COMMAND_SHIP_NOT_DEFENDER");
                foreach (Dictionary<string, object> b in ManorRules.Buildings(player))
                {
                    if (Obj.GetObj(b, "defenceMech") == mech) b["defenceMech"] = null;
                }
            }
            building["defenceMech"] = mech;
            return new object[] { building, player };
        }
    }
}
