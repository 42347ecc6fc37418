// Part of the game-server stand-in: the campaign commands of the client's PlayerAction.
using System.Collections.Generic;

namespace GameServer
{
    public partial class PlayerAction
    {
        /// <summary>
        /// buyExploreChance(): one more explore chance for buyExploreTimesPrice diamonds,
        /// buyExploreTimesLimit times. Answers the Player.
        /// </summary>
        public object[] buyExploreChance(Request request)
        {
            Dictionary<string, object> player = request.Player;
            int price = Obj.GetInt(player, "buyExploreTimesPrice");
            if (Obj.GetInt(player, "buyExploreTimes") >= Obj.GetInt(player, "buyExploreTimesLimit")) throw new GameException("EXPLORE_BUY_LIMIT");
            if (Obj.GetInt(player, "token") < price) throw new GameException("TOKEN_NOT_ENOUGH", price.ToString());
            player["token"] = Obj.GetInt(player, "token") - price;
            player["buyExploreTimes"] = Obj.GetInt(player, "buyExploreTimes") + 1;
            player["exploreTimes"] = Obj.GetInt(player, "exploreTimes") + 1;
            return new object[] { Campaigns.PlayerPart(player, "token", "buyExploreTimes", "exploreTimes") };
        }
    }
}
