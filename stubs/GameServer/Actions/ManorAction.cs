// Part of the game-server stand-in: the commands of the client's ManorAction.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>ManorAction: a base as a whole and the mechs that defend it.</summary>
    public class ManorAction : ActionHandler
    {
        /// <summary>
        /// viewManor(id): the manor of that id (the player's own or another player's, its values
        /// derived as of now). MANOR_NOT_FOUND.
        /// </summary>
        public object[] viewManor(Request request)
        {
            double id = request.GetDouble("id");
            foreach (Account account in request.State.Accounts)
            {
                Dictionary<string, object> manor = Obj.GetObj(account.Player, "manor");
                if (manor == null || Obj.GetDouble(manor, "id") != id) continue;
                if (account != request.Account) ManorRules.Derive(request.State, account.Player, request.Now);
                return new object[] { manor };
            }
            throw new GameException("MANOR_NOT_FOUND", request.Get("id"));
        }

        /// <summary>viewDefendArmy: the army that defends the player's base (manorDefenceArmy; an empty one at first).</summary>
        public object[] viewDefendArmy(Request request)
        {
            return new object[] { DefendArmy(request) };
        }

        /// <summary>
        /// adjustDefendArmy(mechIds, number): the player's mechs of those ids (comma-separated) become
        /// the base's defending army; its fightingCapacity is theirs summed. MECH_NOT_FOUND.
        /// </summary>
        public object[] adjustDefendArmy(Request request)
        {
            Dictionary<string, object> army = DefendArmy(request);
            Pvp.SetArmy(request, army, request.Get("mechIds"));
            return new object[] { army };
        }

        private static Dictionary<string, object> DefendArmy(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> army = Obj.GetObj(player, "manorDefenceArmy");
            if (army != null) return army;
            army = Obj.New("Army");
            army["id"] = request.State.NextId();
            army["mechList"] = new List<object>();
            army["fightingCapacity"] = 0;
            player["manorDefenceArmy"] = army;
            return army;
        }
    }
}
