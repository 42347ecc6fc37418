// Part of the game-server stand-in: the battles against other players (plunder, revenge, arena, expedition) and of
// the star war, as their commands share them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    /// <summary>
    /// What the battles against other players and of the star war share (see pvpConfigs.json): a battle is a
    /// copy of its CPG_PVP_* template under a fresh id, the player's team holding the chosen mechs and
    /// soldiers (CampaignAction's, built with Armory.Derive) and the enemy team the opponent: another player's
    /// base (its buildings with their battle values, the resources that can be robbed spread over its
    /// refineries, and its defending army) or an army of mechs. The client fights it and reports it as JSON
    /// (GameManager's cpgResult: result 1 won or 2 lost, rank the stars, robbedGas, robbedCrystal, battleOrder,
    /// the start point); the battle being fought is kept on the player under "pvpBattle" until then.
    /// <para>Objects of another player go out as views under ids of their own (the players' mechs share their
    /// ids, and the client updates an object of the same class and id in place): mechs and armies without
    /// their heroes and parts, players without what they hold.</para>
    /// <para>A reported battle is recorded (CampaignRecord, replayable through campaignRecordList) and logged
    /// by mail (category 3) in the battle logs of both sides.</para>
    /// </summary>
    internal static class Pvp
    {
        public const int ResultWin = 1, ResultLose = 2;
        /// <summary>The feature levels of GameConfiguration.json.</summary>
        public const int PlunderLevel = 8, DuelTowerLevel = 10, ExpeditionLevel = 15, StarWarLevel = 20;

        /// <summary>The player's level must reach a feature's; LEVEL_NOT_ENOUGH.</summary>
        public static void NeedLevel(Dictionary<string, object> player, int level)
        {
            if (Obj.GetDouble(player, "level") < level) throw new GameException("LEVEL_NOT_ENOUGH", level.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>The other players that may be fought: every other account's player of at least that level.</summary>
        public static IEnumerable<Account> Others(Request request, int level)
        {
            return request.State.Accounts.Where(a => a.Player != null && a != request.Account && Obj.GetDouble(a.Player, "level") >= level);
        }

        public static Account Account(GameState state, double playerId)
        {
            return state.Accounts.FirstOrDefault(a => a.Player != null && Obj.GetDouble(a.Player, "id") == playerId);
        }

        // ---------------------------------------------------------------- views

        /// <summary>
        /// Another player as the one who fights it sees it: its values, its alliance's name and camp, its camp,
        /// and its base when asked (derived as of now).
        /// </summary>
        public static Dictionary<string, object> PlayerView(Request request, Dictionary<string, object> other, bool withManor)
        {
            Dictionary<string, object> view = Obj.Scalars(other);
            Dictionary<string, object> alliance = Obj.GetObj(other, "alliance");
            if (alliance != null)
            {
                Dictionary<string, object> summary = Obj.New("Alliance");
                foreach (string key in new[] { "id", "name", "camp" })
                    if (alliance.ContainsKey(key)) summary[key] = alliance[key];
                view["alliance"] = summary;
            }
            if (other.ContainsKey("camp")) view["camp"] = other["camp"];
            if (withManor)
            {
                ManorRules.Derive(request.State, other, request.Now);
                view["manor"] = other["manor"];
            }
            return view;
        }

        /// <summary>A mech of another player for display: its values and battle values, under a fresh id.</summary>
        public static Dictionary<string, object> MechView(GameState state, Dictionary<string, object> mech)
        {
            Dictionary<string, object> view = Obj.Scalars(mech);
            view["battleData"] = mech["battleData"];
            view["id"] = state.NextId();
            return view;
        }

        /// <summary>A battle unit of a mech (an expedition stage's, a cargo ship's guard) for display: its body and hp, under a fresh id.</summary>
        public static Dictionary<string, object> UnitView(GameState state, Dictionary<string, object> unit)
        {
            Dictionary<string, object> mech = Obj.New("Mech");
            mech["id"] = state.NextId();
            foreach (string key in new[] { "name", "level", "color", "maxHp", "generation", "model", "plus" })
                if (unit.ContainsKey(key)) mech[key] = unit[key];
            mech["mainBodyPrefab"] = unit["prefab"];
            mech["restHp"] = unit["maxHp"];
            mech["battleData"] = unit["battleData"];
            return mech;
        }

        /// <summary>An army of another player for display (see MechView), or null when it has none.</summary>
        public static Dictionary<string, object> ArmyView(GameState state, Dictionary<string, object> owner, Dictionary<string, object> army)
        {
            if (army == null) return null;
            Armory.Derive(state, owner);
            Dictionary<string, object> view = Obj.New("Army");
            view["id"] = state.NextId();
            view["mechList"] = Obj.Items(army, "mechList").Select(m => (object)MechView(state, m)).ToList();
            view["fightingCapacity"] = Obj.GetInt(army, "fightingCapacity");
            return view;
        }

        /// <summary>
        /// The army (Army of Mech objects held by the player) of the given mechs: its fightingCapacity is
        /// theirs summed. MECH_NOT_FOUND for an id the player's mechs do not hold.
        /// </summary>
        public static void SetArmy(Request request, Dictionary<string, object> army, string mechIds)
        {
            Dictionary<string, object> player = request.Player;
            Armory.Derive(request.State, player);
            List<object> mechs = new List<object>();
            foreach (string part in (mechIds ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                Dictionary<string, object> mech = Obj.Items(player, "mechs").FirstOrDefault(m => ((long)Obj.GetDouble(m, "id")).ToString(CultureInfo.InvariantCulture) == part.Trim());
                if (mech == null) throw new GameException("MECH_NOT_FOUND", part);
                mechs.Add(mech);
            }
            army["mechList"] = mechs;
            army["fightingCapacity"] = mechs.Cast<Dictionary<string, object>>().Sum(m => Obj.GetInt(m, "fightingCapacity"));
        }

        public static string IdsOf(Dictionary<string, object> army)
        {
            return army == null ? "" : string.Join(",", Obj.Items(army, "mechList").Select(m => ((long)Obj.GetDouble(m, "id")).ToString(CultureInfo.InvariantCulture)));
        }

        // ---------------------------------------------------------------- battles

        /// <summary>
        /// A battle of a template: the player's team holds the chosen mechs (at least one; MECH_NOT_CHOSEN) and
        /// soldiers, the enemy team the given units (keys battleMechList, battleBuildingList...) under the name.
        /// </summary>
        public static Dictionary<string, object> Battle(Request request, string template, string mechIds, string soldierLabels,
            string enemyName, Dictionary<string, object> enemyUnits)
        {
            Dictionary<string, object> player = request.Player;
            List<object> mechs = CampaignAction.ChosenMechs(request.State, player, mechIds ?? "");
            if (mechs.Count == 0) throw new GameException("MECH_NOT_CHOSEN");
            List<object> soldiers = string.IsNullOrEmpty(soldierLabels) ? new List<object>() : CampaignAction.ChosenSoldiers(request.State, player, soldierLabels);
            Dictionary<string, object> campaign = (Dictionary<string, object>)Obj.DeepCopy(request.State.Config(template));
            campaign["id"] = request.State.NextId();
            foreach (Dictionary<string, object> team in Obj.Items(campaign, "battleTeamList"))
            {
                if (Obj.GetBool(team, "staticFlag"))
                {
                    team["name"] = enemyName;
                    foreach (KeyValuePair<string, object> units in enemyUnits) team[units.Key] = units.Value;
                    continue;
                }
                team["name"] = player["name"];
                team["intColor"] = player["intColor"];
                team["battleMechList"] = mechs;
                if (soldiers.Count > 0) team["battleSoldierList"] = soldiers;
            }
            return campaign;
        }

        /// <summary>The battle units of another player's mechs (by id), under fresh mech ids.</summary>
        public static List<object> EnemyMechs(GameState state, Dictionary<string, object> owner, string mechIds)
        {
            List<object> units = CampaignAction.ChosenMechs(state, owner, mechIds);
            foreach (Dictionary<string, object> unit in units) unit["mechId"] = state.NextId();
            return units;
        }

        /// <summary>
        /// The defending team of a base: a battle building for each building (at its place on the 2.5 grid,
        /// with its level's battle values; the robbable gas and crystal shared out over the refineries of
        /// each), and the mechs of its defending army in front of the command center.
        /// </summary>
        public static Dictionary<string, object> BaseUnits(GameState state, Dictionary<string, object> owner, double now, int gasAble, int crystalAble)
        {
            ManorRules.Derive(state, owner, now);
            List<Dictionary<string, object>> buildings = ManorRules.Buildings(owner).Cast<Dictionary<string, object>>().ToList();
            return BuildingUnits(state, buildings, gasAble, crystalAble, Obj.GetObj(owner, "manorDefenceArmy") == null ? null
                : EnemyMechs(state, owner, IdsOf(Obj.GetObj(owner, "manorDefenceArmy"))));
        }

        public static Dictionary<string, object> BuildingUnits(GameState state, List<Dictionary<string, object>> buildings, int gasAble, int crystalAble, List<object> mechs)
        {
            const double Grid = 2.5;
            int gasCount = buildings.Count(b => Obj.GetInt(ManorRules.ConfigOf(state, b), "resourceType") == ManorRules.Gas);
            int crystalCount = buildings.Count(b => Obj.GetInt(ManorRules.ConfigOf(state, b), "resourceType") == ManorRules.Crystal);
            List<object> units = new List<object>();
            Dictionary<string, object> center = null;
            foreach (Dictionary<string, object> b in buildings)
            {
                Dictionary<string, object> config = ManorRules.ConfigOf(state, b);
                int type = Obj.GetInt(config, "resourceType");
                Dictionary<string, object> unit = Campaigns.Unit("BattleBuilding");
                unit["prefab"] = Obj.GetString(config, "prefab");
                unit["positionX"] = (Obj.GetInt(b, "x") + Obj.GetInt(config, "buildingSizeX") / 2.0) * Grid;
                unit["positionY"] = 0.0;
                unit["positionZ"] = (Obj.GetInt(b, "y") + Obj.GetInt(config, "buildingSizeZ") / 2.0) * Grid;
                unit["level"] = Obj.GetInt(b, "level");
                unit["sizeX"] = Obj.GetInt(config, "buildingSizeX");
                unit["sizeY"] = Obj.GetInt(config, "buildingSizeY");
                unit["sizeZ"] = Obj.GetInt(config, "buildingSizeZ");
                unit["resourceType"] = type == ManorRules.Gas || type == ManorRules.Crystal ? type : 0;
                unit["resourcePlunderAble"] = type == ManorRules.Gas ? gasAble / gasCount : type == ManorRules.Crystal ? crystalAble / crystalCount : 0;
                unit["buildingId"] = Obj.GetDouble(b, "id");
                unit["isObstacle"] = Obj.GetBool(b, "isObstacle");
                unit["battleData"] = Obj.DeepCopy(b["battleData"]);
                units.Add(unit);
                if (Obj.GetString(config, "label") == ManorRules.CommandCenter) center = unit;
            }
            Dictionary<string, object> team = new Dictionary<string, object> { { "battleBuildingList", units } };
            if (mechs != null && mechs.Count > 0)
            {
                for (int i = 0; i < mechs.Count; i++)
                {
                    Dictionary<string, object> mech = (Dictionary<string, object>)mechs[i];
                    mech["positionX"] = Obj.GetDouble(center, "positionX") - 8;
                    mech["positionZ"] = Obj.GetDouble(center, "positionZ") + 5 * i;
                }
                team["battleMechList"] = mechs;
            }
            return team;
        }

        /// <summary>Mech units of a config (a garrison, a cargo ship's guards) under fresh mech ids.</summary>
        public static List<object> ConfigMechs(GameState state, List<object> mechs)
        {
            List<object> units = new List<object>();
            foreach (Dictionary<string, object> mech in mechs)
            {
                Dictionary<string, object> unit = (Dictionary<string, object>)Obj.DeepCopy(mech);
                unit["mechId"] = state.NextId();
                units.Add(unit);
            }
            return units;
        }

        /// <summary>Starts a battle: it is kept with what its report needs (what, against whom).</summary>
        public static void Start(Dictionary<string, object> player, string kind, Dictionary<string, object> campaign, Dictionary<string, object> about)
        {
            about["kind"] = kind;
            about["campaign"] = campaign;
            player["pvpBattle"] = about;
        }

        /// <summary>The battle the player started last, when it is of that kind (one of them); PVP_BATTLE_NOT_STARTED.</summary>
        public static Dictionary<string, object> Started(Dictionary<string, object> player, params string[] kinds)
        {
            Dictionary<string, object> battle = Obj.GetObj(player, "pvpBattle");
            if (battle == null || !kinds.Contains(Obj.GetString(battle, "kind"))) throw new GameException("PVP_BATTLE_NOT_STARTED");
            player.Remove("pvpBattle");
            return battle;
        }

        /// <summary>A reported battle (cpgResult, see the class).</summary>
        public class Report
        {
            public bool Won;
            public int Rank, RobbedGas, RobbedCrystal;
            public string BattleOrder;
            public double StartX, StartY, StartZ;
        }

        public static Report ParseReport(Request request)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(request.Get("cpgResult")))
                {
                    JsonElement root = doc.RootElement, e;
                    Report r = new Report();
                    r.Won = root.TryGetProperty("result", out e) && e.GetInt32() == ResultWin;
                    r.Rank = r.Won && root.TryGetProperty("rank", out e) ? Math.Max(1, Math.Min(3, e.GetInt32())) : 0;
                    r.RobbedGas = root.TryGetProperty("robbedGas", out e) ? Math.Max(0, e.GetInt32()) : 0;
                    r.RobbedCrystal = root.TryGetProperty("robbedCrystal", out e) ? Math.Max(0, e.GetInt32()) : 0;
                    r.BattleOrder = root.TryGetProperty("battleOrder", out e) ? e.GetString() : string.Empty;
                    r.StartX = root.TryGetProperty("startPointX", out e) ? e.GetDouble() : 0;
                    r.StartY = root.TryGetProperty("startPointY", out e) ? e.GetDouble() : 0;
                    r.StartZ = root.TryGetProperty("startPointZ", out e) ? e.GetDouble() : 0;
                    return r;
                }
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is FormatException)
            {
                throw new GameException("PARAM_INVALID", "cpgResult");
            }
        }

        /// <summary>
        /// The record of a reported battle: both sides (the defender a player or a name), the result as the
        /// battle logs read it (given), the stars, the replay and the battle as fought (under an id of its own,
        /// at the start point the report names).
        /// </summary>
        public static Dictionary<string, object> Record(Request request, Dictionary<string, object> battle, Dictionary<string, object> defender,
            string defenderName, int defenderLevel, int result, Report report)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> record = Obj.New("CampaignRecord");
            record["id"] = request.State.NextId();
            record["attackerId"] = player["id"];
            record["attackerName"] = player["name"];
            record["attackerLevel"] = (int)Obj.GetDouble(player, "level");
            record["attackerAllianceName"] = Obj.GetString(Obj.GetObj(player, "alliance"), "name");
            record["defencerId"] = defender == null ? 0.0 : Obj.GetDouble(defender, "id");
            record["defencerName"] = defender == null ? defenderName : Obj.GetString(defender, "name");
            record["defencerLevel"] = defender == null ? defenderLevel : (int)Obj.GetDouble(defender, "level");
            record["defencerAllianceName"] = Obj.GetString(Obj.GetObj(defender, "alliance"), "name");
            record["createDate"] = request.Now;
            record["result"] = result;
            record["campaignRank"] = report.Rank;
            record["battleOrderXml"] = report.BattleOrder;
            record["revengeAble"] = false;
            Dictionary<string, object> campaign = Obj.GetObj(battle, "campaign");
            campaign["id"] = request.State.NextId();
            campaign["startPointX"] = report.StartX;
            campaign["startPointY"] = report.StartY;
            campaign["startPointZ"] = report.StartZ;
            record["campaign"] = campaign;
            return record;
        }

        /// <summary>Logs a record in a player's battle log (a mail from the other side) and keeps it for replay.</summary>
        public static void Log(Request request, Dictionary<string, object> owner, string logKey, Dictionary<string, object> record, bool fromAttacker)
        {
            Dictionary<string, object> mail = Social.NewMail(request, Social.CategoryRecord, 0, (string)(fromAttacker ? record["attackerName"] : record["defencerName"]), "", "");
            mail["senderLevel"] = fromAttacker ? record["attackerLevel"] : record["defencerLevel"];
            mail["campaignRecord"] = record;
            Obj.GetList(owner, logKey).Add(mail);
            Obj.GetList(owner, "campaignRecordList").Add(record);
        }

        /// <summary>Pays a loot table (LootTableAction) to the player; an empty LootResult without one.</summary>
        public static Dictionary<string, object> Loot(Request request, string settings)
        {
            if (string.IsNullOrEmpty(settings)) return Obj.New("LootResult");
            Dictionary<string, object> table = Obj.New("LootTable");
            table["settings"] = settings;
            return LootTableAction.Pay(request, table, 1);
        }
    }
}
