// Part of the game-server stand-in: the commands of the client's CampaignAction.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    /// <summary>
    /// CampaignAction: view a campaign, start its battle (the client fights it) and take its reported
    /// result, sweep a passed one, buy back its rush count, explore. See <see cref="Campaigns"/>.
    /// </summary>
    public class CampaignAction : ActionHandler
    {
        /// <summary>viewCampaignList(): the normal campaigns of the map the player can enter.</summary>
        public object[] viewCampaignList(Request request)
        {
            List<object> list = new List<object>();
            foreach (Dictionary<string, object> block in Campaigns.Blocks(request.State, false))
            {
                foreach (string label in Obj.GetList(block, "campaigns"))
                {
                    if (Campaigns.Enterable(request, label, Campaigns.DifficultyNormal))
                        list.Add(Campaigns.View(request, label, Campaigns.DifficultyNormal));
                }
            }
            return list.ToArray();
        }

        /// <summary>viewCampaign(cpgLabel, difficulty?): the campaign with the player's progress.</summary>
        public object[] viewCampaign(Request request)
        {
            return new object[] { Campaigns.View(request, request.Get("cpgLabel"), Campaigns.Difficulty(request)) };
        }

        /// <summary>
        /// casCampaign(cpgLabel, mechIds?, soldierConfigLabels, difficulty, commandShipId?): starts the
        /// battle of an enterable campaign. It costs its stamina, one of its rushes (when it has a rush
        /// limit) and, for a timed defence, one of the day's defences. Answers the Campaign with its
        /// battle teams, the player's team holding the chosen mechs and soldiers, then the Player.
        /// </summary>
        public object[] casCampaign(Request request)
        {
            Dictionary<string, object> player = request.Player;
            string label = request.Get("cpgLabel");
            int difficulty = Campaigns.Difficulty(request);
            Dictionary<string, object> config = Campaigns.Variant(request.State, label, difficulty);
            Dictionary<string, object> progress = Campaigns.Progress(player, label, difficulty);
            bool defence = Obj.GetInt(config, "type") == Campaigns.TypePveDefend;
            int rushLimit = Obj.GetInt(config, "rushLimit");
            int cost = Obj.GetInt(config, "staminaCost");

            if (!Campaigns.Enterable(request, label, difficulty)) throw new GameException("CAMPAIGN_NOT_ENTERABLE", label);
            if (rushLimit > 0 && Obj.GetInt(progress, "rushTimes") >= rushLimit) throw new GameException("CAMPAIGN_RUSH_LIMIT", label);
            if (defence && Obj.GetInt(player, "restDefCampaignTimes") <= 0) throw new GameException("DEFEND_CAMPAIGN_TIMES_USED_UP");
            if (Obj.GetInt(player, "stamina") < cost) throw new GameException("STAMINA_NOT_ENOUGH", cost.ToString());
            List<object> mechs = ChosenMechs(request.State, player, request.Get("mechIds", string.Empty));
            List<object> soldiers = ChosenSoldiers(request.State, player, request.Get("soldierConfigLabels"));

            player["stamina"] = Obj.GetInt(player, "stamina") - cost;
            if (rushLimit > 0) progress["rushTimes"] = Obj.GetInt(progress, "rushTimes") + 1;
            if (defence) player["restDefCampaignTimes"] = Obj.GetInt(player, "restDefCampaignTimes") - 1;

            Dictionary<string, object> campaign = Campaigns.View(request, label, difficulty, true);
            foreach (Dictionary<string, object> team in Obj.Items(campaign, "battleTeamList"))
            {
                if (Obj.GetBool(team, "staticFlag")) continue;
                team["name"] = player["name"];
                team["intColor"] = player["intColor"];
                if (mechs.Count > 0) team["battleMechList"] = mechs;
                if (soldiers.Count > 0) team["battleSoldierList"] = soldiers;
            }
            player["campaignBattle"] = campaign;
            return new object[] { campaign, Campaigns.PlayerPart(player, "stamina", "restDefCampaignTimes") };
        }

        /// <summary>
        /// reportCampaignResult(cpgLabel, cpgResult, difficulty, bssInfos?): the result of the battle
        /// started last (at the difficulty it was started at), as JSON {result, rank, battleOrder}. A
        /// win (result 1) keeps the better score (rank, the stars, at least 1) and gives the campaign's
        /// loot; passing every campaign of a map block passes the block. The battle is recorded (result, rank, replay) for viewCampaignRecord.
        /// Answers the LootResult (empty on a loss), the Campaign, the Player and the CampaignRecord.
        /// </summary>
        public object[] reportCampaignResult(Request request)
        {
            Dictionary<string, object> player = request.Player;
            string label = request.Get("cpgLabel");
            Dictionary<string, object> battle = StartedBattle(player, label);
            int difficulty = Obj.GetInt(battle, "difficulty");
            int result, rank;
            string battleOrder;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(request.Get("cpgResult")))
                {
                    JsonElement e;
                    result = doc.RootElement.TryGetProperty("result", out e) ? e.GetInt32() : 0;
                    rank = doc.RootElement.TryGetProperty("rank", out e) ? e.GetInt32() : 0;
                    battleOrder = doc.RootElement.TryGetProperty("battleOrder", out e) ? e.GetString() : string.Empty;
                }
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is FormatException)
            {
                throw new GameException("PARAM_INVALID", "cpgResult");
            }
            player.Remove("campaignBattle");

            Dictionary<string, object> config = Campaigns.Variant(request.State, label, difficulty);
            Dictionary<string, object> loot = Obj.New("LootResult");
            int stars = result == Campaigns.ResultWin ? Math.Max(1, Math.Min(rank, Obj.GetInt(config, "maxScore"))) : 0;
            if (stars > 0)
            {
                Dictionary<string, object> progress = Campaigns.Progress(player, label, difficulty);
                progress["score"] = Math.Max(Obj.GetInt(progress, "score"), stars);
                loot = Campaigns.Loot(request, config);
                PassBlock(request, label, difficulty);
            }

            Dictionary<string, object> record = Obj.New("CampaignRecord");
            record["id"] = request.State.NextId();
            record["attackerId"] = player["id"];
            record["attackerName"] = player["name"];
            record["attackerLevel"] = (int)Obj.GetDouble(player, "level");
            record["defencerName"] = Obj.GetString(config, "templeteName");
            record["createDate"] = request.Now;
            record["result"] = result;
            record["campaignRank"] = stars;
            record["battleOrderXml"] = battleOrder;
            // The record keeps the battle as fought under an id of its own, apart from the live campaign.
            battle["id"] = request.State.NextId();
            record["campaign"] = battle;
            Obj.GetList(player, "campaignRecordList").Add(record);

            return new object[]
            {
                loot, Campaigns.View(request, label, difficulty),
                Campaigns.PlayerPart(player, Campaigns.LootKeys.Concat(new[] { "lastPassCpgBlock", "lastPassEliteCpgBlock" }).ToArray()),
                record
            };
        }

        /// <summary>
        /// sweepCampaign(cpgLabel, sweepTimes, difficulty, payForSweep): wins a passed campaign again
        /// without a fight, sweepTimes times, when it may be swept (VIP 3 or three stars) and its rush
        /// limit allows. Each costs its stamina and a sweep ticket (with payForSweep a missing ticket
        /// costs a diamond) and gives its loot. Answers a LootResult a sweep, the Campaign, the Player.
        /// </summary>
        public object[] sweepCampaign(Request request)
        {
            Dictionary<string, object> player = request.Player;
            string label = request.Get("cpgLabel");
            int times = request.GetInt("sweepTimes");
            int difficulty = Campaigns.Difficulty(request);
            bool pay = request.Parameters.ContainsKey("payForSweep") && request.GetBool("payForSweep");
            Dictionary<string, object> config = Campaigns.Variant(request.State, label, difficulty);
            Dictionary<string, object> progress = Campaigns.Progress(player, label, difficulty);
            int rushLimit = Obj.GetInt(config, "rushLimit");
            int cost = Obj.GetInt(config, "staminaCost") * times;
            int missing = Math.Max(0, times - Obj.GetInt(player, "sweepTicket"));

            if (times <= 0) throw new GameException("PARAM_INVALID", "sweepTimes");
            if (Obj.GetInt(progress, "score") <= 0) throw new GameException("CAMPAIGN_NOT_PASSED", label);
            if (!Obj.GetBool(Campaigns.View(request, label, difficulty), "sweepAble")) throw new GameException("CAMPAIGN_SWEEP_NOT_ALLOWED", label);
            if (rushLimit == 0 || (rushLimit > 0 && Obj.GetInt(progress, "rushTimes") + times > rushLimit))
                throw new GameException("CAMPAIGN_RUSH_LIMIT", label);
            if (Obj.GetInt(player, "stamina") < cost) throw new GameException("STAMINA_NOT_ENOUGH", cost.ToString());
            if (missing > 0 && !pay) throw new GameException("SWEEP_TICKET_NOT_ENOUGH", missing.ToString());
            if (Obj.GetInt(player, "token") < missing) throw new GameException("TOKEN_NOT_ENOUGH", missing.ToString());

            player["stamina"] = Obj.GetInt(player, "stamina") - cost;
            player["sweepTicket"] = Obj.GetInt(player, "sweepTicket") - (times - missing);
            player["token"] = Obj.GetInt(player, "token") - missing;
            if (rushLimit > 0) progress["rushTimes"] = Obj.GetInt(progress, "rushTimes") + times;
            List<object> reply = new List<object>();
            for (int i = 0; i < times; i++) reply.Add(Campaigns.Loot(request, config));
            reply.Add(Campaigns.View(request, label, difficulty));
            reply.Add(Campaigns.PlayerPart(player, Campaigns.LootKeys));
            return reply.ToArray();
        }

        /// <summary>quitCampaign(cpgLabel): gives up the battle started last (what it cost stays spent).</summary>
        public object[] quitCampaign(Request request)
        {
            string label = request.Get("cpgLabel");
            Dictionary<string, object> battle = StartedBattle(request.Player, label);
            request.Player.Remove("campaignBattle");
            return new object[] { Campaigns.View(request, label, Obj.GetInt(battle, "difficulty")) };
        }

        /// <summary>
        /// recoverCampaign(cpgLabel, difficulty?): buys back a campaign's used-up rushes at its
        /// recoverPrice in diamonds, recoverLimit times. Answers the Campaign and the Player.
        /// </summary>
        public object[] recoverCampaign(Request request)
        {
            Dictionary<string, object> player = request.Player;
            string label = request.Get("cpgLabel");
            int difficulty = Campaigns.Difficulty(request);
            Dictionary<string, object> config = Campaigns.Variant(request.State, label, difficulty);
            Dictionary<string, object> progress = Campaigns.Progress(player, label, difficulty);
            int rushLimit = Obj.GetInt(config, "rushLimit");
            int price = Obj.GetInt(config, "recoverPrice");

            if (rushLimit <= 0) throw new GameException("CAMPAIGN_NOT_RECOVERABLE", label);
            if (Obj.GetInt(progress, "rushTimes") < rushLimit) throw new GameException("CAMPAIGN_RUSH_TIMES_LEFT", label);
            if (Obj.GetInt(progress, "recoverTimes") >= Obj.GetInt(config, "recoverLimit")) throw new GameException("CAMPAIGN_RECOVER_LIMIT", label);
            if (Obj.GetInt(player, "token") < price) throw new GameException("TOKEN_NOT_ENOUGH", price.ToString());

            player["token"] = Obj.GetInt(player, "token") - price;
            progress["rushTimes"] = 0;
            progress["recoverTimes"] = Obj.GetInt(progress, "recoverTimes") + 1;
            return new object[] { Campaigns.View(request, label, difficulty), Campaigns.PlayerPart(player, "token") };
        }

        /// <summary>
        /// explore(): spends one of the player's explore chances (exploreTimes) for the loot of
        /// LOOT_EXPLORE. Answers the LootResult and the Player.
        /// </summary>
        public object[] explore(Request request)
        {
            Dictionary<string, object> player = request.Player;
            if (Obj.GetInt(player, "exploreTimes") <= 0) throw new GameException("EXPLORE_TIMES_USED_UP");
            player["exploreTimes"] = Obj.GetInt(player, "exploreTimes") - 1;
            Dictionary<string, object> loot = LootTableAction.Pay(request, LootTableAction.Table(request.State, "LOOT_EXPLORE"), 1);
            return new object[] { loot, Campaigns.PlayerPart(player, Campaigns.LootKeys.Concat(new[] { "exploreTimes" }).ToArray()) };
        }

        /// <summary>The battle the player started last, when it is of that campaign.</summary>
        internal static Dictionary<string, object> StartedBattle(Dictionary<string, object> player, string label)
        {
            Dictionary<string, object> battle = Obj.GetObj(player, "campaignBattle");
            if (battle == null || Obj.GetString(battle, "label") != label) throw new GameException("CAMPAIGN_NOT_STARTED", label);
            return battle;
        }

        /// <summary>Once every campaign of a map block is passed at a difficulty, the block is.</summary>
        private static void PassBlock(Request request, string label, int difficulty)
        {
            Dictionary<string, object> block = Campaigns.BlockOf(request.State, label);
            if (block == null || Obj.GetBool(block, "timing")) return;
            foreach (string cpgLabel in Obj.GetList(block, "campaigns"))
            {
                if (Campaigns.HasVariant(request.State, cpgLabel, difficulty) && Campaigns.Score(request.Player, cpgLabel, difficulty) == 0) return;
            }
            string key = difficulty == Campaigns.DifficultyNormal ? "lastPassCpgBlock" : "lastPassEliteCpgBlock";
            request.Player[key] = Math.Max(Obj.GetInt(request.Player, key), Obj.GetInt(block, "position"));
        }

        /// <summary>
        /// The chosen mechs as BattleMech units built from the player's Mech objects (their derived
        /// values brought up to date; the body, at position 0, carries the mech's battle data); none
        /// when the player has no mechs, so the campaign's own team fights. An id the player's mechs
        /// do not hold is refused.
        /// </summary>
        internal static List<object> ChosenMechs(GameState state, Dictionary<string, object> player, string mechIds)
        {
            List<object> units = new List<object>();
            List<Dictionary<string, object>> owned = Obj.Items(player, "mechs").ToList();
            if (owned.Count == 0) return units;
            Armory.Derive(state, player);
            foreach (string id in mechIds.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                Dictionary<string, object> mech = owned.FirstOrDefault(m => ((long)Obj.GetDouble(m, "id")).ToString() == id.Trim());
                if (mech == null) throw new GameException("MECH_NOT_FOUND", id);
                Dictionary<string, object> unit = Campaigns.Unit("BattleMech");
                unit["mechId"] = Obj.GetDouble(mech, "id");
                foreach (string key in new[] { "name", "level", "color", "strengthen", "maxHp", "generation", "model", "plus", "skillList" })
                {
                    if (mech.ContainsKey(key)) unit[key] = Obj.DeepCopy(mech[key]);
                }
                string prefab = Obj.GetString(mech, "mainBodyPrefab");
                Dictionary<string, object> body = Campaigns.Unit("BattleAccessory");
                body["type"] = 0;
                body["position"] = 0;
                body["prefab"] = prefab;
                body["battleData"] = Obj.DeepCopy(mech["battleData"]);
                unit["prefab"] = prefab;
                unit["battleData"] = Obj.DeepCopy(mech["battleData"]);
                unit["battleAccessoryList"] = new List<object> { body };
                units.Add(unit);
            }
            return units;
        }

        /// <summary>
        /// The chosen soldiers as BattleSoldier units built from the player's Soldier objects (under
        /// "soldiers", by their config's label), at the price and squad size of their config's rules;
        /// none when the player has none, so the campaign's own soldiers are offered. A label the
        /// player has not unlocked is refused.
        /// </summary>
        internal static List<object> ChosenSoldiers(GameState state, Dictionary<string, object> player, string labels)
        {
            List<object> units = new List<object>();
            List<Dictionary<string, object>> owned = player.ContainsKey("soldiers") ? Obj.Items(player, "soldiers").ToList() : new List<Dictionary<string, object>>();
            if (owned.Count == 0) return units;
            foreach (string label in labels.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                Dictionary<string, object> soldier = owned.FirstOrDefault(s => Obj.GetString(Obj.GetObj(s, "config"), "label") == label.Trim());
                if (soldier == null || (soldier.ContainsKey("unlock") && !Obj.GetBool(soldier, "unlock")))
                    throw new GameException("SOLDIER_NOT_UNLOCKED", label);
                Dictionary<string, object> unit = Campaigns.Unit("BattleSoldier");
                unit["prefab"] = Obj.GetString(Obj.GetObj(soldier, "config"), "prefab");
                unit["battleData"] = Obj.DeepCopy(Obj.GetObj(soldier, "battleData"));
                Dictionary<string, object> rules = ManorRules.Rules(state.Config(label.Trim()));
                unit["buildPrice"] = Obj.GetInt(rules, "buildPrice");
                unit["buildCount"] = Obj.GetInt(rules, "buildCount");
                units.Add(unit);
            }
            return units;
        }
    }
}
