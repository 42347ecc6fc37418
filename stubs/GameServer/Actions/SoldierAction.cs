// Part of the game-server stand-in: the commands of the client's SoldierAction.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// SoldierAction: the soldier types ("SoldierConfig") and whether the player has unlocked them: a
    /// type opens when the training camp reaches its rules.campLevel. The player keeps one Soldier of
    /// each type (in "soldiers", made when missing): its config (requirementList: the camp level),
    /// battle data, the camp's techs for it, and unlock.
    /// </summary>
    public class SoldierAction : ActionHandler
    {
        private const string TrainingCamp = "BC_TRAINING_CAMP";

        /// <summary>viewSoldierList: every soldier type of the player.</summary>
        public object[] viewSoldierList(Request request)
        {
            return Soldiers(request).ToArray();
        }

        /// <summary>viewUnlockSoldierList: the configs of the soldier types the player has unlocked.</summary>
        public object[] viewUnlockSoldierList(Request request)
        {
            return Soldiers(request).Where(s => Obj.GetBool(s, "unlock")).Select(s => (object)Obj.GetObj(s, "config")).ToArray();
        }

        /// <summary>viewSoldierByConfig(label): the player's soldier of that config. SOLDIER_NOT_FOUND.</summary>
        public object[] viewSoldierByConfig(Request request)
        {
            string label = request.Get("label");
            Dictionary<string, object> soldier = Soldiers(request).FirstOrDefault(s => ManorRules.LabelOf(s) == label);
            if (soldier == null) throw new GameException("SOLDIER_NOT_FOUND", label);
            return new object[] { soldier };
        }

        /// <summary>The player's soldiers, brought up to date with the camp, in config order.</summary>
        private static List<Dictionary<string, object>> Soldiers(Request request)
        {
            Dictionary<string, object> player = request.Player;
            GameState state = request.State;
            Dictionary<string, object> camp = Obj.Items(Obj.GetObj(player, "manor"), "buildings").FirstOrDefault(b => ManorRules.LabelOf(b) == TrainingCamp);
            int campLevel = camp == null || Obj.GetInt(camp, "status") == ManorRules.Constructing ? 0 : Obj.GetInt(camp, "level");
            Dictionary<string, object> campView = camp != null ? Obj.GetObj(camp, "config") : ManorRules.View(state.Config(TrainingCamp));
            List<object> stored = Obj.GetList(player, "soldiers");
            List<Dictionary<string, object>> soldiers = new List<Dictionary<string, object>>();
            foreach (Dictionary<string, object> config in state.Configs.Values.Where(c => Obj.ClassOf(c) == "SoldierConfig"))
            {
                string label = Obj.GetString(config, "label");
                Dictionary<string, object> soldier = stored.Cast<Dictionary<string, object>>().FirstOrDefault(s => ManorRules.LabelOf(s) == label);
                if (soldier == null)
                {
                    soldier = Obj.New("Soldier");
                    soldier["id"] = state.NextId();
                    stored.Add(soldier);
                }
                int need = Obj.GetInt(ManorRules.Rules(config), "campLevel");
                Dictionary<string, object> view = ManorRules.View(config);
                view["requirementList"] = new List<object> { ManorRules.BuildingReq(campView, need, campLevel) };
                soldier["config"] = view;
                soldier["battleData"] = Obj.DeepCopy(Obj.GetObj(config, "battleData"));
                soldier["techList"] = (camp == null ? new List<Dictionary<string, object>>() : Obj.Items(camp, "techList"))
                    .Where(t => Obj.GetString(ManorRules.Rules(ManorRules.ConfigOf(state, t)), "soldier") == label).Cast<object>().ToList();
                soldier["unlock"] = campLevel >= need;
                soldiers.Add(soldier);
            }
            return soldiers;
        }
    }
}
