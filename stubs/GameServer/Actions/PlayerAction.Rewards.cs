// Part of the game-server stand-in: PlayerAction's sign-in, recharge and VIP commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace GameServer
{
    /// <summary>
    /// PlayerAction (rewards): the monthly sign-in (MONTHLY_REGISTER: a reward for each signed day,
    /// one sign a day, a few paid make-up signs a month), the free beta recharge, the recharge of a
    /// product and the VIP service (VIP_SERVICE). No payment service is reachable here: a recharge
    /// is credited only when a test has itself confirmed that payment (ConfirmPayment); every
    /// other recharge answers RECHARGE_NOT_PAID and credits nothing.
    /// </summary>
    public partial class PlayerAction
    {
        /// <summary>The beta package's free diamonds, once every 8 hours.</summary>
        private const int FreeRechargeToken = 800;
        private const double FreeRechargeCooldown = 8 * 3600 * 1000.0;

        /// <summary>Payments confirmed by a test's own call, per server: "account|product".</summary>
        private static readonly ConditionalWeakTable<GameState, List<string>> ConfirmedPayments = new ConditionalWeakTable<GameState, List<string>>();

        /// <summary>
        /// Confirms one payment of a product for an account, as a payment service would. Only a
        /// test calls this; no command, setting or data file does.
        /// </summary>
        public static void ConfirmPayment(GameState state, string userName, string productId)
        {
            lock (state) ConfirmedPayments.GetOrCreateValue(state).Add(userName + "|" + productId);
        }

        /// <summary>viewMonthlyRegister: the player's monthly register.</summary>
        public object[] viewMonthlyRegister(Request request)
        {
            return new object[] { Register(request) };
        }

        /// <summary>
        /// registerLoginForReward: today's sign: pays the next day's reward (twice from the reward's
        /// vipLevelForTwice). REGISTER_ALREADY_TODAY, REGISTER_MONTH_COMPLETE. Answers the register,
        /// the player and the LootResult.
        /// </summary>
        public object[] registerLoginForReward(Request request)
        {
            if (!Obj.GetBool(Register(request), "rewardAble")) throw new GameException("REGISTER_ALREADY_TODAY");
            Dictionary<string, object> loot = SignNextDay(request);
            Obj.GetObj(request.Player, "monthlyRegister")["lastRegisterDay"] = request.Today();
            return new object[] { Register(request), request.Player, loot };
        }

        /// <summary>
        /// replenishRegister: a make-up sign for a missed day, for replenishSignPrice diamonds, once
        /// today is signed. REGISTER_TODAY_FIRST, REPLENISH_NO_TIMES_LEFT, REGISTER_MONTH_COMPLETE,
        /// TOKEN_NOT_ENOUGH. Answers the register, the player and the LootResult.
        /// </summary>
        public object[] replenishRegister(Request request)
        {
            Dictionary<string, object> view = Register(request);
            if (Obj.GetBool(view, "rewardAble")) throw new GameException("REGISTER_TODAY_FIRST");
            if (Obj.GetInt(view, "restReplenishSignTimes") <= 0) throw new GameException("REPLENISH_NO_TIMES_LEFT");
            if (Obj.GetInt(view, "totalRegisterDays") >= Obj.GetList(view, "dailyRewards").Count) throw new GameException("REGISTER_MONTH_COMPLETE");
            ChestAction.Charge(request.Player, 9, Obj.GetInt(view, "replenishSignPrice"));
            Dictionary<string, object> register = Obj.GetObj(request.Player, "monthlyRegister");
            register["restReplenishSignTimes"] = Obj.GetInt(register, "restReplenishSignTimes") - 1;
            Dictionary<string, object> loot = SignNextDay(request);
            return new object[] { Register(request), request.Player, loot };
        }

        /// <summary>freeRecharge: the beta package's 800 free diamonds, every 8 hours. FREE_RECHARGE_NOT_READY.</summary>
        public object[] freeRecharge(Request request)
        {
            Dictionary<string, object> player = request.Player;
            if (request.Now - Obj.GetDouble(player, "lastFreeRechargeTS") < FreeRechargeCooldown) throw new GameException("FREE_RECHARGE_NOT_READY");
            player["token"] = Obj.GetInt(player, "token") + FreeRechargeToken;
            player["lastFreeRechargeTS"] = request.Now;
            return new object[] { player };
        }

        /// <summary>
        /// recharge(productID, payment): credits a product once its payment is confirmed.
        /// PRODUCT_NOT_FOUND, CARD_RENEWAL_REFUSED (a card with more days left than one card lasts),
        /// RECHARGE_NOT_PAID. Answers the player.
        /// </summary>
        public object[] recharge(Request request)
        {
            request.Get("payment");
            Credit(request, request.Get("productID"));
            return new object[] { request.Player };
        }

        /// <summary>viewVipServiceInfo: the player with its VIP level, progress and the VIP privileges (vipServiceSetting).</summary>
        public object[] viewVipServiceInfo(Request request)
        {
            UpdateVip(request);
            return new object[] { request.Player };
        }

        /// <summary>
        /// Credits a product to the request's player when a test confirmed its payment: its diamonds
        /// (counted toward VIP), its price (totalRMB, and the day's record), a card's days, the
        /// purchase count (iapRecord).
        /// See recharge.
        /// </summary>
        internal static void Credit(Request request, string productId)
        {
            Dictionary<string, object> product;
            if (productId == null || !request.State.Configs.TryGetValue(productId, out product) || Obj.GetString(product, "type") == null)
                throw new GameException("PRODUCT_NOT_FOUND", productId);
            Dictionary<string, object> player = request.Player;
            string type = Obj.GetString(product, "type");
            string daysKey = type == "month_card" ? "monthCardLastDays" : type == "week_card" ? "weekCardLastDays" : null;
            int duration = Obj.GetInt(product, "duration");
            if (daysKey != null && Obj.GetInt(player, daysKey) > duration) throw new GameException("CARD_RENEWAL_REFUSED");
            List<string> confirmed = ConfirmedPayments.GetOrCreateValue(request.State);
            if (!confirmed.Remove(request.Account.UserName + "|" + productId)) throw new GameException("RECHARGE_NOT_PAID");

            int credit = Obj.GetInt(product, "credit");
            player["token"] = Obj.GetInt(player, "token") + credit;
            player["totalCredit"] = Obj.GetInt(player, "totalCredit") + credit;
            int rmb = (int)Math.Round(Obj.GetDouble(product, "price"));
            player["totalRMB"] = Obj.GetInt(player, "totalRMB") + rmb;
            request.State.Recharges.Add(new KeyValuePair<string, int>(request.Today(), rmb));
            if (daysKey != null) player[daysKey] = Obj.GetInt(player, daysKey) + duration;
            Dictionary<string, object> record = JsonSerializer.Deserialize<Dictionary<string, int>>(Obj.GetString(player, "iapRecord") ?? "{}")
                .ToDictionary(p => p.Key, p => (object)p.Value);
            record[productId] = Obj.GetInt(record, productId) + 1;
            player["iapRecord"] = JsonSerializer.Serialize(record);
            UpdateVip(request);
        }

        /// <summary>
        /// The VIP level that the player's total credit reaches, the credit still needed for the next
        /// one, the purchase limits the level gives and the privilege XML.
        /// </summary>
        private static void UpdateVip(Request request)
        {
            Dictionary<string, object> vip = request.State.Config("VIP_SERVICE");
            Dictionary<string, object> player = request.Player;
            int credit = Obj.GetInt(player, "totalCredit");
            List<Dictionary<string, object>> levels = Obj.Items(vip, "levels").OrderBy(l => Obj.GetInt(l, "credit")).ToList();
            Dictionary<string, object> reached = levels.Last(l => Obj.GetInt(l, "credit") <= credit);
            Dictionary<string, object> next = levels.FirstOrDefault(l => Obj.GetInt(l, "credit") > credit);
            player["vipLevel"] = Obj.GetInt(reached, "vipLevel");
            player["creditToNextVipLevel"] = next == null ? 0 : Obj.GetInt(next, "credit") - credit;
            foreach (string limit in new[] { "buyStaminaTimesLimit", "goldPointingTimeLimit", "buyPlunderTimesLimit", "buyExploreTimesLimit" })
                player[limit] = Obj.GetInt(reached, limit);
            player["vipServiceSetting"] = Obj.GetString(vip, "setting");
        }

        /// <summary>
        /// The player's monthly register as the client takes it (a new month starts it afresh):
        /// days signed, whether today is still open, make-up signs left and their price, and the
        /// reward of each day.
        /// </summary>
        private static Dictionary<string, object> Register(Request request)
        {
            Dictionary<string, object> config = request.State.Config("MONTHLY_REGISTER");
            LootTableAction.Link(request.State, config, "dailyRewards");
            Dictionary<string, object> register = Obj.GetObj(request.Player, "monthlyRegister");
            string month = request.Today().Substring(0, 7);
            if (Obj.GetString(register, "month") != month)
            {
                register["month"] = month;
                register["totalRegisterDays"] = 0;
                register["restReplenishSignTimes"] = Obj.GetInt(config, "replenishSignTimes");
            }
            Dictionary<string, object> view = Obj.New("MonthlyRegister");
            view["id"] = Obj.GetDouble(register, "id");
            view["totalRegisterDays"] = Obj.GetInt(register, "totalRegisterDays");
            view["rewardAble"] = Obj.GetString(register, "lastRegisterDay") != request.Today();
            view["restReplenishSignTimes"] = Obj.GetInt(register, "restReplenishSignTimes");
            view["replenishSignPrice"] = Obj.GetInt(config, "replenishSignPrice");
            view["monthlyRewardModSetting"] = Obj.GetString(config, "monthlyRewardModSetting");
            view["dailyRewards"] = Obj.GetList(config, "dailyRewards");
            return view;
        }

        /// <summary>Pays the reward of the next unsigned day and counts it signed.</summary>
        private static Dictionary<string, object> SignNextDay(Request request)
        {
            Dictionary<string, object> view = Register(request);
            int day = Obj.GetInt(view, "totalRegisterDays");
            List<object> rewards = Obj.GetList(view, "dailyRewards");
            if (day >= rewards.Count) throw new GameException("REGISTER_MONTH_COMPLETE");
            Dictionary<string, object> table = (Dictionary<string, object>)rewards[day];
            int twice = Obj.GetInt(table, "vipLevelForTwice");
            Dictionary<string, object> loot = LootTableAction.Pay(request, table, twice > 0 && Obj.GetInt(request.Player, "vipLevel") >= twice ? 2 : 1);
            Obj.GetObj(request.Player, "monthlyRegister")["totalRegisterDays"] = day + 1;
            return loot;
        }
    }
}
