// Part of the game-server stand-in: the command of the client's CampaignRecordAction.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>CampaignRecordAction: a recorded battle of the player, to replay it.</summary>
    public class CampaignRecordAction : ActionHandler
    {
        /// <summary>The battle logs whose mails point at records.</summary>
        private static readonly string[] LogKeys = { "attackPlunderMails", "defencePlunderMails", "duelTowerMails", "attackSolarWarMails", "defenceSolarWarMails" };

        /// <summary>
        /// viewCampaignRecord(id): the CampaignRecord of that id (its campaign as fought and its orders),
        /// among the player's records and those its battle logs' mails point at.
        /// </summary>
        public object[] viewCampaignRecord(Request request)
        {
            string id = request.Get("id");
            Dictionary<string, object> record = Obj.Items(request.Player, "campaignRecordList")
                .Concat(LogKeys.SelectMany(key => Obj.Items(request.Player, key)).Select(m => Obj.GetObj(m, "campaignRecord")))
                .FirstOrDefault(r => r != null && ((long)Obj.GetDouble(r, "id")).ToString() == id);
            if (record == null) throw new GameException("CAMPAIGN_RECORD_NOT_FOUND", id);
            return new object[] { record };
        }
    }
}
