// Part of the game-server stand-in: the commands of the client's HeroConfigAction.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>HeroConfigAction: hero configs.</summary>
    public class HeroConfigAction : ActionHandler
    {
        /// <summary>viewHeroConfig(label): the config.</summary>
        public object[] viewHeroConfig(Request request)
        {
            Dictionary<string, object> config;
            if (!request.State.Configs.TryGetValue(request.Get("label"), out config) || Obj.ClassOf(config) != "HeroConfig")
                throw new GameException("HERO_CONFIG_UNKNOWN", request.Get("label"));
            return new object[] { Armory.View(config) };
        }
    }
}
