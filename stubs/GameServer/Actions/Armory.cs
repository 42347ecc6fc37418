// Part of the game-server stand-in: a player's mechas, parts, heroes, skills and materials as each is kept
// and sent, and the rules their commands share.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// The mechas, parts ("accessorys"), heroes, soul stones and materials of a player, shared by
    /// MechAction, AccessoryAction, HeroAction, SkillAction, ItemAction, ArmyAction and the package and
    /// defence commands. What is kept: a mecha's body (position 0) and fitted parts (1..5) with their
    /// levels, its stars (generation), advance (model), quality (color, plus), skills and pilot ("pilot",
    /// the hero's config label); a hero's level, stars, status and skills; stacks of parts, soul stones
    /// and materials by count. <see cref="Derive"/> fills in everything else the client reads before a
    /// command answers: config views (copies without "rules") with the player's requirement lists,
    /// levels, battle values, slot states, pilots.
    /// <para>Rules: a body levels up for gas (GasPerLevel x level), never above the commander's level;
    /// a promotion (a star; stars count from 0, up to 5) takes PlansPerStar x (stars + 1) of its
    /// plan; an advance (model, up to 4) takes the five parts fitted to its slots; an evolution (plus,
    /// three make the next color, up to red) takes circuits and gas; each star adds 10 %, each model
    /// 20 %, each evolution step 5 % to the body's values, and fitted parts add their bonus. A hero
    /// levels up for money, never above the commander's level; a breakthrough takes 10 x stars of its
    /// soul stones (up to 5 stars). A skill trains up to level 20 for as many manuals as its level.</para>
    /// </summary>
    public static class Armory
    {
        /// <summary>MechAccPosStatus numbers.</summary>
        public const int Equiped = -1, AccLack = 0, HaveToEquip = 1, HaveLevelLow = 2, ComposeToEquip = 3, ComposeLevelLow = 4;
        public const int Slots = 5, MaxStars = 5, MaxModel = 4, MaxColor = 5, PlusPerColor = 3, MaxSkillLevel = 20;
        public const int GasPerLevel = 100, PlansPerStar = 5, StonesPerStar = 10;
        /// <summary>Mech.mechType of a command ship.</summary>
        public const int CommandShip = 5;
        /// <summary>Hero.status of a hero one has (1: only its soul stones are collected).</summary>
        public const int HeroOwned = 0;

        // ---------------------------------------------------------------- lookups

        public static Dictionary<string, object> Mech(Dictionary<string, object> player, double id)
        {
            foreach (Dictionary<string, object> mech in Obj.Items(player, "mechs"))
                if (Obj.GetDouble(mech, "id") == id) return mech;
            throw new GameException("MECH_NOT_FOUND", Id(id));
        }

        public static Dictionary<string, object> Hero(Dictionary<string, object> player, double id)
        {
            foreach (Dictionary<string, object> hero in Obj.Items(player, "heroes"))
                if (Obj.GetDouble(hero, "id") == id) return hero;
            throw new GameException("HERO_NOT_FOUND", Id(id));
        }

        /// <summary>The body of a mecha (its accessory at position 0).</summary>
        public static Dictionary<string, object> Body(Dictionary<string, object> mech)
        {
            return Obj.Items(mech, "accessoryList").First(a => Obj.GetInt(a, "position") == 0);
        }

        /// <summary>The part fitted to a slot (1..5) of a mecha, or null.</summary>
        public static Dictionary<string, object> Fitted(Dictionary<string, object> mech, int position)
        {
            return Obj.Items(mech, "accessoryList").FirstOrDefault(a => Obj.GetInt(a, "position") == position);
        }

        /// <summary>The mecha a part (body or fitted) belongs to, or null for a part in the warehouse.</summary>
        public static Dictionary<string, object> MechOf(Dictionary<string, object> player, double accessoryId)
        {
            return Obj.Items(player, "mechs").FirstOrDefault(m => Obj.Items(m, "accessoryList").Any(a => Obj.GetDouble(a, "id") == accessoryId));
        }

        /// <summary>A part, the body or fitted part of a mecha or a warehouse stack; ACCESSORY_NOT_FOUND.</summary>
        public static Dictionary<string, object> Accessory(Dictionary<string, object> player, double id)
        {
            IEnumerable<Dictionary<string, object>> all = Obj.Items(player, "accessorys")
                .Concat(Obj.Items(player, "mechs").SelectMany(m => Obj.Items(m, "accessoryList")));
            foreach (Dictionary<string, object> acc in all)
                if (Obj.GetDouble(acc, "id") == id) return acc;
            throw new GameException("ACCESSORY_NOT_FOUND", Id(id));
        }

        public static Dictionary<string, object> Skill(Dictionary<string, object> player, double id)
        {
            IEnumerable<Dictionary<string, object>> owners = Obj.Items(player, "mechs").Concat(Obj.Items(player, "heroes"));
            foreach (Dictionary<string, object> skill in owners.SelectMany(o => Obj.Items(o, "skillList")))
                if (Obj.GetDouble(skill, "id") == id) return skill;
            throw new GameException("SKILL_NOT_FOUND", Id(id));
        }

        /// <summary>The hero a mecha's pilot label names, or null.</summary>
        public static Dictionary<string, object> PilotOf(Dictionary<string, object> player, Dictionary<string, object> mech)
        {
            string pilot = Obj.GetString(mech, "pilot");
            return pilot == null ? null : Obj.Items(player, "heroes").FirstOrDefault(h => ManorRules.LabelOf(h) == pilot);
        }

        private static string Id(double id)
        {
            return ((long)id).ToString(CultureInfo.InvariantCulture);
        }

        // ---------------------------------------------------------------- stacks

        /// <summary>How many the player holds of a stack (materials, accessorys, soulStones) by config label.</summary>
        public static int Count(Dictionary<string, object> player, string key, string label)
        {
            return Obj.Items(player, key).Where(s => ManorRules.LabelOf(s) == label).Sum(s => Obj.GetInt(s, "count"));
        }

        /// <summary>Takes <paramref name="number"/> of a stack; <paramref name="refusal"/> when short. An emptied stack goes.</summary>
        public static void Take(Dictionary<string, object> player, string key, string label, int number, string refusal)
        {
            if (Count(player, key, label) < number) throw new GameException(refusal, label);
            List<object> stacks = Obj.GetList(player, key);
            foreach (Dictionary<string, object> stack in stacks.Cast<Dictionary<string, object>>().ToList())
            {
                if (number == 0) break;
                if (ManorRules.LabelOf(stack) != label) continue;
                int taken = Math.Min(number, Obj.GetInt(stack, "count"));
                stack["count"] = Obj.GetInt(stack, "count") - taken;
                number -= taken;
                if (Obj.GetInt(stack, "count") == 0) stacks.Remove(stack);
            }
        }

        /// <summary>Adds <paramref name="number"/> to the player's stack of that config, or makes one; answers the stack.</summary>
        public static Dictionary<string, object> Give(GameState state, Dictionary<string, object> player, string key, string label, int number)
        {
            Dictionary<string, object> stack = Obj.Items(player, key).FirstOrDefault(s => ManorRules.LabelOf(s) == label);
            if (stack == null)
            {
                Dictionary<string, object> config = state.Config(label);
                stack = Obj.New(key == "materials" ? "Material79" : key == "soulStones" ? "SoulStone" : "Accessory");
                stack["id"] = state.NextId();
                stack["config"] = config;
                stack["count"] = 0;
                if (key == "accessorys") NewPart(stack, config, -1);
                Obj.GetList(player, key).Add(stack);
            }
            stack["count"] = Obj.GetInt(stack, "count") + number;
            return stack;
        }

        /// <summary>The values of a new part (or body) at a position.</summary>
        public static void NewPart(Dictionary<string, object> acc, Dictionary<string, object> config, int position)
        {
            acc["position"] = position;
            acc["level"] = 1;
            acc["color"] = Obj.GetInt(config, "color");
            acc["plus"] = 0;
            acc["prefix"] = -1;
        }

        /// <summary>Whether the player holds the materials that fuse one of a part.</summary>
        public static bool CanFuse(Dictionary<string, object> player, Dictionary<string, object> partConfig)
        {
            Dictionary<string, object> materials = Obj.GetObj(ManorRules.Rules(partConfig), "materials") ?? new Dictionary<string, object>();
            return materials.Count > 0 && materials.All(m => Count(player, "materials", m.Key) >= Convert.ToInt32(m.Value, CultureInfo.InvariantCulture));
        }

        // ---------------------------------------------------------------- costs

        /// <summary>Gas a body's level-up costs.</summary>
        public static int LevelUpGas(int level)
        {
            return GasPerLevel * level;
        }

        /// <summary>Plans a promotion from <paramref name="stars"/> takes.</summary>
        public static int PromotePlans(int stars)
        {
            return PlansPerStar * (stars + 1);
        }

        /// <summary>Money a hero's level-up costs.</summary>
        public static int HeroLevelUpMoney(Dictionary<string, object> heroConfig, int level)
        {
            return Obj.GetInt(ManorRules.Rules(heroConfig), "moneyPerLevel") * level;
        }

        /// <summary>Soul stones the next breakthrough takes (a hero not yet had: to have it); -1 at the top.</summary>
        public static int BreakthroughStones(Dictionary<string, object> hero)
        {
            int stars = Obj.GetInt(hero, "stars");
            if (Obj.GetInt(hero, "status") != HeroOwned) return StonesPerStar;
            return stars >= MaxStars ? -1 : StonesPerStar * stars;
        }

        /// <summary>An evolution step (3 per color, plus the plus) and its cost: circuits, then gas.</summary>
        public static int EvoluteStep(Dictionary<string, object> mech)
        {
            return PlusPerColor * Obj.GetInt(mech, "color") + Obj.GetInt(mech, "plus");
        }

        public static int EvoluteCircuits(Dictionary<string, object> mech)
        {
            return 2 * (EvoluteStep(mech) + 1);
        }

        public static int EvoluteGas(Dictionary<string, object> mech)
        {
            return 300 * (EvoluteStep(mech) + 1);
        }

        /// <summary>Takes gas; a lack is bought with gems when <paramref name="buyLack"/> (100 a gem, rounded up).</summary>
        public static void PayGas(Dictionary<string, object> player, int gas, bool buyLack)
        {
            ManorRules.Pay(player, new List<object> { ManorRules.PlayerReq(ManorRules.Gas, gas, Obj.GetInt(player, "gas")) }, buyLack, 0);
        }

        // ---------------------------------------------------------------- battle values

        /// <summary>
        /// A mecha's battle values: its body's base values plus growth x (level - 1), raised 10 % a
        /// star, 20 % a model and 5 % an evolution step above its body's color, then
        /// the bonus of each fitted part added.
        /// </summary>
        public static Dictionary<string, object> MechBattleData(GameState state, Dictionary<string, object> mech)
        {
            Dictionary<string, object> body = Body(mech);
            Dictionary<string, object> config = ManorRules.ConfigOf(state, body);
            Dictionary<string, object> rules = ManorRules.Rules(config);
            Dictionary<string, object> b = Obj.GetObj(rules, "base");
            Dictionary<string, object> growth = Obj.GetObj(rules, "growth");
            int level = Obj.GetInt(body, "level");
            double rate = 1 + 0.1 * Obj.GetInt(mech, "generation") + 0.2 * Obj.GetInt(mech, "model")
                + 0.05 * (EvoluteStep(mech) - PlusPerColor * Obj.GetInt(config, "color"));
            double hp = (Obj.GetDouble(b, "hp") + Obj.GetDouble(growth, "hp") * (level - 1)) * rate;
            double defend = (Obj.GetDouble(b, "defend") + Obj.GetDouble(growth, "defend") * (level - 1)) * rate;
            double attack = (Obj.GetDouble(b, "attack") + Obj.GetDouble(growth, "attack") * (level - 1)) * rate;
            foreach (Dictionary<string, object> part in Obj.Items(mech, "accessoryList").Where(a => Obj.GetInt(a, "position") > 0))
            {
                Dictionary<string, object> bonus = Obj.GetObj(ManorRules.Rules(ManorRules.ConfigOf(state, part)), "bonus");
                hp += Obj.GetDouble(bonus, "hp");
                defend += Obj.GetDouble(bonus, "defend");
                attack += Obj.GetDouble(bonus, "attack");
            }
            Dictionary<string, object> data = BattleData(b, Math.Round(hp), Math.Round(defend), Math.Round(attack));
            foreach (Dictionary<string, object> skill in Obj.Items(mech, "skillList").Take(1))
                Obj.GetObj(data, "m_attr_attack")["_skillName"] = SkillSetting(ManorRules.ConfigOf(state, skill), Obj.GetInt(skill, "level"), Math.Round(attack));
            return data;
        }

        /// <summary>A mecha skill's battle setting ("name:..;damage:..;range:..;scope:..") at a level, for the mecha's attack.</summary>
        public static string SkillSetting(Dictionary<string, object> skillConfig, int level, double attack)
        {
            Dictionary<string, object> rules = ManorRules.Rules(skillConfig);
            Dictionary<string, object> battle = Obj.GetObj(rules, "battle");
            double percent = Obj.GetDouble(battle, "damage") + Obj.GetDouble(rules, "perLevel") * (level - 1);
            return string.Format(CultureInfo.InvariantCulture, "name:{0};damage:{1};range:{2};scope:{3}", Obj.GetString(skillConfig, "name"),
                Math.Round(attack * percent / 100), Obj.GetDouble(battle, "range"), Obj.GetDouble(battle, "scope"));
        }

        /// <summary>A BattleData with these values and the rest of <paramref name="b"/> (a body's base, or null for a part's bonus).</summary>
        public static Dictionary<string, object> BattleData(Dictionary<string, object> b, double hp, double defend, double attack)
        {
            Dictionary<string, object> basic = Obj.New("UnitAttributeBasic");
            basic["_hpMax"] = hp;
            basic["_initHp"] = hp;
            basic["_defend"] = defend;
            basic["_defendType"] = Obj.GetInt(b, "defendType");
            basic["_isFlying"] = Obj.GetBool(b, "flying");
            basic["_unitSize"] = Obj.GetDouble(b, "size");
            basic["_mpMax"] = Obj.GetDouble(b, "mana");
            basic["_initMp"] = 0.0;
            basic["_manaRegen"] = Obj.GetDouble(b, "manaRegen");
            basic["_bodyType"] = 0;
            Dictionary<string, object> move = Obj.New("UnitAttributeMove");
            move["_movable"] = b != null;
            move["_speedMax"] = Obj.GetDouble(b, "speed");
            move["_speedAcceleration"] = Obj.GetDouble(b, "speed") * 4;
            move["_speedRotate"] = 360.0;
            move["_repathCDMax"] = 1.0;
            Dictionary<string, object> attackAttr = Obj.New("UnitAttributeAttack");
            attackAttr["_attackable"] = attack > 0;
            attackAttr["_bvAttackDamageBasic"] = attack;
            attackAttr["_bvAttackRange"] = Obj.GetDouble(b, "range");
            attackAttr["_bvAttackCDMax"] = Obj.GetDouble(b, "cd");
            attackAttr["_bvAttackSplashRange"] = Obj.GetDouble(b, "splash");
            attackAttr["_bvAttackSplashDecay"] = Obj.GetDouble(b, "splash") > 0 ? 0.5 : 0.0;
            attackAttr["_bvAttackBonusVsLightArmor"] = Obj.GetDouble(b, "bonusLight");
            attackAttr["_attackType"] = Obj.GetInt(b, "attackType");
            Dictionary<string, object> data = Obj.New("BattleData");
            data["m_attr_basic"] = basic;
            data["m_attr_move"] = move;
            data["m_attr_attack"] = attackAttr;
            return data;
        }

        // ---------------------------------------------------------------- requirements

        public static Dictionary<string, object> PlayerReq(string tip, int paType, double value, double current)
        {
            Dictionary<string, object> req = Obj.New("PlayerAttributeReq");
            req["paType"] = paType;
            return Fill(req, tip, value, current);
        }

        public static Dictionary<string, object> MaterialReq(GameState state, Dictionary<string, object> player, string tip, string label, double value)
        {
            Dictionary<string, object> req = Obj.New("MaterialReq");
            req["config"] = ManorRules.View(state.Config(label));
            return Fill(req, tip, value, Count(player, "materials", label));
        }

        /// <summary>What a slot needs: one of the part (in the warehouse), or the materials to fuse it.</summary>
        public static Dictionary<string, object> AccessoryReq(GameState state, Dictionary<string, object> player, string label)
        {
            Dictionary<string, object> config = state.Config(label);
            Dictionary<string, object> req = Obj.New("AccessoryReq");
            req["accessoryConfig"] = PartView(state, player, config);
            req["composeAble"] = CanFuse(player, config);
            return Fill(req, "strengthen", 1, Count(player, "accessorys", label));
        }

        private static Dictionary<string, object> Fill(Dictionary<string, object> req, string tip, double value, double current)
        {
            req["tip"] = tip;
            req["value"] = value;
            req["currentValue"] = current;
            req["satisfied"] = current >= value;
            return req;
        }

        /// <summary>A part's config view: what fusing one takes ("create").</summary>
        public static Dictionary<string, object> PartView(GameState state, Dictionary<string, object> player, Dictionary<string, object> config)
        {
            Dictionary<string, object> view = ManorRules.View(config);
            Dictionary<string, object> materials = Obj.GetObj(ManorRules.Rules(config), "materials") ?? new Dictionary<string, object>();
            view["requirementList"] = materials.Select(m => (object)MaterialReq(state, player, "create", m.Key, Convert.ToDouble(m.Value, CultureInfo.InvariantCulture))).ToList();
            return view;
        }

        /// <summary>A body's config view as a blueprint of the depot: the plans that build one ("create").</summary>
        public static Dictionary<string, object> BlueprintView(GameState state, Dictionary<string, object> player, Dictionary<string, object> config)
        {
            Dictionary<string, object> rules = ManorRules.Rules(config);
            Dictionary<string, object> view = ManorRules.View(config);
            view["requirementList"] = new List<object> { MaterialReq(state, player, "create", Obj.GetString(rules, "blueprint"), Obj.GetInt(rules, "createNeed")) };
            return view;
        }

        /// <summary>
        /// A body's config view in its mecha: the plans its promotion takes ("reconstruct"), the gas and
        /// commander level its level-up needs ("levelUp") and the part each slot needs ("strengthen").
        /// </summary>
        public static Dictionary<string, object> BodyView(GameState state, Dictionary<string, object> player, Dictionary<string, object> mech)
        {
            Dictionary<string, object> body = Body(mech);
            Dictionary<string, object> config = ManorRules.ConfigOf(state, body);
            Dictionary<string, object> rules = ManorRules.Rules(config);
            int level = Obj.GetInt(body, "level");
            Dictionary<string, object> view = ManorRules.View(config);
            List<object> reqs = new List<object>();
            reqs.Add(MaterialReq(state, player, "create", Obj.GetString(rules, "blueprint"), Obj.GetInt(rules, "createNeed")));
            reqs.Add(MaterialReq(state, player, "reconstruct", Obj.GetString(rules, "blueprint"), PromotePlans(Obj.GetInt(mech, "generation"))));
            reqs.Add(PlayerReq("levelUp", ManorRules.Gas, LevelUpGas(level), Obj.GetInt(player, "gas")));
            reqs.Add(PlayerReq("levelUp", ManorRules.Level, level + 1, Obj.GetDouble(player, "level")));
            foreach (object part in Obj.GetList(rules, "parts"))
                reqs.Add(AccessoryReq(state, player, (string)part));
            view["requirementList"] = reqs;
            return view;
        }

        /// <summary>A skill's effect text at a level.</summary>
        public static string SkillText(Dictionary<string, object> skillConfig, int level)
        {
            Dictionary<string, object> rules = ManorRules.Rules(skillConfig);
            double value = Obj.GetDouble(rules, "base") + Obj.GetDouble(rules, "perLevel") * (level - 1);
            return string.Format(CultureInfo.InvariantCulture, Obj.GetString(rules, "text"), value);
        }

        // ---------------------------------------------------------------- derived values

        /// <summary>Fills in the derived values of the player's mechas, parts, heroes and stacks (see the class).</summary>
        public static void Derive(GameState state, Dictionary<string, object> player)
        {
            foreach (Dictionary<string, object> stack in Obj.Items(player, "accessorys"))
                DerivePart(state, player, stack);
            foreach (Dictionary<string, object> stack in Obj.Items(player, "soulStones"))
            {
                Dictionary<string, object> config = ManorRules.ConfigOf(state, stack);
                Dictionary<string, object> view = ManorRules.View(config);
                view["heroConfig"] = ManorRules.View(state.Config(Obj.GetString(ManorRules.Rules(config), "hero")));
                stack["config"] = view;
            }
            foreach (Dictionary<string, object> mech in Obj.Items(player, "mechs"))
                DeriveMech(state, player, mech);
            foreach (Dictionary<string, object> hero in Obj.Items(player, "heroes"))
                DeriveHero(state, player, hero);
            // The exchange stores' currencies: the stacks of almighty plans (type 5), advanced ones (6), equipment parts (7).
            foreach (KeyValuePair<string, int> currency in new Dictionary<string, int> { { "almightyBP", 5 }, { "seniorAlmightyBP", 6 }, { "accessoryFragment", 7 } })
                player[currency.Key] = Obj.Items(player, "materials").FirstOrDefault(m => Obj.GetInt(Obj.GetObj(m, "config"), "type") == currency.Value);
            // A pilot goes with its mecha (without the mecha again), and the mecha with its pilot.
            foreach (Dictionary<string, object> mech in Obj.Items(player, "mechs"))
            {
                Dictionary<string, object> hero = PilotOf(player, mech);
                Dictionary<string, object> heroConfig = hero == null ? null : Obj.GetObj(hero, "config");
                mech["hero"] = hero == null ? null : Without(hero, "mech");
                mech["heroPrefab"] = hero == null ? "" : Obj.GetString(heroConfig, "prefab");
                mech["heroColor"] = hero == null ? 0 : Obj.GetInt(heroConfig, "color");
            }
        }

        /// <summary>A shallow copy without one key (to send an object inside the one it refers to).</summary>
        public static Dictionary<string, object> Without(Dictionary<string, object> obj, string key)
        {
            Dictionary<string, object> copy = new Dictionary<string, object>(obj);
            copy.Remove(key);
            return copy;
        }

        private static void DerivePart(GameState state, Dictionary<string, object> player, Dictionary<string, object> part)
        {
            Dictionary<string, object> config = ManorRules.ConfigOf(state, part);
            Dictionary<string, object> bonus = Obj.GetObj(ManorRules.Rules(config), "bonus");
            part["config"] = PartView(state, player, config);
            part["battleData"] = BattleData(null, Obj.GetDouble(bonus, "hp"), Obj.GetDouble(bonus, "defend"), Obj.GetDouble(bonus, "attack"));
        }

        private static void DeriveMech(GameState state, Dictionary<string, object> player, Dictionary<string, object> mech)
        {
            Dictionary<string, object> body = Body(mech);
            Dictionary<string, object> config = ManorRules.ConfigOf(state, body);
            Dictionary<string, object> rules = ManorRules.Rules(config);
            int level = Obj.GetInt(body, "level");
            foreach (Dictionary<string, object> part in Obj.Items(mech, "accessoryList").Where(a => Obj.GetInt(a, "position") > 0))
                DerivePart(state, player, part);
            Dictionary<string, object> data = MechBattleData(state, mech);
            body["config"] = BodyView(state, player, mech);
            body["battleData"] = data;
            body["color"] = Obj.GetInt(mech, "color");
            body["plus"] = Obj.GetInt(mech, "plus");

            mech["level"] = level;
            mech["name"] = Obj.GetString(config, "name");
            mech["mechType"] = Obj.GetInt(config, "mechType");
            mech["mainBodyPrefab"] = Obj.GetString(config, "prefab");
            mech["battleData"] = data;
            Dictionary<string, object> basic = Obj.GetObj(data, "m_attr_basic");
            Dictionary<string, object> attack = Obj.GetObj(data, "m_attr_attack");
            mech["_bvAttackRange"] = Obj.GetDouble(attack, "_bvAttackRange");
            mech["maxHp"] = Obj.GetDouble(basic, "_hpMax");
            mech["restHp"] = Obj.GetDouble(basic, "_hpMax");
            mech["fightingCapacity"] = (int)(Obj.GetDouble(basic, "_hpMax") / 10 + Obj.GetDouble(basic, "_defend") * 5 + Obj.GetDouble(attack, "_bvAttackDamageBasic") * 2);
            mech["totalCapacity"] = 100 + 20 * Obj.GetInt(mech, "model");
            mech["totalWeight"] = Obj.Items(mech, "accessoryList").Where(a => Obj.GetInt(a, "position") > 0)
                .Sum(a => Obj.GetInt(ManorRules.Rules(ManorRules.ConfigOf(state, a)), "weight"));

            // The slots: a fitted part, or the state of the part the slot needs.
            List<string> prefabs = new List<string>(), states = new List<string>();
            List<object> parts = Obj.GetList(rules, "parts");
            for (int i = 0; i < parts.Count; i++)
            {
                Dictionary<string, object> partConfig = state.Config((string)parts[i]);
                prefabs.Add(Obj.GetString(partConfig, "prefab"));
                states.Add(SlotState(player, mech, i + 1, partConfig).ToString(CultureInfo.InvariantCulture));
            }
            mech["accReqPrefabs"] = string.Join(",", prefabs);
            mech["accPosStatusArr"] = string.Join(",", states);
            mech["assembleAble"] = states.Any(s => s == HaveToEquip.ToString(CultureInfo.InvariantCulture) || s == ComposeToEquip.ToString(CultureInfo.InvariantCulture));

            foreach (Dictionary<string, object> skill in Obj.Items(mech, "skillList"))
                DeriveSkill(state, player, skill);

            // The next evolution: circuits and gas, and the values it gives.
            bool top = Obj.GetInt(mech, "color") >= MaxColor;
            List<object> evolute = new List<object>
            {
                MaterialReq(state, player, "evolute", "MAT_CIRCUIT", EvoluteCircuits(mech)),
                PlayerReq("evolute", ManorRules.Gas, EvoluteGas(mech), Obj.GetInt(player, "gas")),
            };
            mech["evoluteReqList"] = evolute;
            mech["evoluteAble"] = !top && evolute.All(r => Obj.GetBool((Dictionary<string, object>)r, "satisfied"));
            int plus = Obj.GetInt(mech, "plus") + 1, color = Obj.GetInt(mech, "color");
            if (plus == PlusPerColor)
            {
                plus = 0;
                color++;
            }
            mech["nextColor"] = top ? Obj.GetInt(mech, "color") : color;
            mech["nextPlus"] = top ? Obj.GetInt(mech, "plus") : plus;
            Dictionary<string, object> next = new Dictionary<string, object>(mech);
            next["color"] = mech["nextColor"];
            next["plus"] = mech["nextPlus"];
            mech["nextEvoluteBattleData"] = MechBattleData(state, next);
        }

        /// <summary>The MechAccPosStatus of a slot (1..5).</summary>
        public static int SlotState(Dictionary<string, object> player, Dictionary<string, object> mech, int position, Dictionary<string, object> partConfig)
        {
            if (Fitted(mech, position) != null) return Equiped;
            bool levelOk = Obj.GetInt(Body(mech), "level") >= Obj.GetInt(partConfig, "levelNeed");
            if (Count(player, "accessorys", Obj.GetString(partConfig, "label")) > 0) return levelOk ? HaveToEquip : HaveLevelLow;
            if (CanFuse(player, partConfig)) return levelOk ? ComposeToEquip : ComposeLevelLow;
            return AccLack;
        }

        private static void DeriveSkill(GameState state, Dictionary<string, object> player, Dictionary<string, object> skill)
        {
            Dictionary<string, object> config = ManorRules.ConfigOf(state, skill);
            int level = Obj.GetInt(skill, "level");
            Dictionary<string, object> effect = Obj.New("Effect");
            effect["effectSetting"] = "description:" + SkillText(config, level);
            effect["nextEffectSetting"] = "description:" + SkillText(config, Math.Min(level + 1, MaxSkillLevel));
            skill["config"] = ManorRules.View(config);
            skill["effect"] = effect;
            skill["requirementList"] = new List<object> { MaterialReq(state, player, "train", "MAT_SKILL_MANUAL", level) };
        }

        private static void DeriveHero(GameState state, Dictionary<string, object> player, Dictionary<string, object> hero)
        {
            Dictionary<string, object> config = ManorRules.ConfigOf(state, hero);
            Dictionary<string, object> rules = ManorRules.Rules(config);
            int level = (int)Obj.GetDouble(hero, "level");
            Dictionary<string, object> view = ManorRules.View(config);
            view["stars"] = Obj.GetInt(hero, "stars");
            view["requirementList"] = new List<object> { PlayerReq("levelUp", ManorRules.Money, HeroLevelUpMoney(config, level), Obj.GetInt(player, "money")) };
            List<object> skills = Obj.GetList(hero, "skillList");
            foreach (Dictionary<string, object> skill in skills)
                DeriveSkill(state, player, skill);
            if (skills.Count > 0) view["skillConfig"] = Obj.GetObj((Dictionary<string, object>)skills[0], "config");
            hero["config"] = view;
            hero["soulStoneNumber"] = Count(player, "soulStones", Obj.GetString(rules, "soulStone"));
            hero["sSNForBreakThrough"] = BreakthroughStones(hero);

            List<object> effects = new List<object>();
            foreach (List<object> e in Obj.GetList(rules, "effects"))
            {
                Dictionary<string, object> effectConfig = Obj.New("EffectConfig");
                effectConfig["affectedAttribute"] = Convert.ToInt32(e[0], CultureInfo.InvariantCulture);
                effectConfig["initValue"] = Convert.ToDouble(e[1], CultureInfo.InvariantCulture);
                Dictionary<string, object> effect = Obj.New("Effect");
                effect["config"] = effectConfig;
                effect["finalValue"] = Convert.ToDouble(e[1], CultureInfo.InvariantCulture) + Convert.ToDouble(e[2], CultureInfo.InvariantCulture) * (level - 1);
                effects.Add(effect);
            }
            hero["effectList"] = effects;

            Dictionary<string, object> mech = Obj.Items(player, "mechs").FirstOrDefault(m => Obj.GetString(m, "pilot") == Obj.GetString(config, "label"));
            hero["mech"] = mech == null ? null : Without(mech, "hero");
            hero["assembleTimes"] = mech == null ? 0 : 1;
        }
    }
}
