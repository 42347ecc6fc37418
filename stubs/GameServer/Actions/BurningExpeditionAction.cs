// Part of the game-server stand-in: the commands of the client's BurningExpeditionAction (the expedition).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    /// <summary>
    /// BurningExpeditionAction: the expedition (see Pvp and RULES_EXPEDITION), 15 stages fought in order, each
    /// against the army of another player (the rules' players in turn, its mechs' hp a step higher a stage).
    /// Neither side heals: the hp a battle leaves to the player's mechs (mechInfos) and to the opponent's
    /// (opponInfos) is where the next battle starts (a mech at 0 hp is out; the player's mechs must have the
    /// expedition's mech level). A won stage (lastPass) opens its chest, and the next stage opens once it is
    /// taken (lastTakePrize): expedition tokens (more each stage) and diamonds. A reset (restResettingTimes a
    /// day) starts again from the first stage with new opponents and healed mechs.
    /// <para>Kept per player: burningExpedition (lastPass, lastTakePrize, opponInfos: {"mechId": {"restHp": hp}}
    /// of the next stage's opponent), and, server-only, expeditionStages (each stage's opponent and its mechs
    /// as battle units), expeditionHp (the player's mechs' hp by id) and expeditionDay.</para>
    /// </summary>
    public class BurningExpeditionAction : ActionHandler
    {
        /// <summary>GameConfiguration.mechJoinburningExpeditionLevelLimit.</summary>
        private const int MechLevel = 10;

        /// <summary>viewBurningExpeditionData: the player's expedition and its mechs' hp.</summary>
        public object[] viewBurningExpeditionData(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Pvp.NeedLevel(player, Pvp.ExpeditionLevel);
            Data(request);
            return new object[] { Campaigns.PlayerPart(player, "burningExpedition", "mechs") };
        }

        /// <summary>
        /// viewOpponInfo(order): the opponent of a stage (its army), and the expedition with, for the next
        /// stage, the opponent's battle team and its hp.
        /// </summary>
        public object[] viewOpponInfo(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Social.Begin(request);
            Dictionary<string, object> data = Data(request);
            Dictionary<string, object> stage = Stage(request, request.GetInt("order"));
            Dictionary<string, object> opponent = Pvp.Account(request.State, Obj.GetDouble(stage, "opponentId")).Player;
            Dictionary<string, object> view = Pvp.PlayerView(request, opponent, false);
            Dictionary<string, object> army = Obj.New("Army");
            army["id"] = request.State.NextId();
            army["mechList"] = Obj.Items(stage, "mechs").Select(m => (object)Pvp.UnitView(request.State, m)).ToList();
            view["defArmy"] = army;
            if (request.GetInt("order") == Obj.GetInt(data, "lastPass") + 1)
            {
                Dictionary<string, object> team = Obj.New("BattleTeam");
                team["teamLabel"] = "ENEMY";
                team["name"] = opponent["name"];
                team["side"] = 1;
                team["staticFlag"] = true;
                team["battleMechList"] = Obj.DeepCopy(stage["mechs"]);
                data["curOpponBattleTeam"] = team;
            }
            return new object[] { view, data };
        }

        /// <summary>
        /// challengeOpponent(mechIds, battleShipId?, order): fights the next stage (BE_STAGE_NOT_OPEN otherwise,
        /// or while the last stage's chest waits) with mechs of the expedition's level that are not out
        /// (BE_MECH_NOT_ABLE), each at its hp, against the opponent's mechs still standing, at theirs.
        /// </summary>
        public object[] challengeOpponent(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> data = Data(request);
            int order = request.GetInt("order");
            if (order != Obj.GetInt(data, "lastPass") + 1 || order != Obj.GetInt(data, "lastTakePrize") + 1 || order >= Stages(request))
                throw new GameException("BE_STAGE_NOT_OPEN", order.ToString(CultureInfo.InvariantCulture));
            Dictionary<string, object> hp = Obj.GetObj(player, "expeditionHp");
            string mechIds = request.Get("mechIds", "");
            foreach (string id in mechIds.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                Dictionary<string, object> mech = Obj.Items(player, "mechs").FirstOrDefault(m => ((long)Obj.GetDouble(m, "id")).ToString(CultureInfo.InvariantCulture) == id.Trim());
                if (mech != null && (Obj.GetInt(mech, "level") < MechLevel || (hp.ContainsKey(id.Trim()) && Obj.GetDouble(hp, id.Trim()) <= 0)))
                    throw new GameException("BE_MECH_NOT_ABLE", id);
            }
            Dictionary<string, object> opponInfos = Infos(Obj.GetString(data, "opponInfos"));
            List<object> enemies = new List<object>();
            foreach (Dictionary<string, object> mech in Obj.Items(Stage(request, order), "mechs"))
            {
                string id = ((long)Obj.GetDouble(mech, "mechId")).ToString(CultureInfo.InvariantCulture);
                double rest = opponInfos.Count == 0 ? Obj.GetDouble(mech, "maxHp") : opponInfos.ContainsKey(id) ? Obj.GetDouble(opponInfos, id) : 0;
                if (rest <= 0) continue;
                Dictionary<string, object> unit = (Dictionary<string, object>)Obj.DeepCopy(mech);
                SetHp(unit, rest);
                enemies.Add(unit);
            }
            Dictionary<string, object> stageOpponent = Pvp.Account(request.State, Obj.GetDouble(Stage(request, order), "opponentId")).Player;
            Dictionary<string, object> campaign = Pvp.Battle(request, "CPG_PVP_EXPEDITION", mechIds, null,
                Obj.GetString(stageOpponent, "name"), new Dictionary<string, object> { { "battleMechList", enemies } });
            foreach (Dictionary<string, object> team in Obj.Items(campaign, "battleTeamList").Where(t => !Obj.GetBool(t, "staticFlag")))
                foreach (Dictionary<string, object> unit in Obj.Items(team, "battleMechList"))
                {
                    string id = ((long)Obj.GetDouble(unit, "mechId")).ToString(CultureInfo.InvariantCulture);
                    if (hp.ContainsKey(id)) SetHp(unit, Obj.GetDouble(hp, id));
                }
            Pvp.Start(player, "expedition", campaign, new Dictionary<string, object> { { "order", order }, { "mechIds", mechIds } });
            return new object[] { campaign };
        }

        /// <summary>
        /// reportChallengeResult(order, cpgResult, mechInfos, opponInfos): the stage's end. The hp left to the
        /// player's mechs of the battle and to the opponent's is kept (those left out have none left); a win
        /// passes the stage (the next opponent starts unhurt). Answers the LootResult (the chest is the
        /// stage's reward), the expedition, the player's mechs and the record.
        /// </summary>
        public object[] reportChallengeResult(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> battle = Pvp.Started(player, "expedition");
            int order = request.GetInt("order");
            if (order != Obj.GetInt(battle, "order")) throw new GameException("BE_STAGE_NOT_OPEN", order.ToString(CultureInfo.InvariantCulture));
            Pvp.Report report = Pvp.ParseReport(request);
            Dictionary<string, object> data = Data(request);
            Dictionary<string, object> mechInfos = Infos(request.Get("mechInfos"));
            Dictionary<string, object> hp = Obj.GetObj(player, "expeditionHp");
            foreach (string id in Obj.GetString(battle, "mechIds").Split(',', StringSplitOptions.RemoveEmptyEntries))
                hp[id.Trim()] = mechInfos.ContainsKey(id.Trim()) ? Obj.GetDouble(mechInfos, id.Trim()) : 0.0;
            Dictionary<string, object> stage = Stage(request, order);
            if (report.Won)
            {
                data["lastPass"] = order;
                data["opponInfos"] = "{}";
            }
            else
            {
                Dictionary<string, object> opponInfos = Infos(request.Get("opponInfos"));
                Dictionary<string, object> kept = new Dictionary<string, object>();
                foreach (Dictionary<string, object> mech in Obj.Items(stage, "mechs"))
                {
                    string id = ((long)Obj.GetDouble(mech, "mechId")).ToString(CultureInfo.InvariantCulture);
                    kept[id] = new Dictionary<string, object> { { "restHp", opponInfos.ContainsKey(id) ? Obj.GetDouble(opponInfos, id) : 0.0 } };
                }
                data["opponInfos"] = JsonSerializer.Serialize(kept);
            }
            Dictionary<string, object> opponent = Pvp.Account(request.State, Obj.GetDouble(stage, "opponentId")).Player;
            Dictionary<string, object> record = Pvp.Record(request, battle, opponent, null, 0, report.Won ? Pvp.ResultWin : Pvp.ResultLose, report);
            Obj.GetList(player, "campaignRecordList").Add(record);
            Data(request);
            return new object[] { Obj.New("LootResult"), data, Campaigns.PlayerPart(player, "mechs"), record };
        }

        /// <summary>
        /// takeBEPrizeByOrder(order): the chest of the stage passed last (BE_PRIZE_NOT_ABLE otherwise).
        /// Answers the LootResult, the expedition and the player.
        /// </summary>
        public object[] takeBEPrizeByOrder(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> rules = request.State.Config("RULES_EXPEDITION");
            Dictionary<string, object> data = Data(request);
            int order = request.GetInt("order");
            if (order != Obj.GetInt(data, "lastPass") || order != Obj.GetInt(data, "lastTakePrize") + 1)
                throw new GameException("BE_PRIZE_NOT_ABLE", order.ToString(CultureInfo.InvariantCulture));
            int tokens = Obj.GetInt(rules, "chestToken") + Obj.GetInt(rules, "chestTokenStep") * order;
            Dictionary<string, object> loot = Pvp.Loot(request, "<root><group><rule type=\"MONEY\"><item type=\"DUEL_EXPEDITION_TOWER\" amount=\""
                + tokens.ToString(CultureInfo.InvariantCulture) + "\"/></rule><rule type=\"MONEY\"><item type=\"TOKEN\" amount=\""
                + Obj.GetInt(rules, "chestGems").ToString(CultureInfo.InvariantCulture) + "\"/></rule></group></root>");
            data["lastTakePrize"] = order;
            return new object[] { loot, data, Campaigns.PlayerPart(player, "burningExpeditionToken", "token") };
        }

        /// <summary>
        /// resettingBuringExpedition: starts again from the first stage, with new opponents and the player's
        /// mechs healed, once of the day's restResettingTimes (BE_RESET_USED_UP). Answers the expedition and the
        /// player's mechs.
        /// </summary>
        public object[] resettingBuringExpedition(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> data = Data(request);
            if (Obj.GetInt(data, "restResettingTimes") <= 0) throw new GameException("BE_RESET_USED_UP");
            data["restResettingTimes"] = Obj.GetInt(data, "restResettingTimes") - 1;
            NewRun(request, data);
            Data(request);
            return new object[] { data, Campaigns.PlayerPart(player, "mechs") };
        }

        // ---------------------------------------------------------------- state

        private static int Stages(Request request)
        {
            return Obj.GetInt(request.State.Config("RULES_EXPEDITION"), "stages");
        }

        /// <summary>
        /// The player's expedition (made on first use, resets renewed on a new day), its mechs' restHp set to
        /// the expedition's.
        /// </summary>
        internal static Dictionary<string, object> Data(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> data = Obj.GetObj(player, "burningExpedition");
            if (data == null)
            {
                data = Obj.New("BurningExpedition");
                data["id"] = request.State.NextId();
                player["burningExpedition"] = data;
                NewRun(request, data);
            }
            long day = (long)(request.Now / (24 * 3600 * 1000.0));
            if (Obj.GetDouble(player, "expeditionDay") != day)
            {
                player["expeditionDay"] = (double)day;
                data["restResettingTimes"] = Obj.GetInt(request.State.Config("RULES_EXPEDITION"), "resetLimit");
            }
            Armory.Derive(request.State, player);
            Dictionary<string, object> hp = Obj.GetObj(player, "expeditionHp");
            foreach (Dictionary<string, object> mech in Obj.Items(player, "mechs"))
            {
                string id = ((long)Obj.GetDouble(mech, "id")).ToString(CultureInfo.InvariantCulture);
                if (hp.ContainsKey(id)) mech["restHp"] = Obj.GetDouble(hp, id);
            }
            return data;
        }

        /// <summary>A new run: no stage passed, the opponents of the stages drawn anew, the player's mechs healed.</summary>
        private static void NewRun(Request request, Dictionary<string, object> data)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> rules = request.State.Config("RULES_EXPEDITION");
            data["lastPass"] = -1;
            data["lastTakePrize"] = -1;
            data["opponInfos"] = "{}";
            data["gottenPrizeLabels"] = "";
            data.Remove("curOpponBattleTeam");
            player["expeditionHp"] = new Dictionary<string, object>();
            List<object> names = Obj.GetList(rules, "opponents");
            List<object> stages = new List<object>();
            for (int i = 0; i < Obj.GetInt(rules, "stages"); i++)
            {
                Account account = request.State.FindAccount((string)names[i % names.Count]);
                Dictionary<string, object> opponent = account.Player;
                Armory.Derive(request.State, opponent);
                string ids = string.Join(",", Obj.Items(opponent, "mechs").Where(m => Obj.GetInt(m, "mechType") != Armory.CommandShip)
                    .Select(m => ((long)Obj.GetDouble(m, "id")).ToString(CultureInfo.InvariantCulture)));
                List<object> mechs = Pvp.EnemyMechs(request.State, opponent, ids);
                double rate = 1 + Obj.GetDouble(rules, "hpRateStep") * i;
                foreach (Dictionary<string, object> mech in mechs)
                {
                    mech["maxHp"] = Math.Round(Obj.GetDouble(mech, "maxHp") * rate);
                    SetHp(mech, Obj.GetDouble(mech, "maxHp"), true);
                }
                stages.Add(new Dictionary<string, object> { { "opponentId", Obj.GetDouble(opponent, "id") }, { "mechs", mechs } });
            }
            player["expeditionStages"] = stages;
        }

        private static Dictionary<string, object> Stage(Request request, int order)
        {
            List<object> stages = Obj.GetList(request.Player, "expeditionStages");
            if (order < 0 || order >= stages.Count) throw new GameException("BE_STAGE_NOT_OPEN", order.ToString(CultureInfo.InvariantCulture));
            return (Dictionary<string, object>)stages[order];
        }

        /// <summary>A battle unit's hp to start from (and, with max, its full hp), in its data and its body's.</summary>
        private static void SetHp(Dictionary<string, object> unit, double hp, bool max = false)
        {
            List<Dictionary<string, object>> datas = new List<Dictionary<string, object>> { Obj.GetObj(unit, "battleData") };
            datas.AddRange(Obj.Items(unit, "battleAccessoryList").Select(a => Obj.GetObj(a, "battleData")));
            foreach (Dictionary<string, object> data in datas)
            {
                Dictionary<string, object> basic = Obj.GetObj(data, "m_attr_basic");
                basic["_initHp"] = hp;
                if (max) basic["_hpMax"] = hp;
            }
        }

        /// <summary>A JSON object of hp by mech id ({"id": {"restHp": hp}}) as ids to hp; empty when there is none.</summary>
        private static Dictionary<string, object> Infos(string json)
        {
            Dictionary<string, object> infos = new Dictionary<string, object>();
            if (string.IsNullOrEmpty(json)) return infos;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    {
                        JsonElement e;
                        if (p.Value.ValueKind == JsonValueKind.Object && p.Value.TryGetProperty("restHp", out e)) infos[p.Name] = e.GetDouble();
                    }
                }
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is FormatException)
            {
                throw new GameException("PARAM_INVALID", "infos");
            }
            return infos;
        }
    }
}
