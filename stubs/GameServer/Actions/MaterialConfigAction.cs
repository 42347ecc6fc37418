// Part of the game-server stand-in: the commands of the client's MaterialConfigAction.
namespace GameServer
{
    /// <summary>MaterialConfigAction: material configs.</summary>
    public class MaterialConfigAction : ActionHandler
    {
        /// <summary>viewMaterialConfig(label): the config, with where it is found (lootScene).</summary>
        public object[] viewMaterialConfig(Request request)
        {
            return new object[] { ManorRules.View(request.State.Config(request.Get("label"), "MaterialConfig", "MATERIAL_CONFIG_UNKNOWN")) };
        }
    }
}
