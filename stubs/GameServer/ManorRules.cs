// Part of the game-server stand-in: the base's rules (buildings, their levels and timers, workers,
// costs, placement, research), shared by the base commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// The base (manor) of a player as the server keeps it. A building stores its config, level,
    /// status, place and resource; everything else the client reads (its level's battle data,
    /// capacity and speed, times, requirement lists, techs) follows from its config's "rules" and is
    /// filled in by <see cref="Update"/>, which runs before every command of the player: it lets the
    /// refineries produce, finishes the works that are due (queueing WORK_COMPLETE for the player's
    /// next listen) and derives the values. A config goes to the client as a view: a copy without
    /// "rules", whose requirementList is what its next step needs (with the player's current values).
    /// <para>Durations are in seconds, as the client counts them (expiredTime, totalTime, the level
    /// tables' times); server times in ms. Server-only keys on a building: dueAt (ms when its work is
    /// done), advanceTo (the config it becomes when its advance is done), producedAt (ms up to which
    /// it has produced).</para>
    /// </summary>
    public static class ManorRules
    {
        /// <summary>BuildingStatus numbers.</summary>
        public const int Constructing = 0, Normal = 1, Upgrading = 2, Researching = 3;
        /// <summary>PlayerAttribute numbers.</summary>
        public const int Level = 0, Money = 6, Stamina = 7, Credit = 9, Crystal = 13, Gas = 14;
        public const string CommandCenter = "BC_COMMAND_CENTER";
        /// <summary>The manor grid is GridSize x GridSize cells (GameConstants.MANOR_GRID_LENGTH_X/Y).</summary>
        public const int GridSize = 40;
        /// <summary>Resources one gem buys (Util.calcResourceToGems).</summary>
        public const double ResourcesPerGem = 100;
        /// <summary>Finishing a work at once costs a gem for each minute (begun) it still has to run.</summary>
        public const double SecondsPerGem = 60;

        /// <summary>Where the scene has its gas geysers and crystal stations (Manor.GAS_GEYSER_GRIDPOS_ARRAY,
        /// CRYSTAL_STATION_GRIDPOS_ARRAY): a refinery stands on one of them, nothing else does.</summary>
        private static readonly int[][] GasSpots = { new[] { 25, 20 }, new[] { 12, 8 }, new[] { 12, 29 } };
        private static readonly int[][] CrystalSpots = { new[] { 28, 17 }, new[] { 9, 5 }, new[] { 9, 32 } };
        private const int SpotSize = 3;
        /// <summary>The scene's other fixed cells: crystal shards (2x2, Manor.CRYSTAL_SHARDS_ARRAY) and
        /// Manor.OTHER_OBSTACLE_ARRAY, as x, y, width, height.</summary>
        private static readonly int[][] SceneObstacles =
        {
            new[] { 31, 14, 2, 2 }, new[] { 32, 16, 2, 2 }, new[] { 32, 19, 2, 2 }, new[] { 31, 21, 2, 2 },
            new[] { 5, 5, 2, 2 }, new[] { 7, 3, 2, 2 }, new[] { 9, 2, 2, 2 }, new[] { 12, 2, 2, 2 },
            new[] { 7, 36, 2, 2 }, new[] { 9, 37, 2, 2 }, new[] { 12, 37, 2, 2 }, new[] { 13, 35, 2, 2 },
            new[] { 3, 0, 3, 1 }, new[] { 34, 0, 6, 2 }, new[] { 39, 2, 1, 3 }, new[] { 38, 5, 2, 2 },
            new[] { 37, 11, 3, 3 }, new[] { 35, 27, 5, 13 }, new[] { 34, 30, 1, 3 }, new[] { 31, 36, 4, 4 },
        };

        /// <summary>The player's buildings (manor.buildings).</summary>
        public static List<object> Buildings(Dictionary<string, object> player)
        {
            return Obj.GetList(Obj.GetObj(player, "manor"), "buildings");
        }

        /// <summary>The player's building of that id; BUILDING_NOT_FOUND when there is none.</summary>
        public static Dictionary<string, object> Building(Dictionary<string, object> player, double id)
        {
            foreach (object item in Buildings(player))
            {
                Dictionary<string, object> b = (Dictionary<string, object>)item;
                if (Obj.GetDouble(b, "id") == id) return b;
            }
            throw new GameException("BUILDING_NOT_FOUND", id.ToString(CultureInfo.InvariantCulture));
        }

        public static string LabelOf(Dictionary<string, object> obj)
        {
            return Obj.GetString(Obj.GetObj(obj, "config"), "label");
        }

        /// <summary>The shared config (with its rules) of a building, tech, soldier, mecha part, hero, skill or stack.</summary>
        public static Dictionary<string, object> ConfigOf(GameState state, Dictionary<string, object> obj)
        {
            return state.Config(LabelOf(obj));
        }

        public static Dictionary<string, object> Rules(Dictionary<string, object> config)
        {
            return Obj.GetObj(config, "rules") ?? new Dictionary<string, object>();
        }

        /// <summary>Entry <paramref name="level"/> (1 = first) of a config's level table, or null past its end.</summary>
        public static Dictionary<string, object> LevelEntry(Dictionary<string, object> config, int level)
        {
            List<object> levels = Obj.GetList(Rules(config), "levels");
            return level >= 1 && level <= levels.Count ? (Dictionary<string, object>)levels[level - 1] : null;
        }

        public static int CommandCenterLevel(Dictionary<string, object> player)
        {
            foreach (Dictionary<string, object> b in Obj.Items(Obj.GetObj(player, "manor"), "buildings"))
                if (LabelOf(b) == CommandCenter) return Obj.GetInt(b, "level");
            return 0;
        }

        /// <summary>The player member that holds a PlayerAttribute, or null.</summary>
        public static string AttributeKey(int paType)
        {
            switch (paType)
            {
                case Level: return "level";
                case Money: return "money";
                case Stamina: return "stamina";
                case Credit: return "token";
                case Crystal: return "crystal";
                case Gas: return "gas";
                case 17: return "soldierTechPoint";
                case 18: return "mechTechPoint";
                case 19: return "buildingTechPoint";
                default: return null;
            }
        }

        public static double Attribute(Dictionary<string, object> player, int paType)
        {
            string key = AttributeKey(paType);
            return key == null ? 0 : Obj.GetDouble(player, key);
        }

        public static int Capacity(Dictionary<string, object> player, int paType)
        {
            if (paType == Crystal) return Obj.GetInt(player, "crystalCapacity");
            if (paType == Gas) return Obj.GetInt(player, "gasCapacity");
            return int.MaxValue;
        }

        /// <summary>Gems that buy <paramref name="resource"/> gas or crystal: 100 a gem, rounded up.</summary>
        public static int ResourceToGems(double resource)
        {
            return resource <= 0 ? 0 : (int)Math.Ceiling(resource / ResourcesPerGem);
        }

        /// <summary>Gems that finish at once a work that still runs <paramref name="remaining"/> seconds.</summary>
        public static int TimeToGems(double remaining)
        {
            return remaining <= 0 ? 0 : (int)Math.Ceiling(remaining / SecondsPerGem);
        }

        // ---------------------------------------------------------------- requirements

        public static Dictionary<string, object> PlayerReq(int paType, double value, double current)
        {
            Dictionary<string, object> req = Obj.New("PlayerAttributeReq");
            req["paType"] = paType;
            return Fill(req, value, current);
        }

        public static Dictionary<string, object> BuildingReq(Dictionary<string, object> configView, double value, double current)
        {
            Dictionary<string, object> req = Obj.New("BuildingLevelReq");
            req["config"] = configView;
            return Fill(req, value, current);
        }

        public static Dictionary<string, object> TechReq(Dictionary<string, object> techConfigView, double value, double current)
        {
            Dictionary<string, object> req = Obj.New("TechReq");
            req["techConfig"] = techConfigView;
            return Fill(req, value, current);
        }

        private static Dictionary<string, object> Fill(Dictionary<string, object> req, double value, double current)
        {
            req["value"] = value;
            req["currentValue"] = current;
            req["satisfied"] = current >= value;
            return req;
        }

        /// <summary>
        /// Refuses what a requirement list refuses, then takes its resource costs from the player.
        /// A resource the player lacks is bought with gems (100 a gem, rounded up) when
        /// <paramref name="buyLack"/>, on top of <paramref name="extraGems"/>. Keys: PLAYER_LEVEL_TOO_LOW,
        /// BUILDING_LEVEL_TOO_LOW, ENERGY_NOT_ENOUGH, TECH_LEVEL_TOO_LOW, RESOURCE_NOT_ENOUGH,
        /// RESOURCE_CAPACITY_NOT_ENOUGH (more than the storage holds), TOKEN_NOT_ENOUGH.
        /// </summary>
        public static void Pay(Dictionary<string, object> player, List<object> requirements, bool buyLack, int extraGems)
        {
            int gems = extraGems;
            List<Dictionary<string, object>> costs = new List<Dictionary<string, object>>();
            foreach (Dictionary<string, object> req in requirements)
            {
                double value = Obj.GetDouble(req, "value");
                double current = Obj.GetDouble(req, "currentValue");
                switch (Obj.ClassOf(req))
                {
                    case "BuildingLevelReq":
                        if (current < value) throw new GameException("BUILDING_LEVEL_TOO_LOW", Obj.GetString(Obj.GetObj(req, "config"), "label"));
                        break;
                    case "EnergyReq":
                        if (current < value) throw new GameException("ENERGY_NOT_ENOUGH");
                        break;
                    case "TechReq":
                        if (current < value) throw new GameException("TECH_LEVEL_TOO_LOW", Obj.GetString(Obj.GetObj(req, "techConfig"), "label"));
                        break;
                    case "PlayerAttributeReq":
                        int paType = Obj.GetInt(req, "paType");
                        if (paType == Level)
                        {
                            if (current < value) throw new GameException("PLAYER_LEVEL_TOO_LOW");
                            break;
                        }
                        double have = Attribute(player, paType);
                        if (have < value)
                        {
                            if (!buyLack || (paType != Crystal && paType != Gas)) throw new GameException("RESOURCE_NOT_ENOUGH", paType.ToString(CultureInfo.InvariantCulture));
                            if (Capacity(player, paType) < value) throw new GameException("RESOURCE_CAPACITY_NOT_ENOUGH", paType.ToString(CultureInfo.InvariantCulture));
                            gems += ResourceToGems(value - have);
                        }
                        costs.Add(req);
                        break;
                }
            }
            if (Obj.GetInt(player, "token") < gems) throw new GameException("TOKEN_NOT_ENOUGH");
            player["token"] = Obj.GetInt(player, "token") - gems;
            foreach (Dictionary<string, object> req in costs)
            {
                string key = AttributeKey(Obj.GetInt(req, "paType"));
                player[key] = (int)Math.Max(0, Obj.GetDouble(player, key) - Obj.GetDouble(req, "value"));
            }
        }

        // ---------------------------------------------------------------- workers

        /// <summary>A building that is being built or upgraded keeps one worker.</summary>
        public static bool HoldsWorker(Dictionary<string, object> building)
        {
            int status = Obj.GetInt(building, "status");
            return status == Constructing || status == Upgrading;
        }

        /// <summary>
        /// The building whose build or upgrade ends first (UIUtil.getMinBuilding), when no worker is
        /// free: <paramref name="freeOne"/> finishes it with gems (its price is returned in
        /// <paramref name="gems"/>); otherwise SCV_NOT_ENOUGH. Null when a worker is free.
        /// </summary>
        public static Dictionary<string, object> WorkerToFree(Dictionary<string, object> player, bool freeOne, out int gems)
        {
            gems = 0;
            if (Obj.GetInt(player, "scvFree") > 0) return null;
            Dictionary<string, object> first = Obj.Items(Obj.GetObj(player, "manor"), "buildings").Where(HoldsWorker)
                .OrderBy(b => Obj.GetDouble(b, "dueAt")).FirstOrDefault();
            if (!freeOne || first == null) throw new GameException("SCV_NOT_ENOUGH");
            gems = Obj.GetInt(first, "accelerateCost");
            return first;
        }

        /// <summary>Starts a timed work (<paramref name="time"/> seconds) on a building (finished at once when it takes no time).</summary>
        public static void StartWork(Request request, Dictionary<string, object> building, int status, double time)
        {
            building["status"] = status;
            building["dueAt"] = request.Now + time * 1000;
            building["totalTime"] = time;
            if (time <= 0) request.Notifies.Add(Complete(request, building));
        }

        /// <summary>
        /// Finishes the building's work: built, upgraded (one level up, or the config it advances
        /// to) or researched (its tech one level up). The player gains an experience point a minute
        /// of work (at least one). Answers the WORK_COMPLETE notice (status = the work done).
        /// </summary>
        public static string Complete(Request request, Dictionary<string, object> building)
        {
            int status = Obj.GetInt(building, "status");
            if (status == Upgrading)
            {
                string advanceTo = Obj.GetString(building, "advanceTo");
                if (advanceTo != null)
                    building["config"] = request.State.Config(advanceTo);
                else
                    building["level"] = Obj.GetInt(building, "level") + 1;
            }
            else if (status == Researching)
            {
                Dictionary<string, object> tech = Obj.Items(building, "techList")
                    .FirstOrDefault(t => Obj.GetDouble(t, "id") == Obj.GetDouble(building, "researchingTechId"));
                if (tech != null) tech["level"] = Obj.GetInt(tech, "level") + 1;
                building["researchingTechId"] = 0.0;
            }
            int exp = Math.Max(1, (int)(Obj.GetDouble(building, "totalTime") / 60));
            building["status"] = Normal;
            building["producedAt"] = request.Now;
            building.Remove("dueAt");
            building.Remove("advanceTo");
            building["totalTime"] = 0.0;
            LootTableAction.AddExp(request, exp);
            return "<WORK_COMPLETE buildingId=\"" + Obj.GetDouble(building, "id").ToString(CultureInfo.InvariantCulture)
                + "\" exp=\"" + exp.ToString(CultureInfo.InvariantCulture) + "\" status=\"" + status.ToString(CultureInfo.InvariantCulture) + "\"/>";
        }

        // ---------------------------------------------------------------- placement

        /// <summary>
        /// Whether a building of <paramref name="config"/> may stand with its corner at x, y: inside
        /// the grid, on no other building (<paramref name="except"/> aside) and no fixed scene cell; a
        /// refinery exactly on a free geyser (gas) or crystal station, anything else on none of them.
        /// </summary>
        public static bool CanPlace(Dictionary<string, object> player, Dictionary<string, object> config, int x, int y, Dictionary<string, object> except)
        {
            int w = Obj.GetInt(config, "buildingSizeX"), h = Obj.GetInt(config, "buildingSizeZ");
            if (x < 0 || y < 0 || x + w > GridSize || y + h > GridSize) return false;
            foreach (Dictionary<string, object> b in Obj.Items(Obj.GetObj(player, "manor"), "buildings"))
            {
                if (b == except) continue;
                Dictionary<string, object> c = Obj.GetObj(b, "config");
                if (Overlap(x, y, w, h, Obj.GetInt(b, "x"), Obj.GetInt(b, "y"), Obj.GetInt(c, "buildingSizeX"), Obj.GetInt(c, "buildingSizeZ"))) return false;
            }
            foreach (int[] r in SceneObstacles)
                if (Overlap(x, y, w, h, r[0], r[1], r[2], r[3])) return false;
            int resourceType = Obj.GetInt(config, "resourceType");
            int[][] own = resourceType == Gas ? GasSpots : resourceType == Crystal ? CrystalSpots : null;
            foreach (int[] spot in GasSpots.Concat(CrystalSpots))
            {
                if (own != null && own.Contains(spot) && spot[0] == x && spot[1] == y) continue;
                if (Overlap(x, y, w, h, spot[0], spot[1], SpotSize, SpotSize)) return false;
            }
            return own == null || own.Any(spot => spot[0] == x && spot[1] == y);
        }

        private static bool Overlap(int x1, int y1, int w1, int h1, int x2, int y2, int w2, int h2)
        {
            return x1 < x2 + w2 && x2 < x1 + w1 && y1 < y2 + h2 && y2 < y1 + h1;
        }

        // ---------------------------------------------------------------- the lazy update

        /// <summary>
        /// Brings the request's player's base up to the request's time: production, works that are
        /// due (their notices queued for the next listen), then the derived values.
        /// </summary>
        public static void Update(Request request)
        {
            Dictionary<string, object> player = request.Account.Player;
            if (player == null || Obj.GetObj(player, "manor") == null) return;
            GameState state = request.State;
            foreach (Dictionary<string, object> b in Obj.Items(Obj.GetObj(player, "manor"), "buildings").ToList())
            {
                Produce(state, b, request.Now);
                if (Obj.GetInt(b, "status") != Normal && b.ContainsKey("dueAt") && Obj.GetDouble(b, "dueAt") <= request.Now)
                    state.Notify(request.Account, Complete(request, b));
            }
            Derive(state, player, request.Now);
        }

        /// <summary>
        /// A refinery adds its speed (per hour) since it last produced, in whole units (the time of
        /// a part unit counts on), up to its capacity.
        /// </summary>
        private static void Produce(GameState state, Dictionary<string, object> building, double now)
        {
            Dictionary<string, object> entry = LevelEntry(ConfigOf(state, building), Obj.GetInt(building, "level"));
            double speed = Obj.GetDouble(entry, "speed");
            double since = building.ContainsKey("producedAt") ? Obj.GetDouble(building, "producedAt") : now;
            building["producedAt"] = now;
            if (speed <= 0 || Obj.GetInt(building, "status") == Constructing) return;
            double units = Math.Floor(speed * (now - since) / 3600000.0);
            double resource = Obj.GetDouble(building, "resource") + units;
            if (resource < Obj.GetDouble(entry, "capacity")) building["producedAt"] = since + units * 3600000.0 / speed;
            building["resource"] = Math.Min(Obj.GetDouble(entry, "capacity"), resource);
        }

        /// <summary>
        /// Fills in what follows from the configs and levels: the player's storage (by the command
        /// center's level), energy and free workers; each building's values, timers, config view with
        /// its next level's requirements, removal requirements and techs.
        /// </summary>
        public static void Derive(GameState state, Dictionary<string, object> player, double now)
        {
            List<Dictionary<string, object>> buildings = Obj.Items(Obj.GetObj(player, "manor"), "buildings").ToList();
            Dictionary<string, Dictionary<string, object>> views = new Dictionary<string, Dictionary<string, object>>();
            foreach (Dictionary<string, object> b in buildings)
            {
                Dictionary<string, object> view = View(ConfigOf(state, b));
                b["config"] = view;
                views[Obj.GetString(view, "label")] = view;
            }
            int ccLevel = CommandCenterLevel(player);
            Dictionary<string, object> ccEntry = LevelEntry(state.Config(CommandCenter), ccLevel);
            if (ccEntry != null)
            {
                player["crystalCapacity"] = Obj.GetInt(ccEntry, "crystalCapacity");
                player["gasCapacity"] = Obj.GetInt(ccEntry, "gasCapacity");
            }
            int supply = 0, cost = 0, busy = 0;
            foreach (Dictionary<string, object> b in buildings)
            {
                Dictionary<string, object> config = ConfigOf(state, b);
                supply += Obj.GetInt(LevelEntry(config, Obj.GetInt(b, "level")), "energySupply");
                cost += Obj.GetInt(Rules(config), "energyCost");
                if (HoldsWorker(b)) busy++;
            }
            player["totalEnergySupply"] = supply;
            player["totalEnergyCost"] = cost;
            player["scvFree"] = Math.Max(0, Obj.GetInt(player, "scvNumber") - busy);

            Dictionary<string, object> ccView;
            views.TryGetValue(CommandCenter, out ccView);
            foreach (Dictionary<string, object> b in buildings)
                DeriveBuilding(state, player, b, ccView ?? View(state.Config(CommandCenter)), ccLevel, now);
        }

        /// <summary>A config as the client gets it: a copy without the server's rules.</summary>
        public static Dictionary<string, object> View(Dictionary<string, object> config)
        {
            Dictionary<string, object> view = new Dictionary<string, object>(config);
            view.Remove("rules");
            return view;
        }

        private static void DeriveBuilding(GameState state, Dictionary<string, object> player, Dictionary<string, object> b,
            Dictionary<string, object> ccView, int ccLevel, double now)
        {
            Dictionary<string, object> config = ConfigOf(state, b);
            Dictionary<string, object> rules = Rules(config);
            Dictionary<string, object> view = Obj.GetObj(b, "config");
            int level = Obj.GetInt(b, "level");
            Dictionary<string, object> entry = LevelEntry(config, level);
            Dictionary<string, object> next = LevelEntry(config, level + 1);

            b["levelUpTimeCost"] = next == null ? 0.0 : Obj.GetDouble(next, "time");
            b["battleData"] = BattleData(config, entry);
            b["nextLevelBattleData"] = BattleData(config, next ?? entry);
            b["resourceCapacity"] = Obj.GetInt(entry, "capacity");
            b["resourceProduceSpeed"] = Obj.GetInt(entry, "speed");
            b["resourceCapacityNextLevel"] = Obj.GetInt(next ?? entry, "capacity");
            b["resourceProduceSpeedNextLevel"] = Obj.GetInt(next ?? entry, "speed");
            b["energyCost"] = Obj.GetInt(rules, "energyCost");
            b["energySupply"] = Obj.GetInt(entry, "energySupply");
            b["isObstacle"] = Obj.GetBool(rules, "obstacle");
            if (!b.ContainsKey("researchingTechId")) b["researchingTechId"] = 0.0;

            bool busy = Obj.GetInt(b, "status") != Normal && b.ContainsKey("dueAt");
            double remaining = busy ? Math.Max(0, Obj.GetDouble(b, "dueAt") - now) / 1000 : 0;
            b["expiredTime"] = remaining;
            if (!busy) b["totalTime"] = 0.0;
            b["accelerateCost"] = (double)TimeToGems(remaining);

            List<object> requirements = next == null ? new List<object>() : LevelRequirements(player, config, next, ccView, ccLevel);
            view["requirementList"] = requirements;
            b["levelUpRequirementList"] = requirements;
            view["advancedAbleList"] = level < Obj.GetInt(config, "advancedLevelReq") ? new List<object>()
                : Obj.GetList(rules, "advanceTo").Select(label => (object)AdvanceView(state, player, (string)label)).ToList();

            List<object> removal = new List<object>();
            if (Obj.GetBool(config, "removeAble"))
            {
                removal.Add(PlayerReq(Level, Obj.GetInt(rules, "removeLevel"), Obj.GetDouble(player, "level")));
                removal.Add(PlayerReq(Crystal, Obj.GetInt(rules, "removeCost"), Obj.GetInt(player, "crystal")));
            }
            b["removeRequirementList"] = removal;

            List<Dictionary<string, object>> techConfigs = state.Configs.Values
                .Where(c => Obj.ClassOf(c) == "TechConfig" && Obj.GetString(Rules(c), "building") == Obj.GetString(config, "label")).ToList();
            if (techConfigs.Count > 0)
            {
                DeriveTechs(state, player, b, view, techConfigs);
                b["isAbleToResearchTech"] = Obj.GetInt(b, "status") == Normal && Obj.Items(b, "techList").Any(t =>
                    Obj.GetInt(t, "level") < Obj.GetInt(Obj.GetObj(t, "config"), "levelLimit")
                    && Obj.Items(Obj.GetObj(t, "config"), "requirementList").All(r => Obj.GetBool(r, "satisfied")));
            }
            else
            {
                b["isAbleToResearchTech"] = false;
            }
        }

        /// <summary>
        /// What reaching a level (its table entry) needs: the player level (the command center's
        /// own levels), the command center's level (the others'), the resource cost; building a new
        /// one (level 1) also needs its energy from the free supply.
        /// </summary>
        public static List<object> LevelRequirements(Dictionary<string, object> player, Dictionary<string, object> config,
            Dictionary<string, object> entry, Dictionary<string, object> ccView, int ccLevel)
        {
            Dictionary<string, object> rules = Rules(config);
            List<object> reqs = new List<object>();
            int playerLevel = Obj.GetInt(entry, "playerLevel");
            if (playerLevel > 1) reqs.Add(PlayerReq(Level, playerLevel, Obj.GetDouble(player, "level")));
            int needCc = Obj.GetInt(entry, "commandCenterLevel");
            if (needCc > 1) reqs.Add(BuildingReq(ccView, needCc, ccLevel));
            int costType = Obj.GetInt(rules, "costType");
            int cost = Obj.GetInt(entry, "cost");
            if (cost > 0) reqs.Add(PlayerReq(costType, cost, Attribute(player, costType)));
            if (entry == LevelEntry(config, 1) && Obj.GetInt(rules, "energyCost") > 0)
            {
                Dictionary<string, object> energy = Obj.New("EnergyReq");
                int free = Obj.GetInt(player, "totalEnergySupply") - Obj.GetInt(player, "totalEnergyCost");
                reqs.Add(Fill(energy, Obj.GetInt(rules, "energyCost"), free));
            }
            return reqs;
        }

        /// <summary>The view of a config a building can advance to, with what advancing needs: crystal and a tech level.</summary>
        public static Dictionary<string, object> AdvanceView(GameState state, Dictionary<string, object> player, string label)
        {
            Dictionary<string, object> config = state.Config(label);
            Dictionary<string, object> rules = Rules(config);
            Dictionary<string, object> view = View(config);
            List<object> reqs = new List<object>();
            reqs.Add(PlayerReq(Crystal, Obj.GetInt(rules, "advanceCost"), Obj.GetInt(player, "crystal")));
            string techLabel = Obj.GetString(rules, "advanceTech");
            if (techLabel != null)
            {
                Dictionary<string, object> tech = Techs(player).FirstOrDefault(t => LabelOf(t) == techLabel);
                reqs.Add(TechReq(tech != null ? Obj.GetObj(tech, "config") : View(state.Config(techLabel)),
                    Obj.GetInt(rules, "advanceTechLevel"), tech == null ? 0 : Obj.GetInt(tech, "level")));
            }
            view["requirementList"] = reqs;
            view["advancedAbleList"] = new List<object>();
            return view;
        }

        /// <summary>The battle data of a level: the config's template with the level's hp, defence and attack.</summary>
        private static Dictionary<string, object> BattleData(Dictionary<string, object> config, Dictionary<string, object> entry)
        {
            Dictionary<string, object> data = (Dictionary<string, object>)Obj.DeepCopy(Obj.GetObj(config, "battleData"));
            if (data == null || entry == null) return data;
            Dictionary<string, object> basic = Obj.GetObj(data, "m_attr_basic");
            basic["_hpMax"] = Obj.GetDouble(entry, "hp");
            basic["_initHp"] = Obj.GetDouble(entry, "hp");
            basic["_defend"] = Obj.GetDouble(entry, "defend");
            if (entry.ContainsKey("attack")) Obj.GetObj(data, "m_attr_attack")["_bvAttackDamageBasic"] = Obj.GetDouble(entry, "attack");
            return data;
        }

        // ---------------------------------------------------------------- techs

        /// <summary>Every tech of the player's research buildings.</summary>
        public static IEnumerable<Dictionary<string, object>> Techs(Dictionary<string, object> player)
        {
            return Obj.Items(Obj.GetObj(player, "manor"), "buildings").SelectMany(b => Obj.Items(b, "techList"));
        }

        /// <summary>
        /// A research building holds one Tech of each of its tech configs (made when missing). A tech's
        /// config view carries what its next level needs: a root tech its cost and the building level
        /// (ScienceItem reads them at 0 and 1); a special tech its parent tech's level and its cost
        /// (SpecialTechButton). At the last level the last level's values stay shown.
        /// </summary>
        private static void DeriveTechs(GameState state, Dictionary<string, object> player, Dictionary<string, object> building,
            Dictionary<string, object> buildingView, List<Dictionary<string, object>> techConfigs)
        {
            List<object> techList = Obj.GetList(building, "techList");
            foreach (Dictionary<string, object> config in techConfigs.OrderBy(c => Obj.GetString(c, "label"), StringComparer.Ordinal))
            {
                string label = Obj.GetString(config, "label");
                if (techList.Cast<Dictionary<string, object>>().Any(t => LabelOf(t) == label)) continue;
                Dictionary<string, object> tech = Obj.New("Tech");
                tech["id"] = state.NextId();
                tech["level"] = 0;
                tech["config"] = config;
                techList.Add(tech);
            }
            Dictionary<string, Dictionary<string, object>> byLabel = new Dictionary<string, Dictionary<string, object>>();
            foreach (Dictionary<string, object> tech in techList)
            {
                Dictionary<string, object> view = View(state.Config(LabelOf(tech)));
                tech["config"] = view;
                byLabel[Obj.GetString(view, "label")] = tech;
            }
            foreach (Dictionary<string, object> tech in techList)
            {
                Dictionary<string, object> config = ConfigOf(state, tech);
                Dictionary<string, object> rules = Rules(config);
                int level = Obj.GetInt(tech, "level");
                int limit = Obj.GetInt(config, "levelLimit");
                Dictionary<string, object> entry = LevelEntry(config, level);
                Dictionary<string, object> next = LevelEntry(config, Math.Min(level + 1, limit));
                List<object> reqs = new List<object>();
                Dictionary<string, object> cost = PlayerReq(Obj.GetInt(rules, "costType"), Obj.GetInt(next, "cost"), Attribute(player, Obj.GetInt(rules, "costType")));
                Dictionary<string, object> parent;
                if (Obj.GetString(rules, "parent") != null && byLabel.TryGetValue(Obj.GetString(rules, "parent"), out parent))
                {
                    reqs.Add(TechReq(Obj.GetObj(parent, "config"), Obj.GetInt(rules, "parentLevel"), Obj.GetInt(parent, "level")));
                    reqs.Add(cost);
                }
                else
                {
                    reqs.Add(cost);
                    reqs.Add(BuildingReq(buildingView, Obj.GetInt(next, "buildingLevel"), Obj.GetInt(building, "level")));
                }
                Obj.GetObj(tech, "config")["requirementList"] = reqs;
                tech["value"] = Obj.GetDouble(entry, "value");
                tech["levelUpTimeCost"] = Obj.GetDouble(next, "time");
                tech["status"] = Obj.GetDouble(building, "researchingTechId") == Obj.GetDouble(tech, "id") && Obj.GetInt(building, "status") == Researching ? 1 : 0;
                tech["effects"] = new List<object> { Effect(Obj.GetDouble(entry, "value")) };
                tech["effectsOfNextLevel"] = new List<object> { Effect(Obj.GetDouble(LevelEntry(config, level + 1) ?? entry, "value")) };
            }
        }

        private static Dictionary<string, object> Effect(double value)
        {
            Dictionary<string, object> effect = Obj.New("Effect");
            effect["finalValue"] = value;
            return effect;
        }

        /// <summary>The player's tech of that id (in any research building); TECH_NOT_FOUND when there is none.</summary>
        public static Dictionary<string, object> Tech(Dictionary<string, object> player, double id, out Dictionary<string, object> building)
        {
            foreach (Dictionary<string, object> b in Obj.Items(Obj.GetObj(player, "manor"), "buildings"))
            {
                foreach (Dictionary<string, object> t in Obj.Items(b, "techList"))
                {
                    if (Obj.GetDouble(t, "id") != id) continue;
                    building = b;
                    return t;
                }
            }
            throw new GameException("TECH_NOT_FOUND", id.ToString(CultureInfo.InvariantCulture));
        }
    }
}
