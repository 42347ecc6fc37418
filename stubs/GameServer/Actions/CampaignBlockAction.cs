// Part of the game-server stand-in: the commands of the client's CampaignBlockAction.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// CampaignBlockAction: the blocks of the campaign map, the timed defence block, and a block's
    /// prize for three stars in each of its campaigns. See <see cref="Campaigns"/>.
    /// </summary>
    public class CampaignBlockAction : ActionHandler
    {
        /// <summary>viewCampaignBlockList(): the map's blocks (label, name, position, level limit).</summary>
        public object[] viewCampaignBlockList(Request request)
        {
            return Campaigns.Blocks(request.State, false).Select(Campaigns.BlockSummary).ToArray<object>();
        }

        /// <summary>viewCampaignBlock(cbLabel, difficulty?): the block with its campaigns at that difficulty.</summary>
        public object[] viewCampaignBlock(Request request)
        {
            Dictionary<string, object> block = Campaigns.Block(request.State, request.Get("cbLabel"));
            return new object[] { Campaigns.BlockView(request, block, Campaigns.Difficulty(request)) };
        }

        /// <summary>viewTimingCampaignBlock(): the timed defence blocks, their campaigns open in their hours.</summary>
        public object[] viewTimingCampaignBlock(Request request)
        {
            return Campaigns.Blocks(request.State, true)
                .Select(b => Campaigns.BlockView(request, b, Campaigns.DifficultyNormal)).ToArray<object>();
        }

        /// <summary>
        /// takePerfectPassPrize(cbLabel): once every campaign of the block has three stars, gives the
        /// block's loot, once. Answers the LootResult, the block and the Player.
        /// </summary>
        public object[] takePerfectPassPrize(Request request)
        {
            Dictionary<string, object> player = request.Player;
            string label = request.Get("cbLabel");
            Dictionary<string, object> block = Campaigns.Block(request.State, label);
            List<object> taken = Obj.GetList(player, "perfectPassPrizes");
            if (taken.Contains(label)) throw new GameException("PERFECT_PASS_PRIZE_TAKEN", label);
            foreach (string cpgLabel in Obj.GetList(block, "campaigns"))
            {
                if (Campaigns.Score(player, cpgLabel, Campaigns.DifficultyNormal) < 3) throw new GameException("PERFECT_PASS_NOT_REACHED", label);
            }
            Dictionary<string, object> loot = Campaigns.Loot(request, block);
            taken.Add(label);
            return new object[] { loot, Campaigns.BlockView(request, block, Campaigns.DifficultyNormal), Campaigns.PlayerPart(player, Campaigns.LootKeys) };
        }
    }
}
