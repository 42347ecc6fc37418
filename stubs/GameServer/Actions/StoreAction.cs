// Part of the game-server stand-in: the commands of the client's StoreAction.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    /// <summary>
    /// StoreAction: the stores ("Store" configs, one per StoreType). A store sells loot tables
    /// (lootTableList); a good's requirements are its gates (PlayerAttributeReq paType 0 level,
    /// 8 VIP level) and its prices (any other paType: that currency; a MaterialReq: that material,
    /// the exchange stores' plans and parts). Every price is charged. A good is bought up to its
    /// buyLimit (once when it has none) a day (UTC), or until the store is refreshed; the player's
    /// purchases go out as goodsSoldOut, JSON label → times bought. A store with a size shows that many of its goods
    /// (the first ones at start, a random pick after a paid refresh).
    /// </summary>
    public class StoreAction : ActionHandler
    {
        private static readonly Random Dice = new Random();

        /// <summary>Player member of each currency a price can be in (PlayerAttribute → member, refusal key).</summary>
        private static readonly Dictionary<int, string[]> Currencies = new Dictionary<int, string[]>
        {
            { 6, new[] { "money", "MONEY_NOT_ENOUGH" } }, { 9, new[] { "token", "TOKEN_NOT_ENOUGH" } },
            { 13, new[] { "crystal", "RESOURCE_NOT_ENOUGH" } }, { 14, new[] { "gas", "RESOURCE_NOT_ENOUGH" } },
            { 15, new[] { "duelTowerToken", "RESOURCE_NOT_ENOUGH" } }, { 16, new[] { "burningExpeditionToken", "RESOURCE_NOT_ENOUGH" } },
            { 20, new[] { "plunderToken", "RESOURCE_NOT_ENOUGH" } }, { 21, new[] { "allianceToken", "RESOURCE_NOT_ENOUGH" } },
            { 23, new[] { "starWarToken", "RESOURCE_NOT_ENOUGH" } },
        };

        /// <summary>viewStore(type): the store as the player sees it.</summary>
        public object[] viewStore(Request request)
        {
            return new object[] { View(request, Config(request.State, request.GetInt("type"))) };
        }

        /// <summary>
        /// buyGood(type, label): buys one good. STORE_NOT_FOUND, STORE_GOODS_NOT_FOUND,
        /// STORE_GOODS_SOLD_OUT, LEVEL_NOT_ENOUGH, VIP_LEVEL_NOT_ENOUGH, MONEY_NOT_ENOUGH,
        /// TOKEN_NOT_ENOUGH, RESOURCE_NOT_ENOUGH, MATERIAL_NOT_ENOUGH. Answers the store, the player and the LootResult.
        /// </summary>
        public object[] buyGood(Request request)
        {
            return Buy(request, Config(request.State, request.GetInt("type")), request.Get("label"));
        }

        /// <summary>refreshSecretStoreGoods: a paid refresh of the secret store.</summary>
        public object[] refreshSecretStoreGoods(Request request)
        {
            return Refresh(request, 4);
        }

        /// <summary>refreshAllianceStore: a paid refresh of the alliance store.</summary>
        public object[] refreshAllianceStore(Request request)
        {
            return Refresh(request, 1);
        }

        /// <summary>refreshBpExchangeStoreGoods: a paid refresh of the blueprint exchange store.</summary>
        public object[] refreshBpExchangeStoreGoods(Request request)
        {
            return Refresh(request, 7);
        }

        /// <summary>refreshAccExchangeStoreGoods: a paid refresh of the accessory exchange store.</summary>
        public object[] refreshAccExchangeStoreGoods(Request request)
        {
            return Refresh(request, 8);
        }

        /// <summary>The store of a StoreType; STORE_NOT_FOUND when there is none.</summary>
        internal static Dictionary<string, object> Config(GameState state, int type)
        {
            Dictionary<string, object> store = state.Configs.Values.FirstOrDefault(c => Obj.ClassOf(c) == "Store" && Obj.GetInt(c, "type") == type);
            if (store == null) throw new GameException("STORE_NOT_FOUND", type.ToString(CultureInfo.InvariantCulture));
            return store;
        }

        /// <summary>Buys a good of a store for the request's player (see buyGood).</summary>
        internal static object[] Buy(Request request, Dictionary<string, object> store, string label)
        {
            Dictionary<string, object> player = request.Player;
            string type = Obj.GetInt(store, "type").ToString(CultureInfo.InvariantCulture);
            if (!Goods(request, store).Contains(label)) throw new GameException("STORE_GOODS_NOT_FOUND", label);
            Dictionary<string, object> table = LootTableAction.Table(request.State, label);
            Dictionary<string, object> soldOut = SoldOut(request, type);
            int limit = Math.Max(1, Obj.GetInt(table, "buyLimit"));
            if (Obj.GetInt(soldOut, label) >= limit) throw new GameException("STORE_GOODS_SOLD_OUT");

            List<Dictionary<string, object>> prices = new List<Dictionary<string, object>>();
            foreach (Dictionary<string, object> requirement in Obj.Items(table, "requirementList"))
            {
                if (Obj.ClassOf(requirement) == "MaterialReq")
                {
                    if (Armory.Count(player, "materials", ManorRules.LabelOf(requirement)) < Obj.GetDouble(requirement, "value"))
                        throw new GameException("MATERIAL_NOT_ENOUGH", ManorRules.LabelOf(requirement));
                    prices.Add(requirement);
                    continue;
                }
                if (Obj.ClassOf(requirement) != "PlayerAttributeReq") throw new GameException("CURRENCY_NOT_SUPPORTED", Obj.ClassOf(requirement));
                int paType = Obj.GetInt(requirement, "paType");
                double value = Obj.GetDouble(requirement, "value");
                if (paType == 0)
                {
                    if (Obj.GetDouble(player, "level") < value) throw new GameException("LEVEL_NOT_ENOUGH", value.ToString(CultureInfo.InvariantCulture));
                }
                else if (paType == 8)
                {
                    if (Obj.GetInt(player, "vipLevel") < value) throw new GameException("VIP_LEVEL_NOT_ENOUGH");
                }
                else
                {
                    string[] currency;
                    if (!Currencies.TryGetValue(paType, out currency))
                        throw new GameException("CURRENCY_NOT_SUPPORTED", paType.ToString(CultureInfo.InvariantCulture));
                    if (Obj.GetDouble(player, currency[0]) < value) throw new GameException(currency[1]);
                    prices.Add(requirement);
                }
            }
            foreach (Dictionary<string, object> price in prices)
            {
                if (Obj.ClassOf(price) == "MaterialReq")
                {
                    Armory.Take(player, "materials", ManorRules.LabelOf(price), (int)Obj.GetDouble(price, "value"), "MATERIAL_NOT_ENOUGH");
                    continue;
                }
                string key = Currencies[Obj.GetInt(price, "paType")][0];
                double left = Obj.GetDouble(player, key) - Obj.GetDouble(price, "value");
                player[key] = key == "allianceToken" ? (object)left : (int)left;
            }
            Dictionary<string, object> loot = LootTableAction.Pay(request, table, 1);
            soldOut[label] = Obj.GetInt(soldOut, label) + 1;
            MissionAction.CountRoutine(player, MissionAction.RoutineStore);
            return new object[] { View(request, store), player, loot };
        }

        /// <summary>A paid refresh: new goods (for a store with a size) and an empty sold-out list. TOKEN_NOT_ENOUGH.</summary>
        private static object[] Refresh(Request request, int type)
        {
            Dictionary<string, object> store = Config(request.State, type);
            ChestAction.Charge(request.Player, 9, Obj.GetInt(store, "refreshPrice"));
            List<string> all = Obj.GetList(store, "goods").Cast<string>().ToList();
            int size = Obj.GetInt(store, "size");
            if (size > 0)
                State(request.Player, "storeGoods")[type.ToString(CultureInfo.InvariantCulture)] =
                    all.OrderBy(g => Dice.Next()).Take(size).Cast<object>().ToList();
            State(request.Player, "storeSoldOut")[type.ToString(CultureInfo.InvariantCulture)] = new Dictionary<string, object>();
            return new object[] { View(request, store), request.Player };
        }

        /// <summary>The labels of the goods the store shows the player now.</summary>
        private static List<string> Goods(Request request, Dictionary<string, object> store)
        {
            List<string> all = Obj.GetList(store, "goods").Cast<string>().ToList();
            int size = Obj.GetInt(store, "size");
            if (size <= 0) return all;
            Dictionary<string, object> shown = State(request.Player, "storeGoods");
            string type = Obj.GetInt(store, "type").ToString(CultureInfo.InvariantCulture);
            if (!shown.ContainsKey(type)) shown[type] = all.Take(size).Cast<object>().ToList();
            return ((List<object>)shown[type]).Cast<string>().ToList();
        }

        /// <summary>The store as the player sees it: its goods' tables and the player's goodsSoldOut.</summary>
        private static Dictionary<string, object> View(Request request, Dictionary<string, object> store)
        {
            Dictionary<string, object> view = Obj.New("Store");
            foreach (string key in new[] { "label", "name", "type", "refreshPrice", "nextRefreshHour" })
                view[key] = store[key];
            view["lootTableList"] = Goods(request, store).Select(g => (object)Priced(request, LootTableAction.Table(request.State, g))).ToList();
            Dictionary<string, object> soldOut = SoldOut(request, Obj.GetInt(store, "type").ToString(CultureInfo.InvariantCulture));
            view["goodsSoldOut"] = JsonSerializer.Serialize(soldOut);
            return view;
        }

        /// <summary>A good as the player sees it: a price in a material carries how many of it the player holds.</summary>
        private static Dictionary<string, object> Priced(Request request, Dictionary<string, object> table)
        {
            if (!Obj.Items(table, "requirementList").Any(r => Obj.ClassOf(r) == "MaterialReq")) return table;
            Dictionary<string, object> view = (Dictionary<string, object>)Obj.DeepCopy(table);
            foreach (Dictionary<string, object> price in Obj.Items(view, "requirementList").Where(r => Obj.ClassOf(r) == "MaterialReq"))
                price["currentValue"] = (double)Armory.Count(request.Player, "materials", ManorRules.LabelOf(price));
            return view;
        }

        /// <summary>The player's purchases today in a store: label → times bought.</summary>
        private static Dictionary<string, object> SoldOut(Request request, string type)
        {
            Dictionary<string, object> all = State(request.Player, "storeSoldOut");
            string today = request.Today();
            if (Obj.GetString(all, "day") != today)
            {
                all.Clear();
                all["day"] = today;
            }
            if (!(all.ContainsKey(type) && all[type] is Dictionary<string, object>)) all[type] = new Dictionary<string, object>();
            return (Dictionary<string, object>)all[type];
        }

        private static Dictionary<string, object> State(Dictionary<string, object> player, string key)
        {
            Dictionary<string, object> state = Obj.GetObj(player, key);
            if (state == null) player[key] = state = new Dictionary<string, object>();
            return state;
        }
    }
}
