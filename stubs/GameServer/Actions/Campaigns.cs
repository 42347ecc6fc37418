// Part of the game-server stand-in: the campaigns as each player sees them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// The campaign data of campaignConfigs.json and a player's progress in it, shared by
    /// CampaignAction and CampaignBlockAction.
    /// <para>Configs: a block is a CampaignBlock config naming its campaigns by label in "campaigns"
    /// ("timing": true for the timed defence blocks); a campaign is a Campaign config, its elite
    /// difficulty (1) the same with the keys of its "elite" object replaced, and a timed campaign is
    /// open in the UTC hours [from, to) of "openHours". Campaigns and blocks carry their loot table.</para>
    /// <para>The player keeps "campaignProgress" (per "difficulty:label": score, rushTimes,
    /// recoverTimes), "perfectPassPrizes" (labels of the blocks whose prize was taken), the battle
    /// being fought in "campaignBattle", and the records of the reported ones in campaignRecordList.</para>
    /// </summary>
    internal static class Campaigns
    {
        /// <summary>Campaign.type as the client numbers it (CampaignType).</summary>
        public const int TypePveDefend = 5;
        public const int DifficultyNormal = 0, DifficultyElite = 1;
        /// <summary>CampaignRecord.result of a won battle.</summary>
        public const int ResultWin = 1;

        /// <summary>Config keys the client does not get.</summary>
        private static readonly string[] ServerKeys = { "elite", "openHours" };
        /// <summary>Campaign keys only the battle (casCampaign) gets.</summary>
        private static readonly string[] BattleKeys = { "battleTeamList", "randomSeries", "startIndex" };

        /// <summary>The blocks of the map (or the timed ones), by position.</summary>
        public static List<Dictionary<string, object>> Blocks(GameState state, bool timing)
        {
            return state.Configs.Values
                .Where(c => Obj.ClassOf(c) == "CampaignBlock" && Obj.GetBool(c, "timing") == timing)
                .OrderBy(c => Obj.GetInt(c, "position")).ToList();
        }

        public static Dictionary<string, object> Block(GameState state, string cbLabel)
        {
            return state.Config(cbLabel, "CampaignBlock", "CAMPAIGN_BLOCK_NOT_FOUND");
        }

        /// <summary>The block that lists the campaign, or null.</summary>
        public static Dictionary<string, object> BlockOf(GameState state, string cpgLabel)
        {
            return state.Configs.Values.FirstOrDefault(c => Obj.ClassOf(c) == "CampaignBlock" && Obj.GetList(c, "campaigns").Contains(cpgLabel));
        }

        /// <summary>The campaign config of that label at that difficulty.</summary>
        public static Dictionary<string, object> Variant(GameState state, string cpgLabel, int difficulty)
        {
            Dictionary<string, object> config = state.Config(cpgLabel, "Campaign", "CAMPAIGN_NOT_FOUND");
            if (difficulty == DifficultyNormal) return config;
            Dictionary<string, object> elite = Obj.GetObj(config, "elite");
            if (difficulty != DifficultyElite || elite == null)
                throw new GameException("CAMPAIGN_DIFFICULTY_NOT_FOUND", cpgLabel + " " + difficulty);
            Dictionary<string, object> variant = new Dictionary<string, object>(config);
            foreach (KeyValuePair<string, object> pair in elite) variant[pair.Key] = pair.Value;
            return variant;
        }

        public static bool HasVariant(GameState state, string cpgLabel, int difficulty)
        {
            return difficulty == DifficultyNormal || Obj.GetObj(state.Config(cpgLabel), "elite") != null;
        }

        /// <summary>The request's difficulty ("0" normal, "1" elite); normal when it sends none.</summary>
        public static int Difficulty(Request request)
        {
            return request.Parameters.ContainsKey("difficulty") ? request.GetInt("difficulty") : DifficultyNormal;
        }

        /// <summary>The player's progress in a campaign (made on first use).</summary>
        public static Dictionary<string, object> Progress(Dictionary<string, object> player, string cpgLabel, int difficulty)
        {
            Dictionary<string, object> all = Obj.GetObj(player, "campaignProgress");
            if (all == null)
            {
                all = new Dictionary<string, object>();
                player["campaignProgress"] = all;
            }
            string key = difficulty + ":" + cpgLabel;
            Dictionary<string, object> progress = Obj.GetObj(all, key);
            if (progress == null)
            {
                progress = new Dictionary<string, object> { { "score", 0 }, { "rushTimes", 0 }, { "recoverTimes", 0 } };
                all[key] = progress;
            }
            return progress;
        }

        public static int Score(Dictionary<string, object> player, string cpgLabel, int difficulty)
        {
            return Obj.GetInt(Obj.GetObj(Obj.GetObj(player, "campaignProgress"), difficulty + ":" + cpgLabel), "score");
        }

        /// <summary>
        /// A timed campaign can be entered in its open hours; another once the player has its level
        /// and its block's, has passed the campaign before it, and, for elite, has passed its normal one.
        /// </summary>
        public static bool Enterable(Request request, string cpgLabel, int difficulty)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> campaign = Variant(request.State, cpgLabel, difficulty);
            object open;
            List<object> hours = campaign.TryGetValue("openHours", out open) ? open as List<object> : null;
            if (hours != null)
            {
                double hour = request.Now / 3600000.0 % 24;
                return hour >= Convert.ToDouble(hours[0], CultureInfo.InvariantCulture) && hour < Convert.ToDouble(hours[1], CultureInfo.InvariantCulture);
            }
            double level = Obj.GetDouble(player, "level");
            Dictionary<string, object> block = BlockOf(request.State, cpgLabel);
            if (level < Obj.GetInt(campaign, "levelLowerLimit") || (block != null && level < Obj.GetInt(block, "levelLimit")))
                return false;
            string pre = Obj.GetString(campaign, "preCampaign");
            if (!string.IsNullOrEmpty(pre) && Score(player, pre, difficulty) == 0) return false;
            return difficulty == DifficultyNormal || Score(player, cpgLabel, DifficultyNormal) > 0;
        }

        /// <summary>
        /// The Campaign the client gets: the config at that difficulty with the player's score, rush
        /// and recover counts, whether it can be entered and swept (VIP 3 or three stars); the battle
        /// teams and the random series only for a battle.
        /// </summary>
        public static Dictionary<string, object> View(Request request, string cpgLabel, int difficulty, bool battle = false)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> campaign = Obj.New("Campaign");
            foreach (KeyValuePair<string, object> pair in Variant(request.State, cpgLabel, difficulty))
            {
                if (ServerKeys.Contains(pair.Key) || (!battle && BattleKeys.Contains(pair.Key))) continue;
                campaign[pair.Key] = Obj.DeepCopy(pair.Value);
            }
            Dictionary<string, object> progress = Progress(player, cpgLabel, difficulty);
            Dictionary<string, object> block = BlockOf(request.State, cpgLabel);
            campaign["difficulty"] = difficulty;
            campaign["campaignBlockIndex"] = Obj.GetInt(block, "position");
            campaign["score"] = Obj.GetInt(progress, "score");
            campaign["rushTimes"] = Obj.GetInt(progress, "rushTimes");
            campaign["recoverTimes"] = Obj.GetInt(progress, "recoverTimes");
            campaign["enterable"] = Enterable(request, cpgLabel, difficulty);
            campaign["sweepAble"] = Obj.GetInt(player, "vipLevel") >= 3 || Obj.GetInt(progress, "score") >= 3;
            return campaign;
        }

        /// <summary>
        /// The CampaignBlock the client gets: its campaigns at that difficulty (those that have it),
        /// its prize's loot table, whether the prize was taken, and the three stars of each of its
        /// campaigns that the prize asks for.
        /// </summary>
        public static Dictionary<string, object> BlockView(Request request, Dictionary<string, object> config, int difficulty)
        {
            Dictionary<string, object> block = BlockSummary(config);
            string label = Obj.GetString(config, "label");
            List<object> campaigns = new List<object>();
            List<object> requirements = new List<object>();
            foreach (string cpgLabel in Obj.GetList(config, "campaigns"))
            {
                if (HasVariant(request.State, cpgLabel, difficulty)) campaigns.Add(View(request, cpgLabel, difficulty));
                Dictionary<string, object> req = Obj.New("CampaignGoalReq");
                req["cpgLabel"] = cpgLabel;
                req["cpgBlockIndex"] = Obj.GetInt(config, "position");
                req["value"] = 3.0;
                req["currentValue"] = (double)Score(request.Player, cpgLabel, DifficultyNormal);
                req["satisfied"] = Score(request.Player, cpgLabel, DifficultyNormal) >= 3;
                requirements.Add(req);
            }
            block["campaignList"] = campaigns;
            block["requirementList"] = requirements;
            block["lootTable"] = Obj.DeepCopy(Obj.GetObj(config, "lootTable"));
            block["prizeGotten"] = Obj.GetList(request.Player, "perfectPassPrizes").Contains(label);
            return block;
        }

        /// <summary>A block's label, name, position and level limit.</summary>
        public static Dictionary<string, object> BlockSummary(Dictionary<string, object> config)
        {
            Dictionary<string, object> block = Obj.New("CampaignBlock");
            foreach (string key in new[] { "label", "name", "position", "levelLimit" })
                block[key] = config[key];
            return block;
        }

        /// <summary>A new battle unit of that class, with its effects (none).</summary>
        public static Dictionary<string, object> Unit(string className)
        {
            Dictionary<string, object> unit = Obj.New(className);
            unit["effects"] = new List<object>();
            return unit;
        }

        /// <summary>A Player with only its id and the named values, to update the client's in place.</summary>
        public static Dictionary<string, object> PlayerPart(Dictionary<string, object> player, params string[] keys)
        {
            Dictionary<string, object> part = Obj.New("Player");
            part["id"] = player["id"];
            foreach (string key in keys) part[key] = player[key];
            return part;
        }

        /// <summary>The player values that campaign loot changes (see LootTableAction).</summary>
        public static readonly string[] LootKeys = { "money", "token", "gas", "crystal", "sweepTicket", "stamina", "exp", "level", "expCurrLevel" };

        /// <summary>Pays a campaign's or block's loot table to the player (an empty LootResult when it has none).</summary>
        public static Dictionary<string, object> Loot(Request request, Dictionary<string, object> config)
        {
            Dictionary<string, object> table = Obj.GetObj(config, "lootTable");
            return table == null ? Obj.New("LootResult") : LootTableAction.Pay(request, table, 1);
        }
    }
}
