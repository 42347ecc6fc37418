// Part of the game-server stand-in: the commands of the client's BuildingAction.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// BuildingAction: the buildings of the player's base (see <see cref="ManorRules"/> for the
    /// rules they share). A change answers the building first, then the player (whose manor holds
    /// every building); "true" in buyLackResource buys a missing resource with gems, in freeOneScv
    /// finishes with gems the work that ends first when no worker is free.
    /// </summary>
    public partial class BuildingAction : ActionHandler
    {
        /// <summary>
        /// viewBuildingShop(number): the building configs one can build (not those one only advances
        /// to, nor obstacles), each with what building one needs, how many stand (currentAmount), how
        /// many the command center's level allows (maxAmount) and the level that allows more
        /// (controlCenterLevelForMore, -1 when none).
        /// </summary>
        public object[] viewBuildingShop(Request request)
        {
            Dictionary<string, object> player = request.Player;
            GameState state = request.State;
            HashSet<string> advanced = new HashSet<string>(state.Configs.Values.SelectMany(c => Obj.GetList(ManorRules.Rules(c), "advanceTo").Cast<string>()));
            int ccLevel = ManorRules.CommandCenterLevel(player);
            Dictionary<string, object> ccView = CommandCenterView(player);
            List<object> shop = new List<object>();
            foreach (Dictionary<string, object> config in state.Configs.Values)
            {
                string label = Obj.GetString(config, "label");
                if (Obj.ClassOf(config) != "BuildingConfig" || advanced.Contains(label) || Obj.GetBool(ManorRules.Rules(config), "obstacle")) continue;
                Dictionary<string, object> view = ManorRules.View(config);
                view["requirementList"] = ManorRules.LevelRequirements(player, config, ManorRules.LevelEntry(config, 1), ccView, ccLevel);
                view["advancedAbleList"] = new List<object>();
                view["currentAmount"] = Count(state, player, label);
                view["maxAmount"] = MaxAmount(config, ccLevel);
                view["controlCenterLevelForMore"] = LevelForMore(config, ccLevel);
                shop.Add(view);
            }
            return shop.ToArray();
        }

        /// <summary>viewBuilding(id): the building.</summary>
        public object[] viewBuilding(Request request)
        {
            return new object[] { ManorRules.Building(request.Player, request.GetDouble("id")) };
        }

        /// <summary>viewBuildingStatus(id): the building.</summary>
        public object[] viewBuildingStatus(Request request)
        {
            return new object[] { ManorRules.Building(request.Player, request.GetDouble("id")) };
        }

        /// <summary>
        /// createNewBuilding(bcLabel, x, y, number, buyLackResource, freeOneScv): puts a new building
        /// (level 1, being built for its createTimeCost) at x, y, taking a worker and its cost.
        /// BUILDING_CONFIG_NOT_FOUND, BUILDING_MAX_AMOUNT (as many as the command center allows
        /// stand), PLACE_OCCUPIED, the requirement keys of ManorRules.Pay, SCV_NOT_ENOUGH.
        /// </summary>
        public object[] createNewBuilding(Request request)
        {
            Dictionary<string, object> player = request.Player;
            GameState state = request.State;
            string label = request.Get("bcLabel");
            int x = request.GetInt("x"), y = request.GetInt("y");
            Dictionary<string, object> config = state.Config(label, "BuildingConfig", "BUILDING_CONFIG_NOT_FOUND");
            int ccLevel = ManorRules.CommandCenterLevel(player);
            if (Count(state, player, label) >= MaxAmount(config, ccLevel)) throw new GameException("BUILDING_MAX_AMOUNT", label);
            if (!ManorRules.CanPlace(player, config, x, y, null)) throw new GameException("PLACE_OCCUPIED");
            List<object> requirements = ManorRules.LevelRequirements(player, config, ManorRules.LevelEntry(config, 1), CommandCenterView(player), ccLevel);
            int gems;
            Dictionary<string, object> freed = ManorRules.WorkerToFree(player, request.IsTrue("freeOneScv"), out gems);
            ManorRules.Pay(player, requirements, request.IsTrue("buyLackResource"), gems);
            if (freed != null) request.Notifies.Add(ManorRules.Complete(request, freed));

            Dictionary<string, object> building = Obj.New("Building");
            building["id"] = state.NextId();
            building["config"] = config;
            building["level"] = 1;
            building["x"] = x;
            building["y"] = y;
            building["resource"] = 0.0;
            ManorRules.Buildings(player).Add(building);
            ManorRules.StartWork(request, building, ManorRules.Constructing, Obj.GetDouble(config, "createTimeCost"));
            ManorRules.Derive(state, player, request.Now);
            return new object[] { building, player };
        }

        /// <summary>
        /// levelUpBuilding(id[, buyLackResource, freeOneScv]): starts the upgrade to the next level,
        /// taking a worker and the next level's cost. BUILDING_BUSY, BUILDING_MAX_LEVEL, the
        /// requirement keys of ManorRules.Pay, SCV_NOT_ENOUGH.
        /// </summary>
        public object[] levelUpBuilding(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> building = ManorRules.Building(player, request.GetDouble("id"));
            Dictionary<string, object> config = ManorRules.ConfigOf(request.State, building);
            RequireNormal(building);
            Dictionary<string, object> next = ManorRules.LevelEntry(config, Obj.GetInt(building, "level") + 1);
            if (next == null) throw new GameException("BUILDING_MAX_LEVEL");
            int gems;
            Dictionary<string, object> freed = ManorRules.WorkerToFree(player, request.IsTrue("freeOneScv"), out gems);
            ManorRules.Pay(player, Obj.GetList(building, "levelUpRequirementList"), request.IsTrue("buyLackResource"), gems);
            if (freed != null) request.Notifies.Add(ManorRules.Complete(request, freed));
            ManorRules.StartWork(request, building, ManorRules.Upgrading, Obj.GetDouble(next, "time"));
            ManorRules.Derive(request.State, player, request.Now);
            return new object[] { building, player };
        }

        /// <summary>
        /// advanceBuilding(id, bcLabel[, buyLackResource]): starts turning the building into the
        /// config it can advance to (at its level), for that config's createTimeCost, taking a worker,
        /// its crystal and needing its tech. BUILDING_BUSY, ADVANCE_NOT_ALLOWED (not one of its
        /// advancedAbleList), BUILDING_LEVEL_TOO_LOW (below advancedLevelReq), the keys of
        /// ManorRules.Pay, SCV_NOT_ENOUGH.
        /// </summary>
        public object[] advanceBuilding(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> building = ManorRules.Building(player, request.GetDouble("id"));
            Dictionary<string, object> config = ManorRules.ConfigOf(request.State, building);
            string label = request.Get("bcLabel");
            RequireNormal(building);
            if (!Obj.GetList(ManorRules.Rules(config), "advanceTo").Contains(label)) throw new GameException("ADVANCE_NOT_ALLOWED", label);
            if (Obj.GetInt(building, "level") < Obj.GetInt(config, "advancedLevelReq")) throw new GameException("BUILDING_LEVEL_TOO_LOW", Obj.GetString(config, "label"));
            int gems;
            ManorRules.WorkerToFree(player, false, out gems);
            ManorRules.Pay(player, Obj.GetList(ManorRules.AdvanceView(request.State, player, label), "requirementList"), request.IsTrue("buyLackResource"), 0);
            building["advanceTo"] = label;
            ManorRules.StartWork(request, building, ManorRules.Upgrading, Obj.GetDouble(request.State.Config(label), "createTimeCost"));
            ManorRules.Derive(request.State, player, request.Now);
            return new object[] { building, player };
        }

        /// <summary>moveBuilding(id, x, y): moves the building. BUILDING_NOT_MOVABLE, PLACE_OCCUPIED.</summary>
        public object[] moveBuilding(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> building = ManorRules.Building(player, request.GetDouble("id"));
            Dictionary<string, object> config = ManorRules.ConfigOf(request.State, building);
            int x = request.GetInt("x"), y = request.GetInt("y");
            if (!Obj.GetBool(config, "moveAble")) throw new GameException("BUILDING_NOT_MOVABLE");
            if (!ManorRules.CanPlace(player, config, x, y, building)) throw new GameException("PLACE_OCCUPIED");
            building["x"] = x;
            building["y"] = y;
            return new object[] { building };
        }

        /// <summary>
        /// gatherResource(id): moves what a refinery has produced into the player's storage, as much
        /// as the storage holds. NOT_RESOURCE_BUILDING, RESOURCE_FULL, NOTHING_TO_GATHER.
        /// </summary>
        public object[] gatherResource(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> building = ManorRules.Building(player, request.GetDouble("id"));
            int type = Obj.GetInt(Obj.GetObj(building, "config"), "resourceType");
            if (Obj.GetInt(building, "resourceProduceSpeed") <= 0 || (type != ManorRules.Crystal && type != ManorRules.Gas)
                || Obj.GetInt(building, "status") == ManorRules.Constructing) throw new GameException("NOT_RESOURCE_BUILDING");
            string key = ManorRules.AttributeKey(type);
            int room = ManorRules.Capacity(player, type) - Obj.GetInt(player, key);
            if (room <= 0) throw new GameException("RESOURCE_FULL");
            int amount = (int)Math.Min(Math.Floor(Obj.GetDouble(building, "resource")), room);
            if (amount <= 0) throw new GameException("NOTHING_TO_GATHER");
            player[key] = Obj.GetInt(player, key) + amount;
            building["resource"] = Obj.GetDouble(building, "resource") - amount;
            ManorRules.Derive(request.State, player, request.Now);
            return new object[] { building, player };
        }

        /// <summary>
        /// cancelCurrentOperation(id): stops the building's work; what it cost is not given back. A
        /// building being built goes away (answers the player only), an upgrade or advance keeps the
        /// level and config, a research keeps the tech's level. BUILDING_NOT_BUSY.
        /// </summary>
        public object[] cancelCurrentOperation(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> building = ManorRules.Building(player, request.GetDouble("id"));
            int status = Obj.GetInt(building, "status");
            if (status == ManorRules.Normal) throw new GameException("BUILDING_NOT_BUSY");
            if (status == ManorRules.Constructing)
            {
                ManorRules.Buildings(player).Remove(building);
                ManorRules.Derive(request.State, player, request.Now);
                return new object[] { player };
            }
            building["status"] = ManorRules.Normal;
            building["researchingTechId"] = 0.0;
            building.Remove("dueAt");
            building.Remove("advanceTo");
            ManorRules.Derive(request.State, player, request.Now);
            return new object[] { building, player };
        }

        /// <summary>
        /// doneRightAway(id): finishes the building's work at once for its accelerateCost in gems (a
        /// gem a minute still to run). The WORK_COMPLETE notice comes with the answer.
        /// BUILDING_NOT_BUSY, TOKEN_NOT_ENOUGH.
        /// </summary>
        public object[] doneRightAway(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> building = ManorRules.Building(player, request.GetDouble("id"));
            if (Obj.GetInt(building, "status") == ManorRules.Normal) throw new GameException("BUILDING_NOT_BUSY");
            ChestAction.Charge(player, 9, Obj.GetInt(building, "accelerateCost"));
            request.Notifies.Add(ManorRules.Complete(request, building));
            ManorRules.Derive(request.State, player, request.Now);
            return new object[] { building, player };
        }

        /// <summary>
        /// removeBuilding(id[, buyLackResource]): removes a removable building for its removal cost
        /// (crystal, a player level); its removeCredit in gems is the reward. Answers the player and
        /// the LootResult. BUILDING_NOT_REMOVABLE, BUILDING_BUSY, the keys of ManorRules.Pay.
        /// </summary>
        public object[] removeBuilding(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> building = ManorRules.Building(player, request.GetDouble("id"));
            Dictionary<string, object> config = ManorRules.ConfigOf(request.State, building);
            if (!Obj.GetBool(config, "removeAble")) throw new GameException("BUILDING_NOT_REMOVABLE");
            RequireNormal(building);
            ManorRules.Pay(player, Obj.GetList(building, "removeRequirementList"), request.IsTrue("buyLackResource"), 0);
            ManorRules.Buildings(player).Remove(building);
            Dictionary<string, object> loot = Obj.New("LootResult");
            loot["tokenLoot"] = Obj.GetInt(config, "removeCredit");
            LootTableAction.Apply(request, loot);
            ManorRules.Derive(request.State, player, request.Now);
            return new object[] { player, loot };
        }

        /// <summary>viewBuildingTechs(id): the research building, with its techs. NOT_RESEARCH_BUILDING.</summary>
        public object[] viewBuildingTechs(Request request)
        {
            Dictionary<string, object> building = ManorRules.Building(request.Player, request.GetDouble("id"));
            if (Obj.GetList(building, "techList").Count == 0) throw new GameException("NOT_RESEARCH_BUILDING");
            return new object[] { building };
        }

        /// <summary>
        /// researchBuildingTech(id, tId[, buyLackResource]): starts researching the tech's next level
        /// in its building, for its cost and time. Answers the tech, the building and the player.
        /// TECH_NOT_FOUND (not this building's), BUILDING_BUSY, TECH_MAX_LEVEL, the keys of ManorRules.Pay.
        /// </summary>
        public object[] researchBuildingTech(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> building = ManorRules.Building(player, request.GetDouble("id"));
            double techId = request.GetDouble("tId");
            Dictionary<string, object> tech = Obj.Items(building, "techList").FirstOrDefault(t => Obj.GetDouble(t, "id") == techId);
            if (tech == null) throw new GameException("TECH_NOT_FOUND", request.Get("tId"));
            RequireNormal(building);
            Dictionary<string, object> config = ManorRules.ConfigOf(request.State, tech);
            Dictionary<string, object> next = ManorRules.LevelEntry(config, Obj.GetInt(tech, "level") + 1);
            if (next == null) throw new GameException("TECH_MAX_LEVEL");
            ManorRules.Pay(player, Obj.GetList(Obj.GetObj(tech, "config"), "requirementList"), request.IsTrue("buyLackResource"), 0);
            building["researchingTechId"] = techId;
            ManorRules.StartWork(request, building, ManorRules.Researching, Obj.GetDouble(next, "time"));
            ManorRules.Derive(request.State, player, request.Now);
            return new object[] { tech, building, player };
        }

        /// <summary>BUILDING_BUSY unless the building is idle (NORMAL).</summary>
        private static void RequireNormal(Dictionary<string, object> building)
        {
            if (Obj.GetInt(building, "status") != ManorRules.Normal) throw new GameException("BUILDING_BUSY");
        }

        /// <summary>The view of the player's command center's config (requirements of its next level).</summary>
        private static Dictionary<string, object> CommandCenterView(Dictionary<string, object> player)
        {
            return Obj.Items(Obj.GetObj(player, "manor"), "buildings").Where(b => ManorRules.LabelOf(b) == ManorRules.CommandCenter)
                .Select(b => Obj.GetObj(b, "config")).FirstOrDefault();
        }

        /// <summary>How many of the player's buildings have that config or one it advances to.</summary>
        private static int Count(GameState state, Dictionary<string, object> player, string label)
        {
            List<object> advanced = Obj.GetList(ManorRules.Rules(state.Config(label)), "advanceTo");
            return Obj.Items(Obj.GetObj(player, "manor"), "buildings").Count(b => ManorRules.LabelOf(b) == label || advanced.Contains(ManorRules.LabelOf(b)));
        }

        /// <summary>How many of a config the command center's level allows (rules.amounts by level, the last value above).</summary>
        private static int MaxAmount(Dictionary<string, object> config, int ccLevel)
        {
            List<object> amounts = Obj.GetList(ManorRules.Rules(config), "amounts");
            if (amounts.Count == 0 || ccLevel < 1) return 0;
            return Convert.ToInt32(amounts[Math.Min(ccLevel, amounts.Count) - 1], CultureInfo.InvariantCulture);
        }

        /// <summary>The command-center level from which more of a config may stand, or -1.</summary>
        private static int LevelForMore(Dictionary<string, object> config, int ccLevel)
        {
            int now = MaxAmount(config, ccLevel);
            List<object> amounts = Obj.GetList(ManorRules.Rules(config), "amounts");
            for (int level = ccLevel + 1; level <= amounts.Count; level++)
                if (MaxAmount(config, level) > now) return level;
            return -1;
        }
    }
}
