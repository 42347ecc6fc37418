// Part of the game-server stand-in: the commands of the client's PlayerAction for the player's
// profile and the base's purchases (workers, stamina, gas, crystal, gold).
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class PlayerAction
    {
        /// <summary>The most workers a player can have; at that number scvPrice is -1 (no more to buy).</summary>
        private const int MaxWorkers = 5;
        /// <summary>Stamina a purchase gives (BUY_STAMINA_INFO) and the stamina from which none is sold (STAMINA_NO_BUY).</summary>
        private const int StaminaPerBuy = 120, StaminaBuyCeiling = 600;
        /// <summary>Hand of Midas purchases at one price before it doubles.</summary>
        private const int GoldPointingSamePrice = 3;

        /// <summary>changePlayerColor(color): the player's colour (0xRRGGBB as a number).</summary>
        public object[] changePlayerColor(Request request)
        {
            Dictionary<string, object> player = request.Player;
            player["intColor"] = request.GetInt("color");
            return new object[] { player };
        }

        /// <summary>bindingPhoneNumber(phoneNumber): binds the number (up to 11 digits) to the player. PARAM_INVALID.</summary>
        public object[] bindingPhoneNumber(Request request)
        {
            Dictionary<string, object> player = request.Player;
            string number = request.Get("phoneNumber");
            if (number.Length == 0 || number.Length > 11 || !number.All(char.IsAsciiDigit)) throw new GameException("PARAM_INVALID", "phoneNumber");
            player["phoneNumber"] = double.Parse(number, System.Globalization.CultureInfo.InvariantCulture);
            return new object[] { player };
        }

        /// <summary>changeAvatar(heroId): the player's avatar becomes that hero's (its config's prefab). HERO_NOT_FOUND.</summary>
        public object[] changeAvatar(Request request)
        {
            Dictionary<string, object> player = request.Player;
            double id = request.GetDouble("heroId");
            Dictionary<string, object> hero = Obj.Items(player, "heroes").FirstOrDefault(h => Obj.GetDouble(h, "id") == id);
            if (hero == null) throw new GameException("HERO_NOT_FOUND", request.Get("heroId"));
            player["prefab"] = Obj.GetString(Obj.GetObj(hero, "config"), "prefab");
            return new object[] { player };
        }

        /// <summary>
        /// buySCV: one more worker for scvPrice gems; the next costs twice as much, none past
        /// MaxWorkers (scvPrice -1). SCV_LIMIT, TOKEN_NOT_ENOUGH.
        /// </summary>
        public object[] buySCV(Request request)
        {
            Dictionary<string, object> player = request.Player;
            int price = Obj.GetInt(player, "scvPrice");
            if (price < 0 || Obj.GetInt(player, "scvNumber") >= MaxWorkers) throw new GameException("SCV_LIMIT");
            ChestAction.Charge(player, 9, price);
            player["scvNumber"] = Obj.GetInt(player, "scvNumber") + 1;
            player["scvPrice"] = Obj.GetInt(player, "scvNumber") >= MaxWorkers ? -1 : price * 2;
            ManorRules.Derive(request.State, player, request.Now);
            return new object[] { player };
        }

        /// <summary>
        /// buyStamina: 120 stamina for buyStaminaPrice gems, buyStaminaTimesLimit times.
        /// STAMINA_BUY_LIMIT, STAMINA_FULL (600 or more), TOKEN_NOT_ENOUGH.
        /// </summary>
        public object[] buyStamina(Request request)
        {
            Dictionary<string, object> player = request.Player;
            if (Obj.GetInt(player, "buyStaminaTimes") >= Obj.GetInt(player, "buyStaminaTimesLimit")) throw new GameException("STAMINA_BUY_LIMIT");
            if (Obj.GetInt(player, "stamina") >= StaminaBuyCeiling) throw new GameException("STAMINA_FULL");
            ChestAction.Charge(player, 9, Obj.GetInt(player, "buyStaminaPrice"));
            player["stamina"] = Obj.GetInt(player, "stamina") + StaminaPerBuy;
            player["buyStaminaTimes"] = Obj.GetInt(player, "buyStaminaTimes") + 1;
            return new object[] { player };
        }

        /// <summary>buyGas: buyGasUnit gas (see BuyResource). BUY_RESOURCE_LIMIT, RESOURCE_FULL, TOKEN_NOT_ENOUGH.</summary>
        public object[] buyGas(Request request)
        {
            return BuyResource(request, "Gas", "gas");
        }

        /// <summary>buyCrystal: buyCrystalUnit crystal (see BuyResource). BUY_RESOURCE_LIMIT, RESOURCE_FULL, TOKEN_NOT_ENOUGH.</summary>
        public object[] buyCrystal(Request request)
        {
            return BuyResource(request, "Crystal", "crystal");
        }

        /// <summary>
        /// A resource purchase: free while restFreeBuy&lt;Name&gt;Times lasts, then buy&lt;Name&gt;Price
        /// gems; each counts in buy&lt;Name&gt;Times, up to buyResourceLimit. It fills the storage up to
        /// its capacity.
        /// </summary>
        private static object[] BuyResource(Request request, string name, string key)
        {
            Dictionary<string, object> player = request.Player;
            if (Obj.GetInt(player, "buy" + name + "Times") >= Obj.GetInt(player, "buyResourceLimit")) throw new GameException("BUY_RESOURCE_LIMIT");
            int capacity = Obj.GetInt(player, key + "Capacity");
            if (Obj.GetInt(player, key) >= capacity) throw new GameException("RESOURCE_FULL");
            if (Obj.GetInt(player, "restFreeBuy" + name + "Times") > 0)
                player["restFreeBuy" + name + "Times"] = Obj.GetInt(player, "restFreeBuy" + name + "Times") - 1;
            else
                ChestAction.Charge(player, 9, Obj.GetInt(player, "buy" + name + "Price"));
            player["buy" + name + "Times"] = Obj.GetInt(player, "buy" + name + "Times") + 1;
            player[key] = System.Math.Min(capacity, Obj.GetInt(player, key) + Obj.GetInt(player, "buy" + name + "Unit"));
            return new object[] { player };
        }

        /// <summary>
        /// goldPointing: goldPointingBaseMoneyReward gold for goldPointingPrice gems,
        /// goldPointingTimeLimit times; goldPointingSamePriceTimes counts the purchases left at this
        /// price, and the price doubles after every GoldPointingSamePrice purchases. Answers the
        /// player and the LootResult (moneyLoot). GOLD_POINTING_LIMIT, TOKEN_NOT_ENOUGH.
        /// </summary>
        public object[] goldPointing(Request request)
        {
            Dictionary<string, object> player = request.Player;
            int times = Obj.GetInt(player, "goldPointingTimes");
            if (times >= Obj.GetInt(player, "goldPointingTimeLimit")) throw new GameException("GOLD_POINTING_LIMIT");
            int price = Obj.GetInt(player, "goldPointingPrice");
            ChestAction.Charge(player, 9, price);
            Dictionary<string, object> loot = Obj.New("LootResult");
            loot["moneyLoot"] = Obj.GetInt(player, "goldPointingBaseMoneyReward");
            LootTableAction.Apply(request, loot);
            player["goldPointingTimes"] = times + 1;
            int same = Obj.GetInt(player, "goldPointingSamePriceTimes") - 1;
            if (same <= 0)
            {
                player["goldPointingPrice"] = price * 2;
                same = GoldPointingSamePrice;
            }
            player["goldPointingSamePriceTimes"] = same;
            return new object[] { player, loot };
        }

        /// <summary>viewResourceShop: the player (its gas, crystal and gold purchase counts and prices).</summary>
        public object[] viewResourceShop(Request request)
        {
            return new object[] { request.Player };
        }
    }
}
