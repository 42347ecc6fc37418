// Part of the game-server stand-in: the commands of the client's RankingAction.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>RankingAction: the top players (by level or by plunder cups) and the top alliances.</summary>
    public class RankingAction : ActionHandler
    {
        /// <summary>The ranking types of viewPlayerRanking (RankingListPanel.type) and how long a ranking is.</summary>
        private const int ByLevel = 0, ByCup = 1, Length = 100;

        /// <summary>viewPlayerRanking(rankingType): the players by level (then experience) or by cups.</summary>
        public object[] viewPlayerRanking(Request request)
        {
            Social.Begin(request);
            int type = request.GetInt("rankingType");
            IEnumerable<Dictionary<string, object>> players = Social.Players(request.State).Select(a => a.Player);
            if (type == ByLevel)
                players = players.OrderByDescending(p => Obj.GetDouble(p, "level")).ThenByDescending(p => Obj.GetDouble(p, "exp"));
            else if (type == ByCup)
                players = players.OrderByDescending(p => Obj.GetInt(p, "plunderCup")).ThenByDescending(p => Obj.GetDouble(p, "level"));
            else
                throw new GameException("PARAM_INVALID", "rankingType");
            return players.Take(Length).Select(p => (object)Social.Summary(p, true)).ToArray();
        }

        /// <summary>viewAllianceRanking: the alliances by level, experience and members.</summary>
        public object[] viewAllianceRanking(Request request)
        {
            Social.Begin(request);
            return Social.RankedAlliances(request.State).Take(Length).ToArray<object>();
        }
    }
}
