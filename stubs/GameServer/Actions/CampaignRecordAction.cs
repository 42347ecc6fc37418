// Part of the game-server stand-in: the command of the client's CampaignRecordAction.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>CampaignRecordAction: a recorded battle of the player, to replay it.</summary>
    public class CampaignRecordAction : ActionHandler
    {
        /// <summary>viewCampaignRecord(id): the CampaignRecord of that id (its campaign as fought and its orders).</summary>
        public object[] viewCampaignRecord(Request request)
        {
            string id = request.Get("id");
            Dictionary<string, object> record = Obj.Items(request.Player, "campaignRecordList")
                .FirstOrDefault(r => ((long)Obj.GetDouble(r, "id")).ToString() == id);
            if (record == null) throw new GameException("CAMPAIGN_RECORD_NOT_FOUND", id);
            return new object[] { record };
        }
    }
}
