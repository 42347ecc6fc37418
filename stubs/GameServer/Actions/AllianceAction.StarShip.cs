// Part of the game-server stand-in: the alliance star ship's teams (the client's MechTeamUI).
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class AllianceAction
    {
        /// <summary>
        /// viewMemberArmysInStarShip: the members of the player's alliance, each with the team it sent
        /// to the star ship (starShipArmy, set by ArmyAction.adjustArmy type 1). ALLIANCE_NONE without one.
        /// </summary>
        public object[] viewMemberArmysInStarShip(Request request)
        {
            Social.Begin(request);
            Dictionary<string, object> alliance = Social.OwnAlliance(request);
            return Social.Members(request.State, alliance).Select(member =>
            {
                Dictionary<string, object> summary = Social.Summary(member.Player, false);
                summary["starShipArmy"] = Obj.GetObj(member.Player, "starShipArmy");
                return (object)summary;
            }).ToArray();
        }
    }
}
