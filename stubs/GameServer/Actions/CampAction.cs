// Part of the game-server stand-in: the commands of the client's CampAction.
using System.Linq;

namespace GameServer
{
    /// <summary>CampAction: the camps a player may choose ("Camp" configs: side, name, prize).</summary>
    public class CampAction : ActionHandler
    {
        /// <summary>viewCamps: the camps by side.</summary>
        public object[] viewCamps(Request request)
        {
            return Social.Camps(request.State).ToArray<object>();
        }
    }
}
