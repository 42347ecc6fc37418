// Part of the game-server stand-in: the commands of the client's AccessoryAction.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// AccessoryAction: mecha bodies and parts (see <see cref="Armory"/> for the rules). A change to a
    /// body answers its mecha first, then the player; "true" in buyLackResource buys missing gas with
    /// gems.
    /// </summary>
    public class AccessoryAction : ActionHandler
    {
        /// <summary>getTestAccessorys, the test platform's tool: one of every part in the warehouse.</summary>
        public object[] getTestAccessorys(Request request)
        {
            foreach (Dictionary<string, object> config in request.State.Configs.Values.Where(c => Obj.ClassOf(c) == "AccessoryConfig" && Obj.GetInt(c, "type") != 0).ToList())
                Armory.Give(request.State, request.Player, "accessorys", Obj.GetString(config, "label"), 1);
            Armory.Derive(request.State, request.Player);
            return new object[] { request.Player };
        }

        /// <summary>viewPlayerSkillAccessoryList: the player (with its warehouse parts), then every part config one can fuse.</summary>
        public object[] viewPlayerSkillAccessoryList(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Armory.Derive(request.State, player);
            List<object> objects = new List<object> { player };
            foreach (Dictionary<string, object> config in request.State.Configs.Values)
            {
                if (Obj.ClassOf(config) == "AccessoryConfig" && Obj.GetInt(config, "type") != 0)
                    objects.Add(Armory.PartView(request.State, player, config));
            }
            return objects.ToArray();
        }

        /// <summary>viewAccessory(id): the part (a warehouse stack, or a mecha's body or fitted part).</summary>
        public object[] viewAccessory(Request request)
        {
            Armory.Derive(request.State, request.Player);
            return new object[] { Armory.Accessory(request.Player, request.GetDouble("id")) };
        }

        /// <summary>viewAccessoryConfig(acLabel): the config, with what building (a body) or fusing (a part) one takes.</summary>
        public object[] viewAccessoryConfig(Request request)
        {
            Dictionary<string, object> config = Config(request, request.Get("acLabel"));
            if (Obj.GetInt(config, "type") == 0) return new object[] { Armory.BlueprintView(request.State, request.Player, config) };
            return new object[] { Armory.PartView(request.State, request.Player, config) };
        }

        /// <summary>
        /// levelUpAccessory(id[, buyLackResource]): a mecha's body one level up for its gas, never above
        /// the commander's level. Keys: ACCESSORY_NOT_BODY, MECH_LEVEL_LIMIT, RESOURCE_NOT_ENOUGH,
        /// RESOURCE_CAPACITY_NOT_ENOUGH, TOKEN_NOT_ENOUGH.
        /// </summary>
        public object[] levelUpAccessory(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> mech = MechOfBody(player, request.GetDouble("id"));
            Dictionary<string, object> body = Armory.Body(mech);
            int level = Obj.GetInt(body, "level");
            if (level + 1 > (int)Obj.GetDouble(player, "level")) throw new GameException("MECH_LEVEL_LIMIT");
            Armory.PayGas(player, Armory.LevelUpGas(level), request.IsTrue("buyLackResource"));
            body["level"] = level + 1;
            Armory.Derive(request.State, player);
            return new object[] { mech, player };
        }

        /// <summary>
        /// reconstructAccessory(id): promotes a mecha (its body's id) one star for its plans. Keys:
        /// ACCESSORY_NOT_BODY, MECH_STAR_MAX, BLUEPRINT_NOT_ENOUGH.
        /// </summary>
        public object[] reconstructAccessory(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> mech = MechOfBody(player, request.GetDouble("id"));
            int stars = Obj.GetInt(mech, "generation");
            if (stars >= Armory.MaxStars) throw new GameException("MECH_STAR_MAX");
            string plan = Obj.GetString(ManorRules.Rules(ManorRules.ConfigOf(request.State, Armory.Body(mech))), "blueprint");
            Armory.Take(player, "materials", plan, Armory.PromotePlans(stars), "BLUEPRINT_NOT_ENOUGH");
            mech["generation"] = stars + 1;
            Armory.Derive(request.State, player);
            return new object[] { mech, player };
        }

        /// <summary>
        /// createNewAccessory(acLabel): fuses one part into the warehouse for its materials. Keys:
        /// ACCESSORY_NOT_PART (a body is built by createNewMech), MATERIAL_NOT_ENOUGH.
        /// </summary>
        public object[] createNewAccessory(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> config = Config(request, request.Get("acLabel"));
            if (Obj.GetInt(config, "type") == 0) throw new GameException("ACCESSORY_NOT_PART", request.Get("acLabel"));
            if (!Armory.CanFuse(player, config)) throw new GameException("MATERIAL_NOT_ENOUGH", request.Get("acLabel"));
            foreach (KeyValuePair<string, object> m in Obj.GetObj(ManorRules.Rules(config), "materials"))
                Armory.Take(player, "materials", m.Key, Convert.ToInt32(m.Value, CultureInfo.InvariantCulture), "MATERIAL_NOT_ENOUGH");
            Dictionary<string, object> stack = Armory.Give(request.State, player, "accessorys", request.Get("acLabel"), 1);
            Armory.Derive(request.State, player);
            return new object[] { stack, player };
        }

        /// <summary>
        /// decomposeAccessory(id, number): that many warehouse parts go, each giving back half (at
        /// least one) of each material that fused it. Keys: ACCESSORY_NOT_FOUND, ACCESSORY_NOT_ENOUGH.
        /// </summary>
        public object[] decomposeAccessory(Request request)
        {
            Dictionary<string, object> player = request.Player;
            GameState state = request.State;
            int number = request.GetInt("number");
            Dictionary<string, object> stack = Obj.Items(player, "accessorys").FirstOrDefault(a => Obj.GetDouble(a, "id") == request.GetDouble("id"));
            if (stack == null) throw new GameException("ACCESSORY_NOT_FOUND", request.Get("id"));
            if (number < 1) throw new GameException("PARAM_INVALID", "number");
            string label = ManorRules.LabelOf(stack);
            Armory.Take(player, "accessorys", label, number, "ACCESSORY_NOT_ENOUGH");
            foreach (KeyValuePair<string, object> m in Obj.GetObj(ManorRules.Rules(state.Config(label)), "materials") ?? new Dictionary<string, object>())
                Armory.Give(state, player, "materials", m.Key, number * Math.Max(1, Convert.ToInt32(m.Value, CultureInfo.InvariantCulture) / 2));
            Armory.Derive(state, player);
            return new object[] { player };
        }

        private static Dictionary<string, object> Config(Request request, string label)
        {
            return request.State.Config(label, "AccessoryConfig", "ACCESSORY_CONFIG_UNKNOWN");
        }

        /// <summary>The mecha whose body has that id; ACCESSORY_NOT_BODY for any other part.</summary>
        private static Dictionary<string, object> MechOfBody(Dictionary<string, object> player, double id)
        {
            Dictionary<string, object> mech = Armory.MechOf(player, id);
            if (mech == null || Obj.GetDouble(Armory.Body(mech), "id") != id)
            {
                Armory.Accessory(player, id);
                throw new GameException("ACCESSORY_NOT_BODY");
            }
            return mech;
        }
    }
}
