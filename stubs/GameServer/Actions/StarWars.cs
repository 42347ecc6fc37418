// Part of the game-server stand-in: the star war's galaxy and each player's part in it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    /// <summary>
    /// The star war (GALAXY_1 of pvpConfigs.json, shared by GalaxyAction, SolarAction and StarWarAction): solar
    /// systems held by camps (a camp's home system cannot be taken), linked by routes that cost He3 to travel;
    /// the war (StarWar, fighting while the server runs, its times set from the first look at it) and the
    /// crafts in it (SpaceCraft: the players who joined, and the players of other servers already there).
    /// <para>A player of the star-war level who has chosen a camp joins with a craft at its camp's home
    /// system; it warps along a route to a system of its camp, or attacks a neighbouring system of another
    /// (or no) camp: a battle against its garrison that takes the system for the camp and scores for the
    /// craft, for some morale. Each player's starWarData holds the war's resources collected for it as time
    /// goes (crystal and gas at their speed an hour times the system's output and the bought resource bonus,
    /// harvested into its base; He3 up to its limit), its bought bonus (battle bonus on its mechs' attack and
    /// defence in the war's battles, resource bonus, accessory multiplier; bought with star-war tokens at a
    /// price rising each time, buyBonusTimeLimit times), the rebel planets it may free (planetRebels: JSON
    /// label -> base name; a rebel planet is a base to land on) and the cargo ships it may rob (their
    /// guards).</para>
    /// <para>Server-only: the galaxy's "linked" flag and its crafts, rebel bases, guards, loot and rules;
    /// the player's starWarUpdatedAt.</para>
    /// </summary>
    internal static class StarWars
    {
        public const double HourMs = 3600 * 1000.0;
        /// <summary>GameConfiguration.planetRebelStaminaCost and cargoShipStaminaCost.</summary>
        public const int RebelStamina = 5, CargoStamina = 5;
        private static readonly string[] ServerKeys = { "label", "linked", "crafts", "rebelBases", "cargoGuards", "cargoLoot", "warRules", "garrison", "campLabel" };

        /// <summary>The galaxy, its camps and crafts linked and the war's times set on first use.</summary>
        public static Dictionary<string, object> Galaxy(Request request)
        {
            Social.Begin(request);
            Dictionary<string, object> galaxy = request.State.Config("GALAXY_1");
            if (Obj.GetBool(galaxy, "linked")) return galaxy;
            galaxy["linked"] = true;
            foreach (Dictionary<string, object> solar in Obj.Items(galaxy, "solarList").Concat(Obj.Items(galaxy, "crafts")))
                if (Obj.GetString(solar, "campLabel") != null) solar["camp"] = request.State.Config(Obj.GetString(solar, "campLabel"));
            Dictionary<string, object> war = Obj.GetObj(galaxy, "starWar");
            war["startTime"] = request.Now - Obj.GetDouble(war, "startedHoursAgo") * HourMs;
            war["prepareEndTime"] = request.Now - Obj.GetDouble(war, "preparedHoursAgo") * HourMs;
            war["fightEndTime"] = request.Now + Obj.GetDouble(war, "fightHoursLeft") * HourMs;
            war["finalEndTime"] = Obj.GetDouble(war, "fightEndTime") + Obj.GetDouble(war, "rewardHours") * HourMs;
            foreach (KeyValuePair<string, object> rebel in Obj.GetObj(galaxy, "rebelBases"))
            {
                Dictionary<string, object> rebelBase = (Dictionary<string, object>)rebel.Value;
                rebelBase["id"] = request.State.NextId();
                rebelBase["manorId"] = request.State.NextId();
                foreach (Dictionary<string, object> b in Obj.Items(rebelBase, "buildings"))
                {
                    b["_explicitType"] = "Building";
                    b["id"] = request.State.NextId();
                    b["status"] = 1;
                    b["resource"] = 0.0;
                }
            }
            return galaxy;
        }

        public static Dictionary<string, object> Rules(Request request)
        {
            return Obj.GetObj(Galaxy(request), "warRules");
        }

        public static Dictionary<string, object> Solar(Request request, double id)
        {
            Dictionary<string, object> solar = Obj.Items(Galaxy(request), "solarList").FirstOrDefault(s => Obj.GetDouble(s, "id") == id);
            if (solar == null) throw new GameException("SOLAR_NOT_FOUND", ((long)id).ToString(CultureInfo.InvariantCulture));
            return solar;
        }

        /// <summary>The route between two systems, or null.</summary>
        public static Dictionary<string, object> Route(Request request, double a, double b)
        {
            return Obj.Items(Galaxy(request), "starRouteList").FirstOrDefault(r =>
            {
                List<double> ends = Obj.Items(r, "connectSolars").Select(s => Obj.GetDouble(s, "id")).ToList();
                return ends.Contains(a) && ends.Contains(b) && a != b;
            });
        }

        public static int Side(Dictionary<string, object> holder)
        {
            Dictionary<string, object> camp = Obj.GetObj(holder, "camp");
            return camp == null ? -1 : Obj.GetInt(camp, "side");
        }

        /// <summary>The war's own object as the client gets it: its state, times and rewards.</summary>
        public static Dictionary<string, object> War(Request request)
        {
            return Obj.GetObj(Galaxy(request), "starWar");
        }

        /// <summary>A system as the client gets it: without its planets (SolarAction gives them) unless asked; its crafts.</summary>
        public static Dictionary<string, object> SolarView(Request request, Dictionary<string, object> solar, bool withPlanets)
        {
            Dictionary<string, object> view = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> entry in solar)
                if (!ServerKeys.Contains(entry.Key) && (withPlanets || entry.Key != "planetList")) view[entry.Key] = entry.Value;
            view["spaceCraftList"] = Obj.Items(Galaxy(request), "crafts").Where(c => Obj.GetDouble(c, "solarId") == Obj.GetDouble(solar, "id")).Cast<object>().ToList();
            return view;
        }

        /// <summary>The galaxy as the client gets it: its systems (without planets), routes and war.</summary>
        public static Dictionary<string, object> GalaxyView(Request request)
        {
            Dictionary<string, object> galaxy = Galaxy(request);
            Dictionary<string, object> view = Obj.New("Galaxy");
            view["id"] = galaxy["id"];
            view["name"] = galaxy["name"];
            view["solarList"] = Obj.Items(galaxy, "solarList").Select(s => (object)SolarView(request, s, false)).ToList();
            view["starRouteList"] = galaxy["starRouteList"];
            view["starWar"] = War(request);
            return view;
        }

        /// <summary>The player's craft; STAR_WAR_NOT_JOINED.</summary>
        public static Dictionary<string, object> Craft(Dictionary<string, object> player)
        {
            Dictionary<string, object> craft = Obj.GetObj(player, "spaceCraft");
            if (craft == null) throw new GameException("STAR_WAR_NOT_JOINED");
            return craft;
        }

        /// <summary>
        /// The player's star-war data as of now (made on first use): the resources collected since the last
        /// look (at the output of the system its craft is in), He3 up to its limit.
        /// </summary>
        public static Dictionary<string, object> Data(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> galaxy = Galaxy(request);
            Dictionary<string, object> data = Obj.GetObj(player, "starWarData");
            if (data == null)
            {
                data = Obj.New("StarWarData");
                data["id"] = request.State.NextId();
                foreach (KeyValuePair<string, object> entry in new Dictionary<string, object>
                {
                    { "crystal", 600.0 }, { "gas", 400.0 }, { "he3", 300.0 }, { "he3Limit", 500.0 }, { "crystalSpeed", 200.0 }, { "gasSpeed", 150.0 },
                    { "he3Speed", 20.0 }, { "resourceBonus", 0.0 }, { "resourceBonusNextLevel", 0.1 }, { "battleBonus", 0.0 },
                    { "battleBonusNextLevel", 0.05 }, { "accessoryMulti", 1 }, { "accessoryMultiNextLevel", 2 },
                    { "buyBonusTimes", 0 }, { "buyBonusTimeLimit", 3 }, { "buyBonusPrice", 50 }
                })
                    data[entry.Key] = entry.Value;
                Dictionary<string, object> rebels = new Dictionary<string, object>();
                foreach (KeyValuePair<string, object> rebel in Obj.GetObj(galaxy, "rebelBases"))
                    rebels[rebel.Key] = Obj.GetString((Dictionary<string, object>)rebel.Value, "name");
                data["planetRebels"] = JsonSerializer.Serialize(rebels);
                Dictionary<string, object> cargo = Obj.New("CargoShip");
                cargo["id"] = request.State.NextId();
                cargo["level"] = 5;
                cargo["label"] = "CARGO_1";
                cargo["name"] = "Supply Hauler";
                cargo["prefab"] = "CargoShip";
                cargo["startPlanetLabel"] = "P_SOL_1";
                cargo["targetPlanetLabel"] = "P_SOL_3";
                cargo["deportTime"] = request.Now - 0.2 * HourMs;
                cargo["arriveTime"] = request.Now + 0.8 * HourMs;
                Dictionary<string, object> army = Obj.New("Army");
                army["id"] = request.State.NextId();
                army["mechList"] = Obj.Items(galaxy, "cargoGuards").Select(g => (object)Pvp.UnitView(request.State, g)).ToList();
                cargo["army"] = army;
                data["cargoShips"] = new List<object> { cargo };
                player["starWarUpdatedAt"] = request.Now;
                player["starWarData"] = data;
            }
            double hours = (request.Now - Obj.GetDouble(player, "starWarUpdatedAt")) / HourMs;
            player["starWarUpdatedAt"] = request.Now;
            Dictionary<string, object> craft = Obj.GetObj(player, "spaceCraft");
            if (craft != null)
            {
                double rate = Obj.GetInt(Solar(request, Obj.GetDouble(craft, "solarId")), "outputMulti") * (1 + Obj.GetDouble(data, "resourceBonus")) * hours;
                data["crystal"] = Obj.GetDouble(data, "crystal") + Obj.GetDouble(data, "crystalSpeed") * rate;
                data["gas"] = Obj.GetDouble(data, "gas") + Obj.GetDouble(data, "gasSpeed") * rate;
                data["he3"] = Math.Min(Obj.GetDouble(data, "he3Limit"), Obj.GetDouble(data, "he3") + Obj.GetDouble(data, "he3Speed") * hours);
            }
            return data;
        }

        public static Dictionary<string, object> Rebels(Dictionary<string, object> data)
        {
            Dictionary<string, object> rebels = new Dictionary<string, object>();
            using (JsonDocument doc = JsonDocument.Parse(Obj.GetString(data, "planetRebels") ?? "{}"))
                foreach (JsonProperty p in doc.RootElement.EnumerateObject()) rebels[p.Name] = p.Value.GetString();
            return rebels;
        }

        /// <summary>The war's battles: the player's mechs fight with its battle bonus on attack and defence.</summary>
        public static void Bonus(Dictionary<string, object> campaign, Dictionary<string, object> data)
        {
            double rate = 1 + Obj.GetDouble(data, "battleBonus");
            foreach (Dictionary<string, object> team in Obj.Items(campaign, "battleTeamList").Where(t => !Obj.GetBool(t, "staticFlag")))
                foreach (Dictionary<string, object> mech in Obj.Items(team, "battleMechList"))
                    foreach (Dictionary<string, object> d in new[] { Obj.GetObj(mech, "battleData") }.Concat(Obj.Items(mech, "battleAccessoryList").Select(a => Obj.GetObj(a, "battleData"))))
                    {
                        Dictionary<string, object> attack = Obj.GetObj(d, "m_attr_attack"), basic = Obj.GetObj(d, "m_attr_basic");
                        attack["_bvAttackDamageBasic"] = Obj.GetDouble(attack, "_bvAttackDamageBasic") * rate;
                        basic["_defend"] = Obj.GetDouble(basic, "_defend") * rate;
                    }
        }

        /// <summary>
        /// A star-war battle's record in the player's attack log (the defender a name: a system, rebels, a ship);
        /// its result the stars, as the logs read it.
        /// </summary>
        public static Dictionary<string, object> Record(Request request, Dictionary<string, object> battle, string defender, Pvp.Report report, int scoreIncrease)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> record = Pvp.Record(request, battle, null, defender, -1, report.Rank, report);
            Dictionary<string, object> craft = Obj.GetObj(player, "spaceCraft");
            record["attackerMorale"] = Obj.GetInt(craft, "morale");
            record["attackerScoreIncrease"] = scoreIncrease;
            Pvp.Log(request, player, "attackSolarWarMails", record, false);
            return record;
        }
    }
}
