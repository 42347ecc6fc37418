// Part of the game-server stand-in: the commands of the client's MaterialConfigAction.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>MaterialConfigAction: material configs.</summary>
    public class MaterialConfigAction : ActionHandler
    {
        /// <summary>viewMaterialConfig(label): the config, with where it is found (lootScene).</summary>
        public object[] viewMaterialConfig(Request request)
        {
            Dictionary<string, object> config;
            if (!request.State.Configs.TryGetValue(request.Get("label"), out config) || Obj.ClassOf(config) != "MaterialConfig")
                throw new GameException("MATERIAL_CONFIG_UNKNOWN", request.Get("label"));
            return new object[] { Armory.View(config) };
        }
    }
}
