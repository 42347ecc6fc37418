// Part of the game-server stand-in: the commands of the client's ChestAction.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// ChestAction: the mall's chests (the player's "chestList": a Chest names its ChestConfig;
    /// value is the free draws left today, recoverTime the seconds until the next free draw). A
    /// single draw is free while a free draw is left and no wait runs; a free draw starts the
    /// config's wait (freeCooldown); the free draws refill each day (UTC). Otherwise a draw is paid:
    /// price for one, priceOfModeTwo for ten (the gold chest: nine single prices, as the client
    /// shows), in the config's currency.
    /// </summary>
    public class ChestAction : ActionHandler
    {
        private const int PaMoney = 6, PaToken = 9;

        /// <summary>viewMall: the player, with the chests' free draws and waits brought up to date.</summary>
        public object[] viewMall(Request request)
        {
            foreach (Dictionary<string, object> chest in Obj.Items(request.Player, "chestList")) Refresh(request, chest);
            return new object[] { request.Player };
        }

        /// <summary>turnOver(id): one draw. Answers the chest, the LootResult and the player.</summary>
        public object[] turnOver(Request request)
        {
            return Draw(request, false);
        }

        /// <summary>turnOverTenTimes(id): ten draws, always paid. Answers the chest, the LootResult and the player.</summary>
        public object[] turnOverTenTimes(Request request)
        {
            return Draw(request, true);
        }

        private static object[] Draw(Request request, bool ten)
        {
            double id = request.GetDouble("id");
            Dictionary<string, object> chest = Obj.Items(request.Player, "chestList").FirstOrDefault(c => Obj.GetDouble(c, "id") == id);
            if (chest == null) throw new GameException("CHEST_NOT_FOUND", request.Get("id"));
            Refresh(request, chest);
            Dictionary<string, object> config = Obj.GetObj(chest, "config");
            bool gold = Obj.GetInt(config, "paType") == PaMoney;
            bool free = !ten && Obj.GetInt(chest, "value") > 0 && Obj.GetDouble(chest, "recoverTime") <= 0;
            if (free)
            {
                chest["value"] = Obj.GetInt(chest, "value") - 1;
                chest["nextFreeTime"] = request.Now + Obj.GetDouble(config, "freeCooldown");
            }
            else
            {
                int price = !ten ? Obj.GetInt(config, "price") : gold ? 9 * Obj.GetInt(config, "price") : Obj.GetInt(config, "priceOfModeTwo");
                if (price <= 0) throw new GameException("CHEST_MODE_NOT_OFFERED");
                Charge(request.Player, Obj.GetInt(config, "paType"), price);
            }
            Dictionary<string, object> loot = LootTableAction.Pay(request, LootTableAction.Table(request.State, Obj.GetString(config, "lootTable")), ten ? 10 : 1);
            Refresh(request, chest);
            return new object[] { chest, loot, request.Player };
        }

        /// <summary>
        /// Refills the free draws on a new day, sets recoverTime (seconds: the wait that runs, or
        /// with no free draw left the time to the refill) and gives the chest the loot table it
        /// draws from.
        /// </summary>
        private static void Refresh(Request request, Dictionary<string, object> chest)
        {
            Dictionary<string, object> config = Obj.GetObj(chest, "config");
            DateTime now = DateTimeOffset.FromUnixTimeMilliseconds((long)request.Now).UtcDateTime;
            string today = request.Today();
            if (Obj.GetString(chest, "freeDay") != today)
            {
                chest["value"] = Obj.GetInt(config, "freeLimit");
                chest["freeDay"] = today;
            }
            chest["valueLimit"] = Obj.GetInt(config, "freeLimit");
            double wait = Obj.GetInt(chest, "value") > 0 ? Obj.GetDouble(chest, "nextFreeTime") - request.Now
                : (now.Date.AddDays(1) - now).TotalMilliseconds;
            chest["recoverTime"] = Math.Max(0, Math.Ceiling(wait / 1000));
            chest["lootTable"] = LootTableAction.Table(request.State, Obj.GetString(config, "lootTable"));
        }

        /// <summary>
        /// Takes a price in a currency (PlayerAttribute: 6 money, 9 diamonds) from the player;
        /// MONEY_NOT_ENOUGH or TOKEN_NOT_ENOUGH when the player has less.
        /// </summary>
        internal static void Charge(Dictionary<string, object> player, int paType, int price)
        {
            string key = paType == PaMoney ? "money" : paType == PaToken ? "token" : null;
            if (key == null) throw new GameException("CURRENCY_NOT_SUPPORTED", paType.ToString());
            if (Obj.GetInt(player, key) < price) throw new GameException(paType == PaMoney ? "MONEY_NOT_ENOUGH" : "TOKEN_NOT_ENOUGH");
            player[key] = Obj.GetInt(player, key) - price;
        }
    }
}
