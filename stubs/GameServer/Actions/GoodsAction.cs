// Part of the game-server stand-in: the commands of the client's GoodsAction.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>GoodsAction: buying a good by its label alone, from the store that sells it.</summary>
    public class GoodsAction : ActionHandler
    {
        /// <summary>
        /// buyGoods(label): buys the good from the store whose goods list names it, with that store's
        /// rules (see StoreAction.buyGood); STORE_GOODS_NOT_FOUND when no store sells it.
        /// </summary>
        public object[] buyGoods(Request request)
        {
            string label = request.Get("label");
            Dictionary<string, object> store = request.State.Configs.Values.FirstOrDefault(c =>
                Obj.ClassOf(c) == "Store" && Obj.GetList(c, "goods").Contains(label));
            if (store == null) throw new GameException("STORE_GOODS_NOT_FOUND", label);
            return StoreAction.Buy(request, store, label);
        }
    }
}
