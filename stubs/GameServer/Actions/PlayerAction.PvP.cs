// Part of the game-server stand-in: PlayerAction's plunder and revenge commands.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// PlayerAction (plunder and revenge, see Pvp and RULES_PLUNDER): the player searches a base to plunder
    /// among the other players of the plunder level, those with the nearest cups first (the search goes on to
    /// the next one: free while restFreeSearchTimes lasts, then for nextSearchPrice diamonds, which rises a
    /// step each time); a plunder spends one of plunderTimes (more are bought at buyPlunderTimesPrice,
    /// buyPlunderTimesLimit times). The defender's gasPlunderAble and crystalPlunderAble (a share of its gas
    /// and crystal, capped) can be robbed; cupWin and cupLose are the cups a won or lost plunder moves between
    /// the two. A revenge is a plunder of the attacker of a battle log of the player (revengeAble, once).
    /// </summary>
    public partial class PlayerAction
    {
        /// <summary>
        /// viewPlunderAblePlayer(searchForNext): the base to plunder (the one found before, or with
        /// searchForNext the next one, at the search's cost; TOKEN_NOT_ENOUGH), then the player's search values.
        /// PLUNDER_NO_TARGET when nobody can be plundered.
        /// </summary>
        public object[] viewPlunderAblePlayer(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> rules = request.State.Config("RULES_PLUNDER");
            Pvp.NeedLevel(player, Pvp.PlunderLevel);
            Social.Begin(request);
            int cup = Obj.GetInt(player, "plunderCup");
            List<Account> targets = Pvp.Others(request, Pvp.PlunderLevel)
                .OrderBy(a => Math.Abs(Obj.GetInt(a.Player, "plunderCup") - cup)).ThenBy(a => Obj.GetDouble(a.Player, "id")).ToList();
            if (targets.Count == 0) throw new GameException("PLUNDER_NO_TARGET");
            int index = targets.FindIndex(a => Obj.GetDouble(a.Player, "id") == Obj.GetDouble(player, "plunderTargetId"));
            if (index < 0 || request.GetBool("searchForNext"))
            {
                if (index >= 0)
                {
                    if (Obj.GetInt(player, "restFreeSearchTimes") > 0)
                    {
                        player["restFreeSearchTimes"] = Obj.GetInt(player, "restFreeSearchTimes") - 1;
                    }
                    else
                    {
                        int price = Obj.GetInt(player, "nextSearchPrice");
                        if (Obj.GetInt(player, "token") < price) throw new GameException("TOKEN_NOT_ENOUGH", price.ToString());
                        player["token"] = Obj.GetInt(player, "token") - price;
                        player["searchPrice"] = price + Obj.GetInt(rules, "searchPriceStep");
                    }
                }
                index = (index + 1) % targets.Count;
                player["plunderTargetId"] = Obj.GetDouble(targets[index].Player, "id");
            }
            player["nextSearchPrice"] = Obj.GetInt(player, "restFreeSearchTimes") > 0 ? 0
                : Math.Max(Obj.GetInt(rules, "searchPriceStep"), Obj.GetInt(player, "searchPrice"));
            return new object[] { Target(request, targets[index].Player), Campaigns.PlayerPart(player, "token", "restFreeSearchTimes", "nextSearchPrice") };
        }

        /// <summary>buyPlunderChance: one more plunder for buyPlunderTimesPrice diamonds. PLUNDER_BUY_LIMIT, TOKEN_NOT_ENOUGH.</summary>
        public object[] buyPlunderChance(Request request)
        {
            return BuyChance(request, "Plunder", "PLUNDER_BUY_LIMIT");
        }

        /// <summary>
        /// casPlunderCampaign(mechIds, soldierConfigLabels, defencerId, commandShipId?): plunders the base found
        /// by the search (PLUNDER_TARGET_INVALID otherwise), for one of plunderTimes (PLUNDER_TIMES_USED_UP).
        /// Answers the battle and the player's plunder values.
        /// </summary>
        public object[] casPlunderCampaign(Request request)
        {
            Dictionary<string, object> player = request.Player;
            double defencerId = request.GetDouble("defencerId");
            if (defencerId != Obj.GetDouble(player, "plunderTargetId")) throw new GameException("PLUNDER_TARGET_INVALID");
            return StartPlunder(request, defencerId, 0);
        }

        /// <summary>
        /// revenge(mechIds, soldierConfigLabels, cpgRecordId, defencerId, commandShipId?): plunders the attacker
        /// of one of the player's defence logs, once (REVENGE_NOT_ABLE), for one of plunderTimes.
        /// </summary>
        public object[] revenge(Request request)
        {
            Dictionary<string, object> record = RevengeRecord(request);
            if (request.GetDouble("defencerId") != Obj.GetDouble(record, "attackerId")) throw new GameException("PLUNDER_TARGET_INVALID");
            return StartPlunder(request, Obj.GetDouble(record, "attackerId"), Obj.GetDouble(record, "id"));
        }

        /// <summary>
        /// viewRevengeTarget(cpgRecordId): the attacker of one of the player's defence logs, as a base to
        /// plunder. CAMPAIGN_RECORD_NOT_FOUND, REVENGE_NOT_ABLE.
        /// </summary>
        public object[] viewRevengeTarget(Request request)
        {
            Dictionary<string, object> record = RevengeRecord(request);
            Social.Begin(request);
            return new object[] { Target(request, Pvp.Account(request.State, Obj.GetDouble(record, "attackerId")).Player) };
        }

        /// <summary>
        /// reportPlunderCampaignResult(defencerId, cpgResult, battleOrderXml, resourceInfos, bssInfos?): the
        /// plunder's end. The gas and crystal robbed (at most what could be robbed, as much as the player's
        /// storage holds) go from the defender to the player; a win (a star or more) moves cupWin cups to the
        /// player, a loss cupLose to the defender. Both battle logs get the record (result: the stars; the
        /// defender may take revenge). Answers the LootResult, the player's values and the record.
        /// </summary>
        public object[] reportPlunderCampaignResult(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> battle = Pvp.Started(player, "plunder");
            if (request.GetDouble("defencerId") != Obj.GetDouble(battle, "defencerId")) throw new GameException("PLUNDER_TARGET_INVALID");
            Pvp.Report report = Pvp.ParseReport(request);
            Dictionary<string, object> defender = Pvp.Account(request.State, Obj.GetDouble(battle, "defencerId")).Player;

            int gas = Math.Min(Math.Min(report.RobbedGas, Obj.GetInt(battle, "gasAble")), Obj.GetInt(defender, "gas"));
            int crystal = Math.Min(Math.Min(report.RobbedCrystal, Obj.GetInt(battle, "crystalAble")), Obj.GetInt(defender, "crystal"));
            gas = Math.Max(0, Math.Min(gas, Obj.GetInt(player, "gasCapacity") - Obj.GetInt(player, "gas")));
            crystal = Math.Max(0, Math.Min(crystal, Obj.GetInt(player, "crystalCapacity") - Obj.GetInt(player, "crystal")));
            defender["gas"] = Obj.GetInt(defender, "gas") - gas;
            defender["crystal"] = Obj.GetInt(defender, "crystal") - crystal;
            player["gas"] = Obj.GetInt(player, "gas") + gas;
            player["crystal"] = Obj.GetInt(player, "crystal") + crystal;
            int cups = report.Rank > 0 ? Obj.GetInt(battle, "cupWin") : -Obj.GetInt(battle, "cupLose");
            cups = Math.Max(cups, -Obj.GetInt(player, "plunderCup"));
            cups = Math.Min(cups, Obj.GetInt(defender, "plunderCup"));
            player["plunderCup"] = Obj.GetInt(player, "plunderCup") + cups;
            defender["plunderCup"] = Obj.GetInt(defender, "plunderCup") - cups;
            player["plunderCupChange"] = cups;

            Dictionary<string, object> record = Pvp.Record(request, battle, defender, null, 0, report.Rank, report);
            record["robbedGas"] = gas;
            record["robbedCrystal"] = crystal;
            record["robbedCup"] = cups;
            record["attackerCup"] = player["plunderCup"];
            record["defencerCup"] = defender["plunderCup"];
            record["revengeAble"] = true;
            Pvp.Log(request, player, "attackPlunderMails", record, false);
            Pvp.Log(request, defender, "defencePlunderMails", record, true);
            if (Obj.GetDouble(battle, "revengeRecordId") != 0) player.Remove("plunderTargetId");

            Dictionary<string, object> loot = Obj.New("LootResult");
            loot["gasLoot"] = gas;
            loot["crystalLoot"] = crystal;
            return new object[] { loot, Campaigns.PlayerPart(player, "gas", "crystal", "plunderCup", "plunderCupChange"), record };
        }

        /// <summary>viewPlunderCampaignRecordList: the player with its plunder logs (attack and defence) in mailList.</summary>
        public object[] viewPlunderCampaignRecordList(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> view = Obj.New("Player");
            view["id"] = player["id"];
            view["mailList"] = Obj.GetList(player, "attackPlunderMails").Concat(Obj.GetList(player, "defencePlunderMails")).ToList();
            return new object[] { view };
        }

        /// <summary>
        /// A base to plunder, as the attacker sees it: the defender's base, what can be robbed of it and the
        /// cups at stake.
        /// </summary>
        private static Dictionary<string, object> Target(Request request, Dictionary<string, object> defender)
        {
            Dictionary<string, object> rules = request.State.Config("RULES_PLUNDER");
            int cupDiff = Obj.GetInt(defender, "plunderCup") - Obj.GetInt(request.Player, "plunderCup");
            Dictionary<string, object> view = Pvp.PlayerView(request, defender, true);
            view["gasPlunderAble"] = Robbable(rules, Obj.GetInt(defender, "gas"));
            view["crystalPlunderAble"] = Robbable(rules, Obj.GetInt(defender, "crystal"));
            view["cupWin"] = Cups(rules, cupDiff);
            view["cupLose"] = Cups(rules, -cupDiff);
            return view;
        }

        private static int Robbable(Dictionary<string, object> rules, int amount)
        {
            return Math.Min(Obj.GetInt(rules, "plunderCap"), (int)(amount * Obj.GetDouble(rules, "plunderRate")));
        }

        /// <summary>The cups at stake: the base, and a tenth of the cup difference, within the bounds.</summary>
        private static int Cups(Dictionary<string, object> rules, int cupDiff)
        {
            return Math.Max(Obj.GetInt(rules, "cupMin"), Math.Min(Obj.GetInt(rules, "cupMax"), Obj.GetInt(rules, "cupBase") + cupDiff / 10));
        }

        private static Dictionary<string, object> RevengeRecord(Request request)
        {
            string id = request.Get("cpgRecordId");
            Dictionary<string, object> record = Obj.Items(request.Player, "defencePlunderMails").Select(m => Obj.GetObj(m, "campaignRecord"))
                .FirstOrDefault(r => r != null && ((long)Obj.GetDouble(r, "id")).ToString() == id);
            if (record == null) throw new GameException("CAMPAIGN_RECORD_NOT_FOUND", id);
            if (!Obj.GetBool(record, "revengeAble")) throw new GameException("REVENGE_NOT_ABLE");
            if (Obj.GetDouble(record, "attackerId") == 0)
            {
                Account attacker = request.State.FindAccountByPlayerName(Obj.GetString(record, "attackerName"));
                if (attacker == null || attacker.Player == null) throw new GameException("PLAYER_NOT_FOUND");
                record["attackerId"] = Obj.GetDouble(attacker.Player, "id");
            }
            return record;
        }

        /// <summary>The plunder of a base (a revenge names the record it avenges): one of plunderTimes.</summary>
        private static object[] StartPlunder(Request request, double defencerId, double revengeRecordId)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> rules = request.State.Config("RULES_PLUNDER");
            Pvp.NeedLevel(player, Pvp.PlunderLevel);
            if (Obj.GetInt(player, "plunderTimes") <= 0) throw new GameException("PLUNDER_TIMES_USED_UP");
            Account account = Pvp.Account(request.State, defencerId);
            if (account == null || account == request.Account) throw new GameException("PLUNDER_TARGET_INVALID");
            Dictionary<string, object> defender = account.Player;
            int gasAble = Robbable(rules, Obj.GetInt(defender, "gas"));
            int crystalAble = Robbable(rules, Obj.GetInt(defender, "crystal"));
            Dictionary<string, object> campaign = Pvp.Battle(request, "CPG_PVP_PLUNDER", request.Get("mechIds"), request.Get("soldierConfigLabels"),
                Obj.GetString(defender, "name"), Pvp.BaseUnits(request.State, defender, request.Now, gasAble, crystalAble));

            player["plunderTimes"] = Obj.GetInt(player, "plunderTimes") - 1;
            if (revengeRecordId != 0)
            {
                Dictionary<string, object> record = RevengeRecord(request);
                record["revengeAble"] = false;
            }
            int cupDiff = Obj.GetInt(defender, "plunderCup") - Obj.GetInt(player, "plunderCup");
            Pvp.Start(player, "plunder", campaign, new Dictionary<string, object>
            {
                { "defencerId", defencerId }, { "gasAble", gasAble }, { "crystalAble", crystalAble },
                { "cupWin", Cups(rules, cupDiff) }, { "cupLose", Cups(rules, -cupDiff) }, { "revengeRecordId", revengeRecordId }
            });
            return new object[] { campaign, Campaigns.PlayerPart(player, "plunderTimes") };
        }
    }
}
