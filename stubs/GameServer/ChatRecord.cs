// Part of the game-server stand-in: one stored chat message.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// A "ChatMessage" as the client gets it, plus the sender's camp and alliance ids at the time
    /// it was sent (they decide who sees the camp and alliance channels).
    /// </summary>
    public class ChatRecord
    {
        public Dictionary<string, object> Message;
        public object CampId;
        public object AllianceId;
    }
}
