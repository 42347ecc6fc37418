// Part of the game-server stand-in: the commands of the client's PromotionAction.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// PromotionAction: the events ("Promotion" configs): the seven-day login, the monthly sign-in,
    /// the titan lucky draw and the growth plan. A promotion goes out as the player sees it: its
    /// rewards' requirements carry the player's progress (currentValue, from the player value the
    /// promotion's "progress" names) and gottenRewards lists the reward labels already taken.
    /// A reward is taken once, when every requirement is met; the growth plan's only once bought.
    /// </summary>
    public class PromotionAction : ActionHandler
    {
        private const string GrowthPlan = "PROMOTION_GROWTH_PLAN";

        /// <summary>viewPromotionList: every promotion, as the player sees it.</summary>
        public object[] viewPromotionList(Request request)
        {
            return request.State.Configs.Values.Where(c => Obj.ClassOf(c) == "Promotion")
                .OrderBy(c => Obj.GetInt(c, "position"))
                .Select(c => (object)View(request, c)).ToArray();
        }

        /// <summary>viewPromotion(promLabel): that promotion; no objects when there is none running.</summary>
        public object[] viewPromotion(Request request)
        {
            Dictionary<string, object> promotion = Find(request.State, request.Get("promLabel"));
            return promotion == null ? new object[0] : new object[] { View(request, promotion) };
        }

        /// <summary>
        /// takePromotionPrize(promLabel, ltLabel): pays one reward. PROMOTION_NOT_FOUND,
        /// PROMOTION_PRIZE_NOT_FOUND, PROMOTION_PRIZE_TAKEN, PROMOTION_PRIZE_NOT_REACHED,
        /// GROWTH_PLAN_NOT_BOUGHT. Answers the promotion, the player and the LootResult.
        /// </summary>
        public object[] takePromotionPrize(Request request)
        {
            Dictionary<string, object> promotion = Running(request.State, request.Get("promLabel"));
            string label = request.Get("ltLabel");
            Dictionary<string, object> view = View(request, promotion);
            Dictionary<string, object> reward = Obj.Items(view, "rewards").FirstOrDefault(r => Obj.GetString(r, "label") == label);
            if (reward == null) throw new GameException("PROMOTION_PRIZE_NOT_FOUND", label);
            List<string> taken = Taken(request.Player, Obj.GetString(promotion, "label"));
            if (taken.Contains(label)) throw new GameException("PROMOTION_PRIZE_TAKEN");
            if (Obj.Items(reward, "requirementList").Any(r => Obj.GetDouble(r, "currentValue") < Obj.GetDouble(r, "value")))
                throw new GameException("PROMOTION_PRIZE_NOT_REACHED");
            if (Obj.GetString(promotion, "label") == GrowthPlan && !Obj.GetBool(request.Player, "growthPlanBought"))
                throw new GameException("GROWTH_PLAN_NOT_BOUGHT");

            Dictionary<string, object> loot = LootTableAction.Pay(request, LootTableAction.Table(request.State, label), 1);
            taken.Add(label);
            ((Dictionary<string, object>)request.Player["promotionRewardsTaken"])[Obj.GetString(promotion, "label")] = string.Join(",", taken);
            return new object[] { View(request, promotion), request.Player, loot };
        }

        /// <summary>
        /// takePromotionChest(promLabel, tenMod): a lucky draw, one or ten, paid in the promotion
        /// chest's currency (price, or priceOfModeTwo for ten); each draw adds a point to the score.
        /// PROMOTION_NOT_FOUND, PROMOTION_HAS_NO_CHEST, TOKEN_NOT_ENOUGH / MONEY_NOT_ENOUGH.
        /// Answers the promotion, the LootResult and the player.
        /// </summary>
        public object[] takePromotionChest(Request request)
        {
            Dictionary<string, object> promotion = Running(request.State, request.Get("promLabel"));
            bool ten = request.GetBool("tenMod");
            Dictionary<string, object> chest = Obj.GetObj(promotion, "chestConfig");
            if (chest == null) throw new GameException("PROMOTION_HAS_NO_CHEST");
            ChestAction.Charge(request.Player, Obj.GetInt(chest, "paType"), Obj.GetInt(chest, ten ? "priceOfModeTwo" : "price"));
            int draws = ten ? 10 : 1;
            Dictionary<string, object> loot = LootTableAction.Pay(request, LootTableAction.Table(request.State, Obj.GetString(promotion, "drawLootTable")), draws);
            request.Player["score"] = Obj.GetInt(request.Player, "score") + draws;
            return new object[] { View(request, promotion), loot, request.Player };
        }

        /// <summary>
        /// buyGrowthPlan: buys the growth plan once, for its price in diamonds, from its VIP level.
        /// GROWTH_PLAN_ALREADY_BOUGHT, VIP_LEVEL_NOT_ENOUGH, TOKEN_NOT_ENOUGH. Answers the plan and the player.
        /// </summary>
        public object[] buyGrowthPlan(Request request)
        {
            Dictionary<string, object> plan = Running(request.State, GrowthPlan);
            Dictionary<string, object> player = request.Player;
            if (Obj.GetBool(player, "growthPlanBought")) throw new GameException("GROWTH_PLAN_ALREADY_BOUGHT");
            if (Obj.GetInt(player, "vipLevel") < Obj.GetInt(plan, "vipLevelReq")) throw new GameException("VIP_LEVEL_NOT_ENOUGH");
            ChestAction.Charge(player, 9, Obj.GetInt(plan, "price"));
            player["growthPlanBought"] = true;
            return new object[] { View(request, plan), player };
        }

        /// <summary>viewLuckyDrawScoreRanking(promLabel): the players by lucky-draw score, highest first.</summary>
        public object[] viewLuckyDrawScoreRanking(Request request)
        {
            Running(request.State, request.Get("promLabel"));
            return request.State.Accounts.Where(a => a.Player != null)
                .OrderByDescending(a => Obj.GetInt(a.Player, "score"))
                .Select(a =>
                {
                    Dictionary<string, object> entry = Obj.New("Player");
                    entry["id"] = Obj.GetDouble(a.Player, "id");
                    entry["name"] = Obj.GetString(a.Player, "name");
                    entry["level"] = Obj.GetDouble(a.Player, "level");
                    entry["score"] = Obj.GetInt(a.Player, "score");
                    return (object)entry;
                }).ToArray();
        }

        private static Dictionary<string, object> Find(GameState state, string label)
        {
            Dictionary<string, object> promotion;
            return state.Configs.TryGetValue(label, out promotion) && Obj.ClassOf(promotion) == "Promotion" ? promotion : null;
        }

        private static Dictionary<string, object> Running(GameState state, string label)
        {
            Dictionary<string, object> promotion = Find(state, label);
            if (promotion == null) throw new GameException("PROMOTION_NOT_FOUND", label);
            return promotion;
        }

        /// <summary>The reward labels of a promotion the player has taken.</summary>
        private static List<string> Taken(Dictionary<string, object> player, string promotionLabel)
        {
            Dictionary<string, object> all = Obj.GetObj(player, "promotionRewardsTaken");
            if (all == null) player["promotionRewardsTaken"] = all = new Dictionary<string, object>();
            string taken = Obj.GetString(all, promotionLabel);
            return string.IsNullOrEmpty(taken) ? new List<string>() : taken.Split(',').ToList();
        }

        /// <summary>A copy of the promotion with the player's progress and taken rewards.</summary>
        private static Dictionary<string, object> View(Request request, Dictionary<string, object> promotion)
        {
            LootTableAction.Link(request.State, promotion, "rewards");
            Dictionary<string, object> view = (Dictionary<string, object>)Obj.DeepCopy(promotion);
            string progress = Obj.GetString(promotion, "progress");
            double current = progress == null ? 0 : Obj.GetDouble(request.Player, progress);
            foreach (Dictionary<string, object> reward in Obj.Items(view, "rewards"))
                foreach (Dictionary<string, object> requirement in Obj.Items(reward, "requirementList"))
                    requirement["currentValue"] = current;
            view["gottenRewards"] = string.Join(",", Taken(request.Player, Obj.GetString(promotion, "label")));
            return view;
        }
    }
}
