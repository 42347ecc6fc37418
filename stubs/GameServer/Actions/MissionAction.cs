// Part of the game-server stand-in: the commands of the client's MissionAction.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// MissionAction: the player's growth missions ("commonMissions", type 0) and daily missions
    /// ("dailyMissions", type 1). A mission names its MissionConfig (goals, lootTable); its progress
    /// is goalProgress of goalReq. Progress toward a player-level goal (PlayerAttributeReq paType 0)
    /// or a building-level goal (BuildingLevelReq) is read from the player when viewed; other goals
    /// keep their stored progress. A reward is claimed once, when the goal is reached; a claimed
    /// growth mission leaves the list, a claimed daily mission stays as reported.
    /// </summary>
    public class MissionAction : ActionHandler
    {
        private const int HintDaily = 0x1, HintCommon = 0x2;
        /// <summary>DailyRoutineReq.drType of buying in a store.</summary>
        internal const int RoutineStore = 5;

        /// <summary>viewCommonMissions: the player, with its growth missions' progress brought up to date.</summary>
        public object[] viewCommonMissions(Request request)
        {
            Refresh(request.Player);
            return new object[] { request.Player };
        }

        /// <summary>viewDailyMissions: the player, with its daily missions' progress brought up to date.</summary>
        public object[] viewDailyMissions(Request request)
        {
            Refresh(request.Player);
            return new object[] { request.Player };
        }

        /// <summary>
        /// reportMission(id, type): claims a mission's reward. MISSION_NOT_FOUND, MISSION_NOT_COMPLETED
        /// (goal not reached), MISSION_ALREADY_REPORTED. Answers the player and the LootResult.
        /// </summary>
        public object[] reportMission(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Refresh(player);
            double id = request.GetDouble("id");
            string listKey = request.GetInt("type") == 1 ? "dailyMissions" : "commonMissions";
            Dictionary<string, object> mission = Obj.Items(player, listKey).FirstOrDefault(m => Obj.GetDouble(m, "id") == id);
            if (mission == null) throw new GameException("MISSION_NOT_FOUND", request.Get("id"));
            if (Obj.GetBool(mission, "reported")) throw new GameException("MISSION_ALREADY_REPORTED");
            if (Obj.GetInt(mission, "goalProgress") < Obj.GetInt(mission, "goalReq")) throw new GameException("MISSION_NOT_COMPLETED");

            Dictionary<string, object> table = Obj.GetObj(Obj.GetObj(mission, "config"), "lootTable");
            Dictionary<string, object> loot = table == null ? Obj.New("LootResult") : LootTableAction.Pay(request, table, 1);
            mission["reported"] = true;
            if (listKey == "commonMissions") Obj.GetList(player, listKey).Remove(mission);
            Refresh(player);
            return new object[] { player, loot };
        }

        /// <summary>Brings the readable goals' progress up to date and sets the mission hint bits.</summary>
        internal static void Refresh(Dictionary<string, object> player)
        {
            int hints = Obj.GetInt(player, "hints") & ~(HintDaily | HintCommon);
            foreach (string listKey in new[] { "commonMissions", "dailyMissions" })
            {
                foreach (Dictionary<string, object> mission in Obj.Items(player, listKey))
                {
                    Dictionary<string, object> goal = Obj.Items(Obj.GetObj(mission, "config"), "goals").FirstOrDefault();
                    if (goal != null && Obj.ClassOf(goal) == "PlayerAttributeReq" && Obj.GetInt(goal, "paType") == 0)
                        mission["goalProgress"] = (int)Obj.GetDouble(player, "level");
                    else if (goal != null && Obj.ClassOf(goal) == "BuildingLevelReq")
                        mission["goalProgress"] = BuildingLevel(player, Obj.GetString(Obj.GetObj(goal, "config"), "label"));
                    bool claimable = !Obj.GetBool(mission, "reported") && Obj.GetInt(mission, "goalProgress") >= Obj.GetInt(mission, "goalReq");
                    if (claimable) hints |= listKey == "dailyMissions" ? HintDaily : HintCommon;
                }
            }
            player["hints"] = hints;
        }

        /// <summary>Counts one more of a daily routine (DailyRoutineReq drType) toward the daily missions that ask for it.</summary>
        internal static void CountRoutine(Dictionary<string, object> player, int drType)
        {
            foreach (Dictionary<string, object> mission in Obj.Items(player, "dailyMissions"))
            {
                Dictionary<string, object> goal = Obj.Items(Obj.GetObj(mission, "config"), "goals").FirstOrDefault();
                if (goal != null && Obj.ClassOf(goal) == "DailyRoutineReq" && Obj.GetInt(goal, "drType") == drType && !Obj.GetBool(mission, "reported"))
                    mission["goalProgress"] = Obj.GetInt(mission, "goalProgress") + 1;
            }
            Refresh(player);
        }

        /// <summary>The highest level among the player's buildings of that config.</summary>
        private static int BuildingLevel(Dictionary<string, object> player, string configLabel)
        {
            int level = 0;
            foreach (Dictionary<string, object> building in Obj.Items(Obj.GetObj(player, "manor"), "buildings"))
            {
                if (Obj.GetString(Obj.GetObj(building, "config"), "label") == configLabel)
                    level = System.Math.Max(level, Obj.GetInt(building, "level"));
            }
            return level;
        }
    }
}
