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
            return BuyChance(request, "Explore", "EXPLORE_BUY_LIMIT");
        }

        /// <summary>
        /// One more chance of a kind (Explore, Plunder: its &lt;kind&gt;Times) for buy&lt;Kind&gt;TimesPrice
        /// diamonds, counted in buy&lt;Kind&gt;Times up to buy&lt;Kind&gt;TimesLimit (<paramref name="refusal"/>
        /// past it). Answers the Player's token and counts.
        /// </summary>
        private static object[] BuyChance(Request request, string kind, string refusal)
        {
            Dictionary<string, object> player = request.Player;
            string bought = "buy" + kind + "Times", chances = kind.ToLowerInvariant() + "Times";
            int price = Obj.GetInt(player, bought + "Price");
            if (Obj.GetInt(player, bought) >= Obj.GetInt(player, bought + "Limit")) throw new GameException(refusal);
            if (Obj.GetInt(player, "token") < price) throw new GameException("TOKEN_NOT_ENOUGH", price.ToString());
            player["token"] = Obj.GetInt(player, "token") - price;
            player[bought] = Obj.GetInt(player, bought) + 1;
            player[chances] = Obj.GetInt(player, chances) + 1;
            return new object[] { Campaigns.PlayerPart(player, "token", bought, chances) };
        }
    }
}
