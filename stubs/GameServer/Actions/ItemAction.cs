// Part of the game-server stand-in: the commands of the client's ItemAction.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>ItemAction: the materials of the player's warehouse. A change answers the player.</summary>
    public class ItemAction : ActionHandler
    {
        /// <summary>getTestItems, the test platform's tool: ten of every material in the warehouse.</summary>
        public object[] getTestItems(Request request)
        {
            foreach (Dictionary<string, object> config in request.State.Configs.Values.Where(c => Obj.ClassOf(c) == "MaterialConfig").ToList())
                Armory.Give(request.State, request.Player, "materials", Obj.GetString(config, "label"), 10);
            Armory.Derive(request.State, request.Player);
            return new object[] { request.Player };
        }

        /// <summary>
        /// composeMaterial(materialId): fuses composeNeed of the material into one of the material its
        /// composeConfig names. Keys: MATERIAL_NOT_FOUND, MATERIAL_NOT_COMPOSABLE, MATERIAL_NOT_ENOUGH.
        /// </summary>
        public object[] composeMaterial(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> stack = Material(player, request.Get("materialId"));
            Dictionary<string, object> config = ManorRules.ConfigOf(request.State, stack);
            int need = Obj.GetInt(config, "composeNeed");
            if (need <= 0) throw new GameException("MATERIAL_NOT_COMPOSABLE", ManorRules.LabelOf(stack));
            Armory.Take(player, "materials", ManorRules.LabelOf(stack), need, "MATERIAL_NOT_ENOUGH");
            Armory.Give(request.State, player, "materials", Obj.GetString(config, "composeConfig"), 1);
            Armory.Derive(request.State, player);
            return new object[] { player };
        }

        /// <summary>
        /// decomposeItem(id, number): that many of the material go, each giving what its rules name.
        /// Keys: MATERIAL_NOT_FOUND, MATERIAL_NOT_DECOMPOSABLE, MATERIAL_NOT_ENOUGH.
        /// </summary>
        public object[] decomposeItem(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> stack = Material(player, request.Get("id"));
            Dictionary<string, object> rules = ManorRules.Rules(ManorRules.ConfigOf(request.State, stack));
            int number = request.GetInt("number");
            if (Obj.GetString(rules, "decomposeInto") == null) throw new GameException("MATERIAL_NOT_DECOMPOSABLE", ManorRules.LabelOf(stack));
            if (number < 1) throw new GameException("PARAM_INVALID", "number");
            Armory.Take(player, "materials", ManorRules.LabelOf(stack), number, "MATERIAL_NOT_ENOUGH");
            Armory.Give(request.State, player, "materials", Obj.GetString(rules, "decomposeInto"), number * Obj.GetInt(rules, "decomposeGain"));
            Armory.Derive(request.State, player);
            return new object[] { player };
        }

        private static Dictionary<string, object> Material(Dictionary<string, object> player, string id)
        {
            Dictionary<string, object> stack = Obj.Items(player, "materials").FirstOrDefault(m => ((long)Obj.GetDouble(m, "id")).ToString() == id);
            if (stack == null) throw new GameException("MATERIAL_NOT_FOUND", id);
            return stack;
        }
    }
}
