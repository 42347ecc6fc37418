// Part of the game-server stand-in: the commands of the client's LootTableAction, and the loot
// rules every reward command uses (missions, sign-in, promotions, chests, stores).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace GameServer
{
    /// <summary>
    /// LootTableAction: loot tables ("LootTable" configs, by label). A table's settings are the XML
    /// the client draws (LootTableUI): a root, groups, and in each group "rule" elements:
    /// MONEY (child type GAME = money, TOKEN = diamonds, DUEL_TOWER_TOKEN, DUEL_EXPEDITION_TOWER,
    /// PLUNDER_TOKEN, ALLIANCE_TOKEN, STAR_WAR_TOKEN; amount), MISC (child type EXP, STAMINA, GAS,
    /// CRYSTAL, SWEEP_TICKET; amount), ITEM_COMPLETE (className MaterialConfig, label, amount) and
    /// ACCESSORY (a mecha part: label, amount).
    /// A group whose rules carry a "weight" pays one of them, picked by weight; any other group pays
    /// every rule. What is paid is added to the player and listed in a "LootResult" (a material with
    /// critMultiple 1: no draw doubles it).
    /// </summary>
    public class LootTableAction : ActionHandler
    {
        private static readonly Random Dice = new Random();

        /// <summary>takeLootTableByLabel(label): pays a loot table; answers the player and the LootResult.</summary>
        public object[] takeLootTableByLabel(Request request)
        {
            Dictionary<string, object> table = Table(request.State, request.Get("label"));
            Dictionary<string, object> loot = Pay(request, table, 1);
            return new object[] { request.Player, loot };
        }

        /// <summary>The loot table of that label; LOOT_TABLE_NOT_FOUND when there is none.</summary>
        internal static Dictionary<string, object> Table(GameState state, string label)
        {
            return state.Config(label, "LootTable", "LOOT_TABLE_NOT_FOUND");
        }

        /// <summary>
        /// Replaces loot-table labels under <paramref name="key"/> (one label or a list of them) by
        /// the tables, as the client takes them; the configs keep the tables from then on.
        /// </summary>
        internal static void Link(GameState state, Dictionary<string, object> obj, string key)
        {
            object value;
            if (obj == null || !obj.TryGetValue(key, out value)) return;
            if (value is string)
            {
                obj[key] = Table(state, (string)value);
                return;
            }
            List<object> list = value as List<object>;
            if (list == null) return;
            for (int i = 0; i < list.Count; i++)
                if (list[i] is string) list[i] = Table(state, (string)list[i]);
        }

        /// <summary>Pays the table <paramref name="times"/> times to the request's player; answers one LootResult.</summary>
        internal static Dictionary<string, object> Pay(Request request, Dictionary<string, object> table, int times)
        {
            Dictionary<string, object> loot = Obj.New("LootResult");
            for (int i = 0; i < times; i++) Roll(request.State, Obj.GetString(table, "settings"), loot);
            Apply(request, loot);
            return loot;
        }

        /// <summary>Adds one roll of a loot table's settings to a LootResult (nothing is paid yet).</summary>
        internal static void Roll(GameState state, string settings, Dictionary<string, object> loot)
        {
            if (string.IsNullOrEmpty(settings)) return;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(settings);
            foreach (XmlElement group in Elements(doc.DocumentElement))
            {
                List<XmlElement> rules = new List<XmlElement>();
                foreach (XmlElement rule in Elements(group))
                    if (rule.Name == "rule") rules.Add(rule);
                if (rules.Count > 0 && rules[0].HasAttribute("weight"))
                {
                    int total = 0;
                    foreach (XmlElement rule in rules) total += Number(rule, "weight");
                    int pick = Dice.Next(total);
                    foreach (XmlElement rule in rules)
                    {
                        pick -= Number(rule, "weight");
                        if (pick >= 0) continue;
                        Add(state, rule, loot);
                        break;
                    }
                }
                else
                {
                    foreach (XmlElement rule in rules) Add(state, rule, loot);
                }
            }
        }

        private static void Add(GameState state, XmlElement rule, Dictionary<string, object> loot)
        {
            string type = rule.GetAttribute("type");
            if (type == "ITEM_COMPLETE")
            {
                if (rule.GetAttribute("className") != "MaterialConfig") return;
                Dictionary<string, object> material = Obj.New("Material79");
                material["config"] = state.Config(rule.GetAttribute("label"));
                material["count"] = Number(rule, "amount");
                material["critMultiple"] = 1;
                Obj.GetList(loot, "materialLootResult").Add(material);
                return;
            }
            if (type == "ACCESSORY")
            {
                Dictionary<string, object> part = Obj.New("Accessory");
                part["config"] = state.Config(rule.GetAttribute("label"));
                part["count"] = Number(rule, "amount");
                Obj.GetList(loot, "accLootResult").Add(part);
                return;
            }
            List<XmlElement> items = Elements(rule);
            if (items.Count == 0) return;
            XmlElement item = items[0];
            string key = LootKey(type, item.GetAttribute("type"));
            if (key != null) loot[key] = Obj.GetInt(loot, key) + Number(item, "amount");
        }

        /// <summary>The LootResult member a MONEY or MISC rule pays into.</summary>
        private static string LootKey(string ruleType, string itemType)
        {
            if (ruleType == "MONEY")
            {
                switch (itemType)
                {
                    case "GAME": return "moneyLoot";
                    case "TOKEN": return "tokenLoot";
                    case "DUEL_TOWER_TOKEN": return "duelTowerTokenLoot";
                    case "DUEL_EXPEDITION_TOWER": return "burningExpeditionTokenLoot";
                    case "PLUNDER_TOKEN": return "plunderTokenLoot";
                    case "ALLIANCE_TOKEN": return "allianceTokenLoot";
                    case "STAR_WAR_TOKEN": return "starWarTokenLoot";
                }
            }
            else if (ruleType == "MISC")
            {
                switch (itemType)
                {
                    case "EXP": return "expLoot";
                    case "STAMINA": return "staminaLoot";
                    case "GAS": return "gasLoot";
                    case "CRYSTAL": return "crystalLoot";
                    case "SWEEP_TICKET": return "sweepTicketLoot";
                }
            }
            return null;
        }

        /// <summary>LootResult member → Player member it adds to.</summary>
        private static readonly string[][] Pays =
        {
            new[] { "moneyLoot", "money" }, new[] { "tokenLoot", "token" }, new[] { "staminaLoot", "stamina" },
            new[] { "gasLoot", "gas" }, new[] { "crystalLoot", "crystal" }, new[] { "sweepTicketLoot", "sweepTicket" },
            new[] { "duelTowerTokenLoot", "duelTowerToken" }, new[] { "burningExpeditionTokenLoot", "burningExpeditionToken" },
            new[] { "plunderTokenLoot", "plunderToken" }, new[] { "starWarTokenLoot", "starWarToken" },
        };

        /// <summary>Pays a LootResult to the request's player: currencies, materials, parts, then experience.</summary>
        internal static void Apply(Request request, Dictionary<string, object> loot)
        {
            Dictionary<string, object> player = request.Player;
            foreach (string[] pay in Pays)
            {
                int amount = Obj.GetInt(loot, pay[0]);
                if (amount != 0) player[pay[1]] = Obj.GetInt(player, pay[1]) + amount;
            }
            int allianceToken = Obj.GetInt(loot, "allianceTokenLoot");
            if (allianceToken != 0) player["allianceToken"] = Obj.GetDouble(player, "allianceToken") + allianceToken;
            foreach (Dictionary<string, object> material in Obj.Items(loot, "materialLootResult"))
                Armory.Give(request.State, player, "materials", ManorRules.LabelOf(material), Obj.GetInt(material, "count"));
            foreach (Dictionary<string, object> part in Obj.Items(loot, "accLootResult"))
                Armory.Give(request.State, player, "accessorys", ManorRules.LabelOf(part), Obj.GetInt(part, "count"));
            AddExp(request, Obj.GetInt(loot, "expLoot"));
        }

        /// <summary>
        /// Experience: each level needs 100 x level; a level-up raises the stamina by what the
        /// level-up pane shows (10 up to level 5, then twice the level, none from 60) and sends
        /// the PLAYER_LEVEL_UP notice.
        /// </summary>
        internal static void AddExp(Request request, int amount)
        {
            if (amount <= 0) return;
            Dictionary<string, object> player = request.Player;
            double exp = Obj.GetDouble(player, "exp") + amount;
            int level = (int)Obj.GetDouble(player, "level");
            double need = Obj.GetDouble(player, "expCurrLevel");
            if (need <= 0) need = 100.0 * level;
            while (exp >= need)
            {
                exp -= need;
                level++;
                need = 100.0 * level;
                int stamina = level < 6 ? 10 : level < 60 ? 2 * level : 0;
                player["stamina"] = Obj.GetInt(player, "stamina") + stamina;
                request.Notifies.Add("<PLAYER_LEVEL_UP level=\"" + level.ToString(CultureInfo.InvariantCulture) + "\"/>");
            }
            player["level"] = (double)level;
            player["exp"] = exp;
            player["expCurrLevel"] = need;
        }

        private static List<XmlElement> Elements(XmlElement parent)
        {
            List<XmlElement> elements = new List<XmlElement>();
            foreach (XmlNode node in parent.ChildNodes)
                if (node is XmlElement) elements.Add((XmlElement)node);
            return elements;
        }

        private static int Number(XmlElement e, string name)
        {
            int value;
            return int.TryParse(e.GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }
    }
}
