// Part of the game-server stand-in: the commands of the client's StarWarAction.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    /// <summary>
    /// StarWarAction: the player's part in the star war (see StarWars): joining, warping and attacking a
    /// system, the rebel planets and cargo ships, the harvest, the rankings, the bonus and the rewards.
    /// </summary>
    public class StarWarAction : ActionHandler
    {
        /// <summary>
        /// joinStarWar: the player's craft enters the war at its camp's home system, with full morale, under its
        /// alliance's name if it has one. Needs the war fighting (STAR_WAR_NOT_FIGHTING), the level and the
        /// player's camp (CAMP_NOT_CHOSEN); STAR_WAR_JOINED. Answers the player's craft and star-war data, and
        /// the home system.
        /// </summary>
        public object[] joinStarWar(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Pvp.NeedLevel(player, Pvp.StarWarLevel);
            if (Obj.GetInt(StarWars.War(request), "status") != 1) throw new GameException("STAR_WAR_NOT_FIGHTING");
            Dictionary<string, object> alliance = Obj.GetObj(player, "alliance");
            Dictionary<string, object> camp = Obj.GetObj(player, "camp");
            if (camp == null) throw new GameException("CAMP_NOT_CHOSEN");
            if (Obj.GetObj(player, "spaceCraft") != null) throw new GameException("STAR_WAR_JOINED");
            Dictionary<string, object> home = Obj.Items(StarWars.Galaxy(request), "solarList")
                .First(s => Obj.GetBool(s, "isHomeStar") && StarWars.Side(s) == Obj.GetInt(camp, "side"));
            Dictionary<string, object> craft = Obj.New("SpaceCraft");
            craft["id"] = request.State.NextId();
            craft["name"] = player["name"];
            craft["allianceName"] = alliance == null ? string.Empty : alliance["name"];
            craft["serverShortName"] = "S";
            craft["solarId"] = home["id"];
            craft["status"] = 0;
            craft["preSolarId"] = 0.0;
            craft["morale"] = Obj.GetInt(StarWars.Rules(request), "joinMorale");
            craft["level"] = (int)Obj.GetDouble(player, "level");
            craft["score"] = 0;
            craft["prefab"] = player["prefab"];
            craft["camp"] = camp;
            craft["relatedId"] = player["id"];
            Obj.GetList(StarWars.Galaxy(request), "crafts").Add(craft);
            player["spaceCraft"] = craft;
            StarWars.Data(request);
            return new object[] { Campaigns.PlayerPart(player, "spaceCraft", "starWarData"), StarWars.SolarView(request, home, false) };
        }

        /// <summary>
        /// individualWarp(solarId, fromSolarId): the craft flies from its system along a route (STAR_WAR_NOT_LINKED)
        /// to a system of its camp (STAR_WAR_SOLAR_NOT_OWN) for the route's He3 (STAR_WAR_HE3_NOT_ENOUGH).
        /// Answers the craft, the star-war data and both systems.
        /// </summary>
        public object[] individualWarp(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> craft = StarWars.Craft(player);
            Dictionary<string, object> from = StarWars.Solar(request, request.GetDouble("fromSolarId"));
            Dictionary<string, object> to = StarWars.Solar(request, request.GetDouble("solarId"));
            Dictionary<string, object> data = StarWars.Data(request);
            if (Obj.GetDouble(craft, "solarId") != Obj.GetDouble(from, "id")) throw new GameException("STAR_WAR_WRONG_SOLAR");
            if (StarWars.Side(to) != StarWars.Side(craft)) throw new GameException("STAR_WAR_SOLAR_NOT_OWN");
            PayHe3(request, data, from, to);
            craft["preSolarId"] = from["id"];
            craft["solarId"] = to["id"];
            return new object[] { Campaigns.PlayerPart(player, "spaceCraft", "starWarData"), StarWars.SolarView(request, from, false), StarWars.SolarView(request, to, false) };
        }

        /// <summary>
        /// startIndividualSolarCampaign(solarId, mechIds, commandShipId?, superMechId?, fromSolarId): the craft
        /// attacks a neighbouring system of another camp (STAR_WAR_SOLAR_OWN) that is no home system
        /// (STAR_WAR_HOME_STAR), with morale left (STAR_WAR_NO_MORALE), for the route's He3: a battle against
        /// the system's garrison. Answers the battle and the star-war data.
        /// </summary>
        public object[] startIndividualSolarCampaign(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> craft = StarWars.Craft(player);
            Dictionary<string, object> from = StarWars.Solar(request, request.GetDouble("fromSolarId"));
            Dictionary<string, object> to = StarWars.Solar(request, request.GetDouble("solarId"));
            Dictionary<string, object> data = StarWars.Data(request);
            if (Obj.GetDouble(craft, "solarId") != Obj.GetDouble(from, "id")) throw new GameException("STAR_WAR_WRONG_SOLAR");
            if (StarWars.Side(to) == StarWars.Side(craft)) throw new GameException("STAR_WAR_SOLAR_OWN");
            if (Obj.GetBool(to, "isHomeStar")) throw new GameException("STAR_WAR_HOME_STAR");
            if (Obj.GetInt(craft, "morale") <= 0) throw new GameException("STAR_WAR_NO_MORALE");
            Dictionary<string, object> campaign = Pvp.Battle(request, "CPG_PVP_SOLAR_WAR", request.Get("mechIds"), null, Obj.GetString(to, "name"),
                new Dictionary<string, object> { { "battleMechList", Pvp.ConfigMechs(request.State, Obj.GetList(to, "garrison")) } });
            StarWars.Bonus(campaign, data);
            PayHe3(request, data, from, to);
            Pvp.Start(player, "solarWar", campaign, new Dictionary<string, object> { { "solarId", to["id"] }, { "fromSolarId", from["id"] } });
            return new object[] { campaign, data };
        }

        /// <summary>
        /// reportIndividualSolarCampaignResult(cpgResult, battleDamagePercent): a won attack takes the system for
        /// the craft's camp, moves the craft there and scores (and pays star-war tokens); it costs morale, a lost
        /// one more. Answers the LootResult, the craft and the player's tokens, the system and the record.
        /// </summary>
        public object[] reportIndividualSolarCampaignResult(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> rules = StarWars.Rules(request);
            Dictionary<string, object> battle = Pvp.Started(player, "solarWar");
            Pvp.Report report = Pvp.ParseReport(request);
            Dictionary<string, object> craft = StarWars.Craft(player);
            Dictionary<string, object> solar = StarWars.Solar(request, Obj.GetDouble(battle, "solarId"));
            Dictionary<string, object> loot = Obj.New("LootResult");
            int score = 0;
            if (report.Won)
            {
                solar["camp"] = craft["camp"];
                craft["preSolarId"] = battle["fromSolarId"];
                craft["solarId"] = solar["id"];
                score = Obj.GetInt(rules, "winScore");
                craft["score"] = Obj.GetInt(craft, "score") + score;
                loot = Pvp.Loot(request, "<root><group><rule type=\"MONEY\"><item type=\"STAR_WAR_TOKEN\" amount=\""
                    + Obj.GetInt(rules, "winToken").ToString(CultureInfo.InvariantCulture) + "\"/></rule></group></root>");
            }
            craft["morale"] = Math.Max(0, Obj.GetInt(craft, "morale") + Obj.GetInt(rules, report.Won ? "winMorale" : "loseMorale"));
            craft["battleEndMorale"] = craft["morale"];
            craft["scoreChange"] = score;
            craft["occupySolar"] = report.Won;
            Dictionary<string, object> record = StarWars.Record(request, battle, Obj.GetString(solar, "name"), report, score);
            return new object[] { loot, Campaigns.PlayerPart(player, "spaceCraft", "starWarToken"), StarWars.SolarView(request, solar, false), record };
        }

        /// <summary>
        /// viewPlanetRebelInfo(planetLabel): the rebel base of a planet the player may free (STAR_WAR_NO_REBEL),
        /// as a player with a base to land on.
        /// </summary>
        public object[] viewPlanetRebelInfo(Request request)
        {
            Dictionary<string, object> rebel = Rebel(request, request.Get("planetLabel"));
            Dictionary<string, object> view = Obj.New("Player");
            view["id"] = rebel["id"];
            view["name"] = rebel["name"];
            view["level"] = rebel["level"];
            view["prefab"] = rebel["prefab"];
            view["intColor"] = 13382451;
            Dictionary<string, object> manor = Obj.New("Manor");
            manor["id"] = rebel["manorId"];
            manor["width"] = ManorRules.GridSize;
            manor["height"] = ManorRules.GridSize;
            manor["buildings"] = rebel["buildings"];
            ManorRules.Derive(request.State, new Dictionary<string, object> { { "manor", manor } }, request.Now);
            view["manor"] = manor;
            return new object[] { view };
        }

        /// <summary>
        /// startPlanetRebelCampaign(planetLabel, mechIds, soldierConfigLabels, commandShipId?): lands on a rebel
        /// base, for the stamina it costs (STAMINA_NOT_ENOUGH). Answers the battle and the player's stamina.
        /// </summary>
        public object[] startPlanetRebelCampaign(Request request)
        {
            Dictionary<string, object> player = request.Player;
            string label = request.Get("planetLabel");
            Dictionary<string, object> rebel = Rebel(request, label);
            if (Obj.GetInt(player, "stamina") < StarWars.RebelStamina) throw new GameException("STAMINA_NOT_ENOUGH", StarWars.RebelStamina.ToString(CultureInfo.InvariantCulture));
            Dictionary<string, object> owner = new Dictionary<string, object>
            {
                { "manor", new Dictionary<string, object> { { "width", ManorRules.GridSize }, { "height", ManorRules.GridSize }, { "buildings", rebel["buildings"] } } }
            };
            ManorRules.Derive(request.State, owner, request.Now);
            Dictionary<string, object> campaign = Pvp.Battle(request, "CPG_PVP_PLANET_REBEL", request.Get("mechIds"), request.Get("soldierConfigLabels"),
                Obj.GetString(rebel, "name"), Pvp.BuildingUnits(request.State, Obj.Items(Obj.GetObj(owner, "manor"), "buildings").ToList(), 0, 0, null));
            StarWars.Bonus(campaign, StarWars.Data(request));
            player["stamina"] = Obj.GetInt(player, "stamina") - StarWars.RebelStamina;
            Pvp.Start(player, "rebel", campaign, new Dictionary<string, object> { { "planetLabel", label } });
            return new object[] { campaign, Campaigns.PlayerPart(player, "stamina") };
        }

        /// <summary>
        /// reportPlanetRebelCampaignResult(planetLabel, cpgResult, bssInfos): a won battle frees the planet and
        /// pays its base's loot. Answers the LootResult, the star-war data and the player, and the record.
        /// </summary>
        public object[] reportPlanetRebelCampaignResult(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> battle = Pvp.Started(player, "rebel");
            string label = request.Get("planetLabel");
            if (label != Obj.GetString(battle, "planetLabel")) throw new GameException("STAR_WAR_NO_REBEL", label);
            Pvp.Report report = Pvp.ParseReport(request);
            Dictionary<string, object> rebel = Rebel(request, label);
            Dictionary<string, object> data = StarWars.Data(request);
            Dictionary<string, object> loot = Obj.New("LootResult");
            if (report.Won)
            {
                Dictionary<string, object> rebels = StarWars.Rebels(data);
                rebels.Remove(label);
                data["planetRebels"] = JsonSerializer.Serialize(rebels);
                loot = Pvp.Loot(request, Obj.GetString(rebel, "loot"));
            }
            Dictionary<string, object> record = StarWars.Record(request, battle, Obj.GetString(rebel, "name"), report, 0);
            return new object[] { loot, data, Campaigns.PlayerPart(player, Campaigns.LootKeys.Concat(new[] { "starWarToken" }).ToArray()), record };
        }

        /// <summary>viewCargoShip(cargoShipId): a cargo ship the player may rob (STAR_WAR_NO_CARGO_SHIP), with its guards.</summary>
        public object[] viewCargoShip(Request request)
        {
            return new object[] { Cargo(request, request.Get("cargoShipId")) };
        }

        /// <summary>
        /// startRobCargoShipCampaign(cargoId, mechIds, commandShipId?, superMechId?): attacks a cargo ship on its
        /// way (STAR_WAR_CARGO_SHIP_GONE once it has arrived), for the stamina it costs: a battle against its
        /// guards. Answers the battle and the player's stamina.
        /// </summary>
        public object[] startRobCargoShipCampaign(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> cargo = Cargo(request, request.Get("cargoId"));
            if (request.Now > Obj.GetDouble(cargo, "arriveTime")) throw new GameException("STAR_WAR_CARGO_SHIP_GONE");
            if (Obj.GetInt(player, "stamina") < StarWars.CargoStamina) throw new GameException("STAMINA_NOT_ENOUGH", StarWars.CargoStamina.ToString(CultureInfo.InvariantCulture));
            Dictionary<string, object> campaign = Pvp.Battle(request, "CPG_PVP_CARGO_SHIP", request.Get("mechIds"), null, Obj.GetString(cargo, "name"),
                new Dictionary<string, object> { { "battleMechList", Pvp.ConfigMechs(request.State, Obj.GetList(StarWars.Galaxy(request), "cargoGuards")) } });
            StarWars.Bonus(campaign, StarWars.Data(request));
            player["stamina"] = Obj.GetInt(player, "stamina") - StarWars.CargoStamina;
            Pvp.Start(player, "cargo", campaign, new Dictionary<string, object> { { "cargoId", cargo["id"] } });
            return new object[] { campaign, Campaigns.PlayerPart(player, "stamina") };
        }

        /// <summary>
        /// reportRobCargoShipCampaignResult(cargoId, cpgResult): a won raid takes the ship's cargo (its loot) and
        /// the ship is gone. Answers the LootResult, the star-war data, the player and the record.
        /// </summary>
        public object[] reportRobCargoShipCampaignResult(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> battle = Pvp.Started(player, "cargo");
            Dictionary<string, object> cargo = Cargo(request, request.Get("cargoId"));
            if (Obj.GetDouble(cargo, "id") != Obj.GetDouble(battle, "cargoId")) throw new GameException("STAR_WAR_NO_CARGO_SHIP");
            Pvp.Report report = Pvp.ParseReport(request);
            Dictionary<string, object> data = StarWars.Data(request);
            Dictionary<string, object> loot = Obj.New("LootResult");
            if (report.Won)
            {
                Obj.GetList(data, "cargoShips").Remove(cargo);
                loot = Pvp.Loot(request, Obj.GetString(StarWars.Galaxy(request), "cargoLoot"));
            }
            Dictionary<string, object> record = StarWars.Record(request, battle, Obj.GetString(cargo, "name"), report, 0);
            return new object[] { loot, data, Campaigns.PlayerPart(player, Campaigns.LootKeys.Concat(new[] { "starWarToken" }).ToArray()), record };
        }

        /// <summary>
        /// gatherStarWarResource: the crystal and gas the war collected for the player go to its base, as much
        /// as its storage holds (the rest waits). Answers the star-war data and the player's crystal and gas.
        /// </summary>
        public object[] gatherStarWarResource(Request request)
        {
            Dictionary<string, object> player = request.Player;
            StarWars.Craft(player);
            Dictionary<string, object> data = StarWars.Data(request);
            foreach (string key in new[] { "crystal", "gas" })
            {
                int room = Math.Max(0, Obj.GetInt(player, key + "Capacity") - Obj.GetInt(player, key));
                int taken = Math.Min(room, (int)Obj.GetDouble(data, key));
                player[key] = Obj.GetInt(player, key) + taken;
                data[key] = Obj.GetDouble(data, key) - taken;
            }
            return new object[] { data, Campaigns.PlayerPart(player, "crystal", "gas") };
        }

        /// <summary>viewStarWarPlayerRanking(starWarId): the crafts of the war by score (STAR_WAR_NOT_FOUND).</summary>
        public object[] viewStarWarPlayerRanking(Request request)
        {
            CheckWar(request);
            List<Dictionary<string, object>> crafts = Obj.Items(StarWars.Galaxy(request), "crafts").OrderByDescending(c => Obj.GetInt(c, "score")).ToList();
            for (int i = 0; i < crafts.Count; i++) crafts[i]["ranking"] = i + 1;
            return crafts.ToArray<object>();
        }

        /// <summary>viewStarWarAllianceRanking(starWarId): the alliances of the war by the score of their crafts (of players in one).</summary>
        public object[] viewStarWarAllianceRanking(Request request)
        {
            CheckWar(request);
            List<Dictionary<string, object>> alliances = Social.Alliances(request.State);
            return Obj.Items(StarWars.Galaxy(request), "crafts").Where(c => !string.IsNullOrEmpty(Obj.GetString(c, "allianceName")))
                .GroupBy(c => Obj.GetString(c, "allianceName"))
                .Select(g =>
                {
                    Dictionary<string, object> alliance = Obj.New("Alliance");
                    Dictionary<string, object> known = alliances.FirstOrDefault(a => Obj.GetString(a, "name") == g.Key);
                    if (known != null) alliance["id"] = known["id"];
                    alliance["name"] = g.Key;
                    alliance["camp"] = Obj.GetObj(g.First(), "camp");
                    Dictionary<string, object> war = Obj.New("AllianceStarWarData");
                    war["score"] = g.Sum(c => Obj.GetInt(c, "score"));
                    alliance["allianceStarWarData"] = war;
                    return alliance;
                })
                .OrderByDescending(a => Obj.GetInt(Obj.GetObj(a, "allianceStarWarData"), "score")).ToArray<object>();
        }

        /// <summary>viewPlayerStarWarBonus: the player's star-war data with its bonus and the next one's price.</summary>
        public object[] viewPlayerStarWarBonus(Request request)
        {
            return new object[] { StarWars.Data(request) };
        }

        /// <summary>
        /// buyStarWarBonus: the next level of the bonus for buyBonusPrice star-war tokens (STAR_WAR_TOKEN_NOT_ENOUGH),
        /// buyBonusTimeLimit times (STAR_WAR_BONUS_LIMIT). Answers the star-war data and the player's tokens.
        /// </summary>
        public object[] buyStarWarBonus(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> rules = StarWars.Rules(request);
            Dictionary<string, object> data = StarWars.Data(request);
            int price = Obj.GetInt(data, "buyBonusPrice");
            if (Obj.GetInt(data, "buyBonusTimes") >= Obj.GetInt(data, "buyBonusTimeLimit")) throw new GameException("STAR_WAR_BONUS_LIMIT");
            if (Obj.GetInt(player, "starWarToken") < price) throw new GameException("STAR_WAR_TOKEN_NOT_ENOUGH", price.ToString(CultureInfo.InvariantCulture));
            player["starWarToken"] = Obj.GetInt(player, "starWarToken") - price;
            data["battleBonus"] = data["battleBonusNextLevel"];
            data["resourceBonus"] = data["resourceBonusNextLevel"];
            data["accessoryMulti"] = data["accessoryMultiNextLevel"];
            data["battleBonusNextLevel"] = Math.Round(Obj.GetDouble(data, "battleBonus") + Obj.GetDouble(rules, "bonusBattleStep"), 4);
            data["resourceBonusNextLevel"] = Math.Round(Obj.GetDouble(data, "resourceBonus") + Obj.GetDouble(rules, "bonusResourceStep"), 4);
            data["accessoryMultiNextLevel"] = Obj.GetInt(data, "accessoryMulti") + 1;
            data["buyBonusTimes"] = Obj.GetInt(data, "buyBonusTimes") + 1;
            data["buyBonusPrice"] = price + Obj.GetInt(rules, "bonusPriceStep");
            return new object[] { data, Campaigns.PlayerPart(player, "starWarToken") };
        }

        /// <summary>viewStarWarRewards: the war with its ranking rewards.</summary>
        public object[] viewStarWarRewards(Request request)
        {
            return new object[] { StarWars.War(request) };
        }

        private static void CheckWar(Request request)
        {
            if (request.GetDouble("starWarId") != Obj.GetDouble(StarWars.War(request), "id")) throw new GameException("STAR_WAR_NOT_FOUND");
        }

        /// <summary>Pays the He3 of the route between two systems (STAR_WAR_NOT_LINKED, STAR_WAR_HE3_NOT_ENOUGH).</summary>
        private static void PayHe3(Request request, Dictionary<string, object> data, Dictionary<string, object> from, Dictionary<string, object> to)
        {
            Dictionary<string, object> route = StarWars.Route(request, Obj.GetDouble(from, "id"), Obj.GetDouble(to, "id"));
            if (route == null) throw new GameException("STAR_WAR_NOT_LINKED");
            double need = Obj.GetDouble(route, "he3Need");
            if (Obj.GetDouble(data, "he3") < need) throw new GameException("STAR_WAR_HE3_NOT_ENOUGH", need.ToString(CultureInfo.InvariantCulture));
            data["he3"] = Obj.GetDouble(data, "he3") - need;
        }

        private static Dictionary<string, object> Rebel(Request request, string label)
        {
            Dictionary<string, object> rebel = Obj.GetObj(Obj.GetObj(StarWars.Galaxy(request), "rebelBases"), label);
            if (rebel == null || !StarWars.Rebels(StarWars.Data(request)).ContainsKey(label)) throw new GameException("STAR_WAR_NO_REBEL", label);
            return rebel;
        }

        private static Dictionary<string, object> Cargo(Request request, string id)
        {
            Dictionary<string, object> cargo = Obj.Items(StarWars.Data(request), "cargoShips").FirstOrDefault(c => ((long)Obj.GetDouble(c, "id")).ToString(CultureInfo.InvariantCulture) == id);
            if (cargo == null) throw new GameException("STAR_WAR_NO_CARGO_SHIP", id);
            return cargo;
        }
    }
}
