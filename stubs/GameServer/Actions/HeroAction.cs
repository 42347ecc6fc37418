// Part of the game-server stand-in: the commands of the client's HeroAction.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// HeroAction: the player's heroes (pilots) and their soul stones (see <see cref="Armory"/> for the
    /// rules). A change answers the hero first, then the player.
    /// </summary>
    public class HeroAction : ActionHandler
    {
        /// <summary>getTestHeroes, the test platform's tool: every hero the player knows of joins.</summary>
        public object[] getTestHeroes(Request request)
        {
            foreach (Dictionary<string, object> hero in Obj.Items(request.Player, "heroes"))
                hero["status"] = Armory.HeroOwned;
            Armory.Derive(request.State, request.Player);
            return new object[] { request.Player };
        }

        /// <summary>viewHeroList: the player, with its heroes.</summary>
        public object[] viewHeroList(Request request)
        {
            Armory.Derive(request.State, request.Player);
            return new object[] { request.Player };
        }

        /// <summary>viewHero(id): the hero.</summary>
        public object[] viewHero(Request request)
        {
            Armory.Derive(request.State, request.Player);
            return new object[] { Armory.Hero(request.Player, request.GetDouble("id")) };
        }

        /// <summary>viewHeroLootScene(heroConfigLabel): the config of its soul stones, with where they are found.</summary>
        public object[] viewHeroLootScene(Request request)
        {
            Dictionary<string, object> heroConfig = request.State.Config(request.Get("heroConfigLabel"), "HeroConfig", "HERO_CONFIG_UNKNOWN");
            Dictionary<string, object> view = ManorRules.View(request.State.Config(Obj.GetString(ManorRules.Rules(heroConfig), "soulStone")));
            view["heroConfig"] = ManorRules.View(heroConfig);
            return new object[] { view };
        }

        /// <summary>
        /// levelUp(id): the hero one level up for its money, never above the commander's level. Keys:
        /// HERO_NOT_OWNED, HERO_LEVEL_LIMIT, MONEY_NOT_ENOUGH.
        /// </summary>
        public object[] levelUp(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> hero = Armory.Hero(player, request.GetDouble("id"));
            if (Obj.GetInt(hero, "status") != Armory.HeroOwned) throw new GameException("HERO_NOT_OWNED");
            int level = (int)Obj.GetDouble(hero, "level");
            if (level >= (int)Obj.GetDouble(player, "level")) throw new GameException("HERO_LEVEL_LIMIT");
            int cost = Armory.HeroLevelUpMoney(ManorRules.ConfigOf(request.State, hero), level);
            if (Obj.GetInt(player, "money") < cost) throw new GameException("MONEY_NOT_ENOUGH");
            player["money"] = Obj.GetInt(player, "money") - cost;
            hero["level"] = (double)(level + 1);
            Armory.Derive(request.State, player);
            return new object[] { hero, player };
        }

        /// <summary>
        /// breakthrough(id): one star more for its soul stones (a hero not yet had joins). Keys:
        /// HERO_STARS_MAX, SOUL_STONE_NOT_ENOUGH.
        /// </summary>
        public object[] breakthrough(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> hero = Armory.Hero(player, request.GetDouble("id"));
            int need = Armory.BreakthroughStones(hero);
            if (need < 0) throw new GameException("HERO_STARS_MAX");
            string stone = Obj.GetString(ManorRules.Rules(ManorRules.ConfigOf(request.State, hero)), "soulStone");
            Armory.Take(player, "soulStones", stone, need, "SOUL_STONE_NOT_ENOUGH");
            if (Obj.GetInt(hero, "status") != Armory.HeroOwned)
                hero["status"] = Armory.HeroOwned;
            else
                hero["stars"] = Obj.GetInt(hero, "stars") + 1;
            Armory.Derive(request.State, player);
            return new object[] { hero, player };
        }
    }
}
