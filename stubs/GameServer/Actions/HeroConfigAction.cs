// Part of the game-server stand-in: the commands of the client's HeroConfigAction.
namespace GameServer
{
    /// <summary>HeroConfigAction: hero configs.</summary>
    public class HeroConfigAction : ActionHandler
    {
        /// <summary>viewHeroConfig(label): the config.</summary>
        public object[] viewHeroConfig(Request request)
        {
            return new object[] { ManorRules.View(request.State.Config(request.Get("label"), "HeroConfig", "HERO_CONFIG_UNKNOWN")) };
        }
    }
}
