// Part of the game-server stand-in: the commands of the client's MechAction.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// MechAction: the player's mechas (see <see cref="Armory"/> for the rules). A change answers the
    /// mecha first, then the player.
    /// </summary>
    public class MechAction : ActionHandler
    {
        /// <summary>getTestMechs, the test platform's tool: a new mecha of every body, its plans given.</summary>
        public object[] getTestMechs(Request request)
        {
            List<object> made = new List<object>();
            foreach (Dictionary<string, object> config in request.State.Configs.Values.Where(c => Obj.ClassOf(c) == "AccessoryConfig" && Obj.GetInt(c, "type") == 0).ToList())
            {
                Dictionary<string, object> rules = ManorRules.Rules(config);
                Armory.Give(request.State, request.Player, "materials", Obj.GetString(rules, "blueprint"), Obj.GetInt(rules, "createNeed"));
                Dictionary<string, string> body = new Dictionary<string, string> { { "mainBodyLabel", Obj.GetString(config, "label") } };
                made.Add(createNewMech(new Request(request.State, request.Account, body))[0]);
            }
            made.Add(request.Player);
            return made.ToArray();
        }

        /// <summary>viewPlayerMechList: the player (with its mechas), then every body config as a blueprint.</summary>
        public object[] viewPlayerMechList(Request request)
        {
            Dictionary<string, object> player = Derived(request);
            List<object> objects = new List<object> { player };
            foreach (Dictionary<string, object> config in request.State.Configs.Values)
            {
                if (Obj.ClassOf(config) == "AccessoryConfig" && Obj.GetInt(config, "type") == 0)
                    objects.Add(Armory.BlueprintView(request.State, player, config));
            }
            return objects.ToArray();
        }

        /// <summary>viewMech(id): the mecha.</summary>
        public object[] viewMech(Request request)
        {
            Dictionary<string, object> player = Derived(request);
            return new object[] { Armory.Mech(player, request.GetDouble("id")) };
        }

        /// <summary>
        /// createNewMech(mainBodyLabel): builds a mecha of that body (level 1, no star, its skill) for
        /// the plans it needs. BLUEPRINT_NOT_ENOUGH when short.
        /// </summary>
        public object[] createNewMech(Request request)
        {
            Dictionary<string, object> player = request.Player;
            GameState state = request.State;
            Dictionary<string, object> config = state.Config(request.Get("mainBodyLabel"), "AccessoryConfig", "MECH_BODY_UNKNOWN");
            if (Obj.GetInt(config, "type") != 0) throw new GameException("MECH_BODY_UNKNOWN", request.Get("mainBodyLabel"));
            Dictionary<string, object> rules = ManorRules.Rules(config);
            Armory.Take(player, "materials", Obj.GetString(rules, "blueprint"), Obj.GetInt(rules, "createNeed"), "BLUEPRINT_NOT_ENOUGH");

            Dictionary<string, object> body = Obj.New("Accessory");
            body["id"] = state.NextId();
            body["config"] = config;
            body["count"] = 1;
            Armory.NewPart(body, config, 0);
            Dictionary<string, object> skill = Obj.New("Skill");
            skill["id"] = state.NextId();
            skill["config"] = state.Config(Obj.GetString(rules, "skill"));
            skill["level"] = 1;
            skill["proficiency"] = 5;
            Dictionary<string, object> mech = Obj.New("Mech");
            mech["id"] = state.NextId();
            mech["generation"] = 0;
            mech["model"] = 0;
            mech["strengthen"] = 0;
            mech["color"] = Obj.GetInt(config, "color");
            mech["plus"] = 0;
            mech["accessoryList"] = new List<object> { body };
            mech["skillList"] = new List<object> { skill };
            Obj.GetList(player, "mechs").Add(mech);
            Armory.Derive(state, player);
            return new object[] { mech, player };
        }

        /// <summary>
        /// assembleAccessory(mechId, position[, accId]): fits the part its slot (1..5) needs: the
        /// warehouse part accId, or else one of that part from the warehouse; a part already fitted
        /// there goes back to the warehouse. Keys: POSITION_INVALID, ACCESSORY_NOT_FIT (not the part
        /// the slot needs), MECH_LEVEL_TOO_LOW (below the part's levelNeed), ACCESSORY_NOT_ENOUGH.
        /// </summary>
        public object[] assembleAccessory(Request request)
        {
            Dictionary<string, object> player = request.Player;
            GameState state = request.State;
            Dictionary<string, object> mech = Armory.Mech(player, request.GetDouble("mechId"));
            int position = request.GetInt("position");
            List<object> parts = Obj.GetList(ManorRules.Rules(ManorRules.ConfigOf(state, Armory.Body(mech))), "parts");
            if (position < 1 || position > parts.Count) throw new GameException("POSITION_INVALID", position.ToString(CultureInfo.InvariantCulture));
            string label = (string)parts[position - 1];
            if (request.Parameters.ContainsKey("accId"))
            {
                Dictionary<string, object> chosen = Obj.Items(player, "accessorys").FirstOrDefault(a => Obj.GetDouble(a, "id") == request.GetDouble("accId"));
                if (chosen == null) throw new GameException("ACCESSORY_NOT_FOUND", request.Get("accId"));
                if (ManorRules.LabelOf(chosen) != label) throw new GameException("ACCESSORY_NOT_FIT", ManorRules.LabelOf(chosen));
            }
            if (Obj.GetInt(Armory.Body(mech), "level") < Obj.GetInt(state.Config(label), "levelNeed"))
                throw new GameException("MECH_LEVEL_TOO_LOW", label);
            Armory.Take(player, "accessorys", label, 1, "ACCESSORY_NOT_ENOUGH");

            Dictionary<string, object> old = Armory.Fitted(mech, position);
            if (old != null)
            {
                Obj.GetList(mech, "accessoryList").Remove(old);
                Armory.Give(state, player, "accessorys", label, 1);
            }
            Dictionary<string, object> part = Obj.New("Accessory");
            part["id"] = state.NextId();
            part["config"] = state.Config(label);
            part["count"] = 1;
            Armory.NewPart(part, state.Config(label), position);
            Obj.GetList(mech, "accessoryList").Add(part);
            Armory.Derive(state, player);
            return new object[] { mech, player };
        }

        /// <summary>
        /// advanceMech(mechId): the next model, for the five parts fitted to its slots (they are
        /// used up). Keys: MECH_MODEL_MAX, MECH_ACCESSORY_NOT_FULL.
        /// </summary>
        public object[] advanceMech(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> mech = Armory.Mech(player, request.GetDouble("mechId"));
            if (Obj.GetInt(mech, "model") >= Armory.MaxModel) throw new GameException("MECH_MODEL_MAX");
            List<object> list = Obj.GetList(mech, "accessoryList");
            if (Enumerable.Range(1, Armory.Slots).Any(p => Armory.Fitted(mech, p) == null)) throw new GameException("MECH_ACCESSORY_NOT_FULL");
            list.RemoveAll(a => Obj.GetInt((Dictionary<string, object>)a, "position") > 0);
            mech["model"] = Obj.GetInt(mech, "model") + 1;
            Armory.Derive(request.State, player);
            return new object[] { mech, player };
        }

        /// <summary>
        /// decomposeMech(mechId): the mecha goes (its pilot is freed, a building it defended and the
        /// star ship's team lose it) and half the plans that built it come back.
        /// </summary>
        public object[] decomposeMech(Request request)
        {
            Dictionary<string, object> player = request.Player;
            GameState state = request.State;
            Dictionary<string, object> mech = Armory.Mech(player, request.GetDouble("mechId"));
            Dictionary<string, object> rules = ManorRules.Rules(ManorRules.ConfigOf(state, Armory.Body(mech)));
            Obj.GetList(player, "mechs").Remove(mech);
            foreach (Dictionary<string, object> b in Obj.Items(Obj.GetObj(player, "manor") ?? new Dictionary<string, object>(), "buildings"))
            {
                if (Obj.GetObj(b, "defenceMech") != null && Obj.GetDouble(Obj.GetObj(b, "defenceMech"), "id") == Obj.GetDouble(mech, "id"))
                    b["defenceMech"] = null;
            }
            Dictionary<string, object> army = Obj.GetObj(player, "starShipArmy");
            if (army != null) Obj.GetList(army, "mechList").Remove(mech);
            Armory.Give(state, player, "materials", Obj.GetString(rules, "blueprint"), Obj.GetInt(rules, "createNeed") / 2);
            Armory.Derive(state, player);
            return new object[] { player };
        }

        /// <summary>
        /// appointPilot(mechId, heroId): the hero pilots the mecha (leaving the one it piloted; the
        /// mecha's pilot is freed). Keys: HERO_NOT_OWNED (only its soul stones are had),
        /// HERO_NOT_ADAPT (the hero does not pilot mechas of that type).
        /// </summary>
        public object[] appointPilot(Request request)
        {
            Dictionary<string, object> player = request.Player;
            GameState state = request.State;
            Dictionary<string, object> mech = Armory.Mech(player, request.GetDouble("mechId"));
            Dictionary<string, object> hero = Armory.Hero(player, request.GetDouble("heroId"));
            Dictionary<string, object> heroConfig = ManorRules.ConfigOf(state, hero);
            if (Obj.GetInt(hero, "status") != Armory.HeroOwned) throw new GameException("HERO_NOT_OWNED");
            string adapt = Obj.GetString(heroConfig, "adaptAbilitys");
            string mechType = Obj.GetInt(ManorRules.ConfigOf(state, Armory.Body(mech)), "mechType").ToString(CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(adapt) && !adapt.Split(',').Contains(mechType)) throw new GameException("HERO_NOT_ADAPT", mechType);
            string label = Obj.GetString(heroConfig, "label");
            foreach (Dictionary<string, object> m in Obj.Items(player, "mechs"))
            {
                if (Obj.GetString(m, "pilot") == label) m.Remove("pilot");
            }
            mech["pilot"] = label;
            Armory.Derive(state, player);
            return new object[] { mech, hero };
        }

        /// <summary>viewMechEvoluteInfo(mechId): the mecha, whose evoluteReqList is what its next evolution takes.</summary>
        public object[] viewMechEvoluteInfo(Request request)
        {
            Dictionary<string, object> player = Derived(request);
            return new object[] { Armory.Mech(player, request.GetDouble("mechId")) };
        }

        /// <summary>
        /// evoluteMech(mechId): the next evolution step (plus; three make the next color) for its
        /// circuits and gas. Keys: MECH_COLOR_MAX, MATERIAL_NOT_ENOUGH, RESOURCE_NOT_ENOUGH.
        /// </summary>
        public object[] evoluteMech(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> mech = Armory.Mech(player, request.GetDouble("mechId"));
            if (Obj.GetInt(mech, "color") >= Armory.MaxColor) throw new GameException("MECH_COLOR_MAX");
            if (Obj.GetInt(player, "gas") < Armory.EvoluteGas(mech)) throw new GameException("RESOURCE_NOT_ENOUGH", ManorRules.Gas.ToString(CultureInfo.InvariantCulture));
            Armory.Take(player, "materials", "MAT_CIRCUIT", Armory.EvoluteCircuits(mech), "MATERIAL_NOT_ENOUGH");
            Armory.PayGas(player, Armory.EvoluteGas(mech), false);
            int plus = Obj.GetInt(mech, "plus") + 1;
            if (plus == Armory.PlusPerColor)
            {
                plus = 0;
                mech["color"] = Obj.GetInt(mech, "color") + 1;
            }
            mech["plus"] = plus;
            Armory.Derive(request.State, player);
            return new object[] { mech, player };
        }

        private static Dictionary<string, object> Derived(Request request)
        {
            Armory.Derive(request.State, request.Player);
            return request.Player;
        }
    }
}
