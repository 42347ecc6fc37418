// Part of the game-server stand-in: the commands of the client's GiftBagAction.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>GiftBagAction: gift codes ("GiftCode" configs: the code and its loot).</summary>
    public class GiftBagAction : ActionHandler
    {
        /// <summary>
        /// activateGiftCode(activationCode): pays the code's loot, once per player (the labels used
        /// are kept in the player's usedGiftCodes). Answers the player and the LootResult.
        /// GIFT_CODE_INVALID, GIFT_CODE_USED.
        /// </summary>
        public object[] activateGiftCode(Request request)
        {
            Dictionary<string, object> player = request.Player;
            string code = request.Get("activationCode").Trim();
            Dictionary<string, object> gift = request.State.Configs.Values.FirstOrDefault(c => Obj.ClassOf(c) == "GiftCode"
                && string.Equals(Obj.GetString(c, "code"), code, StringComparison.OrdinalIgnoreCase));
            if (gift == null) throw new GameException("GIFT_CODE_INVALID", code);
            List<object> used = Obj.GetList(player, "usedGiftCodes");
            string label = Obj.GetString(gift, "label");
            if (used.Contains(label)) throw new GameException("GIFT_CODE_USED", code);
            used.Add(label);
            Dictionary<string, object> loot = Obj.New("LootResult");
            foreach (KeyValuePair<string, object> entry in Obj.GetObj(gift, "loot")) loot[entry.Key] = entry.Value;
            LootTableAction.Apply(request, loot);
            return new object[] { player, loot };
        }
    }
}
