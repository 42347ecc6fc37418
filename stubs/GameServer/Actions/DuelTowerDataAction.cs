// Part of the game-server stand-in: the commands of the client's DuelTowerDataAction (the arena).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// DuelTowerDataAction: the arena (see Pvp and RULES_DUEL_TOWER). The players of the arena level hold the
    /// seats of one ladder (the rules' ladder by user name, a newcomer at its end); a player challenges one of
    /// the three seats above (the list changes on replaceOpponents) with mechs against that player's defence
    /// squad (duelTowerDefenceArmy; a player who set none defends with all its mechs), and a win above takes
    /// that seat, the other moving down to the challenger's. A challenge takes one of the day's challengeTimes
    /// (challengeLimit a day, more bought at a rising price, buyLimit a day) and starts a cooldown (recoverCD
    /// seconds, ended at once for a diamond a minute). A win pays the win's duel tower tokens. The seat's daily
    /// reward is its band's duel tower tokens and diamonds.
    /// <para>Kept per player: duelTowerData (seat, ranking, winTotal, challengeTimes...), duelTowerDefenceArmy,
    /// and, server-only, duelTowerBought, duelTowerCdUntil, duelTowerDay, duelTowerShuffle.</para>
    /// </summary>
    public class DuelTowerDataAction : ActionHandler
    {
        private const int Opponents = 3;

        /// <summary>
        /// viewDuelTowerDataList: the player (its arena data and defence squad), then the opponents it may
        /// challenge (their seat, defence squad and fighting capacity).
        /// </summary>
        public object[] viewDuelTowerDataList(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Pvp.NeedLevel(player, Pvp.DuelTowerLevel);
            Social.Begin(request);
            Data(request, player);
            List<object> reply = new List<object> { Campaigns.PlayerPart(player, "duelTowerData", "duelTowerDefenceArmy") };
            reply.AddRange(OpponentList(request));
            return reply.ToArray();
        }

        /// <summary>replaceOpponents: the next opponents of the seats above.</summary>
        public object[] replaceOpponents(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Data(request, player);
            player["duelTowerShuffle"] = Obj.GetInt(player, "duelTowerShuffle") + 1;
            return OpponentList(request).ToArray();
        }

        /// <summary>adjustDefendArmy(mechIds, commandShipId?, superMechId?): the defence squad; answers it. MECH_NOT_FOUND.</summary>
        public object[] adjustDefendArmy(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Data(request, player);
            Dictionary<string, object> army = Obj.GetObj(player, "duelTowerDefenceArmy");
            Pvp.SetArmy(request, army, request.Get("mechIds"));
            return new object[] { army };
        }

        /// <summary>buyChallengeTimes: one more challenge today for priceOfNextChallengeChance diamonds. DUEL_TOWER_BUY_LIMIT, TOKEN_NOT_ENOUGH.</summary>
        public object[] buyChallengeTimes(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> data = Data(request, player);
            int price = Obj.GetInt(data, "priceOfNextChallengeChance");
            if (price < 0) throw new GameException("DUEL_TOWER_BUY_LIMIT");
            if (Obj.GetInt(player, "token") < price) throw new GameException("TOKEN_NOT_ENOUGH", price.ToString());
            player["token"] = Obj.GetInt(player, "token") - price;
            player["duelTowerBought"] = Obj.GetInt(player, "duelTowerBought") + 1;
            data["challengeTimes"] = Obj.GetInt(data, "challengeTimes") + 1;
            return new object[] { Data(request, player), Campaigns.PlayerPart(player, "token") };
        }

        /// <summary>eraseChallengeCD: ends the cooldown for priceOfEraseRecoverCD diamonds. DUEL_TOWER_NO_CD, TOKEN_NOT_ENOUGH.</summary>
        public object[] eraseChallengeCD(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> data = Data(request, player);
            int price = Obj.GetInt(data, "priceOfEraseRecoverCD");
            if (Obj.GetInt(data, "recoverCD") <= 0) throw new GameException("DUEL_TOWER_NO_CD");
            if (Obj.GetInt(player, "token") < price) throw new GameException("TOKEN_NOT_ENOUGH", price.ToString());
            player["token"] = Obj.GetInt(player, "token") - price;
            player["duelTowerCdUntil"] = 0.0;
            return new object[] { Data(request, player), Campaigns.PlayerPart(player, "token") };
        }

        /// <summary>viewDuelTowerRule: the player's arena data with its seat's reward and the next seat's.</summary>
        public object[] viewDuelTowerRule(Request request)
        {
            return new object[] { Data(request, request.Player) };
        }

        /// <summary>viewRankingList: the players of the ladder by seat (the first 100), with their arena data and squads.</summary>
        public object[] viewRankingList(Request request)
        {
            Social.Begin(request);
            return Ladder(request).Take(100).Select(a => (object)View(request, a.Player)).ToArray();
        }

        /// <summary>
        /// casDTCampaign(mechIds, defenceId, commandShipId?, superMechId?, seat): challenges the player on that
        /// seat above (DUEL_TOWER_SEAT_CHANGED when it moved, DUEL_TOWER_OPPONENT_NOT_READY without a squad),
        /// out of cooldown (DUEL_TOWER_IN_CD) and with a challenge left (DUEL_TOWER_CHALLENGE_TIMES_USED_UP).
        /// Answers the battle and the player's arena data.
        /// </summary>
        public object[] casDTCampaign(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> rules = request.State.Config("RULES_DUEL_TOWER");
            Pvp.NeedLevel(player, Pvp.DuelTowerLevel);
            Dictionary<string, object> data = Data(request, player);
            if (Obj.GetInt(data, "challengeTimes") <= 0) throw new GameException("DUEL_TOWER_CHALLENGE_TIMES_USED_UP");
            if (Obj.GetInt(data, "recoverCD") > 0) throw new GameException("DUEL_TOWER_IN_CD");
            Account account = Pvp.Account(request.State, request.GetDouble("defenceId"));
            if (account == null || account == request.Account) throw new GameException("PLAYER_NOT_FOUND");
            Dictionary<string, object> opponent = account.Player;
            Data(request, opponent);
            int seat = Seat(request, account);
            if (seat != request.GetInt("seat") || seat >= Seat(request, request.Account)) throw new GameException("DUEL_TOWER_SEAT_CHANGED");
            string squad = Pvp.IdsOf(Obj.GetObj(opponent, "duelTowerDefenceArmy"));
            if (squad.Length == 0) throw new GameException("DUEL_TOWER_OPPONENT_NOT_READY");

            Dictionary<string, object> campaign = Pvp.Battle(request, "CPG_PVP_DUEL_TOWER", request.Get("mechIds"), null,
                Obj.GetString(opponent, "name"), new Dictionary<string, object> { { "battleMechList", Pvp.EnemyMechs(request.State, opponent, squad) } });
            data["challengeTimes"] = Obj.GetInt(data, "challengeTimes") - 1;
            player["duelTowerCdUntil"] = request.Now + Obj.GetInt(rules, "cdSeconds") * 1000.0;
            Pvp.Start(player, "duelTower", campaign, new Dictionary<string, object> { { "defenceId", Obj.GetDouble(opponent, "id") } });
            return new object[] { campaign, Data(request, player) };
        }

        /// <summary>
        /// reportCampaignResult(defenceId, cpgResult): the challenge's end. A win takes the opponent's seat
        /// when it is above and pays the win's tokens. Both arena logs get the record (result 1 won, 2 lost,
        /// with both seats as they were). Answers the LootResult, the arena data, the player and the record.
        /// </summary>
        public object[] reportCampaignResult(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> rules = request.State.Config("RULES_DUEL_TOWER");
            Dictionary<string, object> battle = Pvp.Started(player, "duelTower");
            if (request.GetDouble("defenceId") != Obj.GetDouble(battle, "defenceId")) throw new GameException("PLAYER_NOT_FOUND");
            Pvp.Report report = Pvp.ParseReport(request);
            Account account = Pvp.Account(request.State, Obj.GetDouble(battle, "defenceId"));
            Dictionary<string, object> opponent = account.Player;
            int mySeat = Seat(request, request.Account), opponentSeat = Seat(request, account);

            Dictionary<string, object> loot = Obj.New("LootResult");
            if (report.Won)
            {
                Dictionary<string, object> data = Data(request, player);
                data["winTotal"] = Obj.GetInt(data, "winTotal") + 1;
                if (opponentSeat < mySeat)
                {
                    List<object> ladder = Obj.GetList(rules, "ladder");
                    ladder[mySeat - 1] = account.UserName;
                    ladder[opponentSeat - 1] = request.Account.UserName;
                }
                loot = Pvp.Loot(request, "<root><group><rule type=\"MONEY\"><item type=\"DUEL_TOWER_TOKEN\" amount=\""
                    + Obj.GetInt(rules, "winToken").ToString(CultureInfo.InvariantCulture) + "\"/></rule></group></root>");
            }
            Dictionary<string, object> record = Pvp.Record(request, battle, opponent, null, 0, report.Won ? Pvp.ResultWin : Pvp.ResultLose, report);
            record["attackerSeat"] = mySeat;
            record["defencerSeat"] = opponentSeat;
            Pvp.Log(request, player, "duelTowerMails", record, false);
            Pvp.Log(request, opponent, "duelTowerMails", record, true);
            Data(request, opponent);
            return new object[] { loot, Data(request, player), Campaigns.PlayerPart(player, "duelTowerToken"), record };
        }

        // ---------------------------------------------------------------- the ladder

        /// <summary>The accounts of the ladder by seat (a player of the arena level not on it yet joins at its end).</summary>
        private static List<Account> Ladder(Request request)
        {
            List<object> ladder = Obj.GetList(request.State.Config("RULES_DUEL_TOWER"), "ladder");
            foreach (Account a in request.State.Accounts.Where(a => a.Player != null && Obj.GetDouble(a.Player, "level") >= Pvp.DuelTowerLevel))
                if (!ladder.Contains(a.UserName)) ladder.Add(a.UserName);
            return ladder.Select(name => request.State.FindAccount((string)name)).Where(a => a != null && a.Player != null).ToList();
        }

        private static int Seat(Request request, Account account)
        {
            return Ladder(request).IndexOf(account) + 1;
        }

        /// <summary>
        /// The opponents of the player: three of the (up to six) seats above, the nearest first, the next three
        /// after a shuffle (seats below when there are too few above).
        /// </summary>
        private static List<object> OpponentList(Request request)
        {
            List<Account> ladder = Ladder(request);
            int seat = ladder.IndexOf(request.Account) + 1;
            List<Account> above = ladder.Take(seat - 1).Skip(Math.Max(0, seat - 1 - 2 * Opponents)).Reverse().ToList();
            if (above.Count < Opponents) above.AddRange(ladder.Skip(seat).Take(Opponents - above.Count));
            int shuffle = Obj.GetInt(request.Player, "duelTowerShuffle");
            List<object> list = new List<object>();
            for (int i = 0; i < Math.Min(Opponents, above.Count); i++)
                list.Add(View(request, above[(shuffle * Opponents + i) % above.Count].Player));
            return list;
        }

        /// <summary>Another player as the arena shows it: its values, arena data and defence squad.</summary>
        private static Dictionary<string, object> View(Request request, Dictionary<string, object> other)
        {
            Dictionary<string, object> view = Pvp.PlayerView(request, other, false);
            view["duelTowerData"] = Data(request, other);
            view["duelTowerDefenceArmy"] = other == request.Player ? other["duelTowerDefenceArmy"]
                : Pvp.ArmyView(request.State, other, Obj.GetObj(other, "duelTowerDefenceArmy"));
            return view;
        }

        /// <summary>
        /// The player's arena data as of now (made on first use, the squad then all its mechs but its command
        /// ship): the day's challenges and purchases renewed on a new day, the cooldown left, the prices, the
        /// seat with its reward and the next seat's.
        /// </summary>
        internal static Dictionary<string, object> Data(Request request, Dictionary<string, object> player)
        {
            Dictionary<string, object> rules = request.State.Config("RULES_DUEL_TOWER");
            Dictionary<string, object> data = Obj.GetObj(player, "duelTowerData");
            if (data == null)
            {
                data = Obj.New("DuelTowerData");
                data["id"] = request.State.NextId();
                data["winTotal"] = 0;
                player["duelTowerData"] = data;
                Dictionary<string, object> army = Obj.New("Army");
                army["id"] = request.State.NextId();
                player["duelTowerDefenceArmy"] = army;
                Armory.Derive(request.State, player);
                List<object> mechs = Obj.Items(player, "mechs").Where(m => Obj.GetInt(m, "mechType") != Armory.CommandShip).Cast<object>().ToList();
                army["mechList"] = mechs;
                army["fightingCapacity"] = mechs.Cast<Dictionary<string, object>>().Sum(m => Obj.GetInt(m, "fightingCapacity"));
            }
            long day = (long)(request.Now / (24 * 3600 * 1000.0));
            if (Obj.GetDouble(player, "duelTowerDay") != day)
            {
                player["duelTowerDay"] = (double)day;
                player["duelTowerBought"] = 0;
                data["challengeTimes"] = Obj.GetInt(rules, "challengeLimit");
            }
            int bought = Obj.GetInt(player, "duelTowerBought");
            int cd = (int)Math.Ceiling(Math.Max(0, Obj.GetDouble(player, "duelTowerCdUntil") - request.Now) / 1000);
            data["challengeLimit"] = Obj.GetInt(rules, "challengeLimit");
            data["priceOfNextChallengeChance"] = bought < Obj.GetInt(rules, "buyLimit") ? Obj.GetInt(rules, "buyPrice") * (bought + 1) : -1;
            data["recoverCD"] = cd;
            data["priceOfEraseRecoverCD"] = (int)Math.Ceiling(cd / 60.0) * Obj.GetInt(rules, "eraseGemsPerMinute");

            Account account = request.State.Accounts.First(a => a.Player == player);
            int seat = Seat(request, account);
            data["seat"] = seat;
            data["ranking"] = seat;
            Dictionary<string, object> reward = Reward(rules, seat);
            data["lootSetting"] = "<root><group><rule type=\"MONEY\"><item type=\"DUEL_TOWER_TOKEN\" amount=\"" + Obj.GetInt(reward, "token")
                + "\"/></rule><rule type=\"MONEY\"><item type=\"TOKEN\" amount=\"" + Obj.GetInt(reward, "credit") + "\"/></rule></group></root>";
            data["nextSeat"] = seat > 1 ? seat - 1 : -1;
            data["tokenReward"] = seat > 1 ? Obj.GetInt(Reward(rules, seat - 1), "credit") : 0;
            return data;
        }

        /// <summary>The reward band of a seat: the first whose "seats" reaches it.</summary>
        private static Dictionary<string, object> Reward(Dictionary<string, object> rules, int seat)
        {
            return Obj.Items(rules, "seatRewards").First(r => Obj.GetInt(r, "seats") >= seat);
        }
    }
}
