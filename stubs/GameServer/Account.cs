// Part of the game-server stand-in: one login account.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// A login account: its name and password, its player (a stored "Player" tree, null until
    /// createPlayer) and the notices waiting for its next listen.
    /// </summary>
    public class Account
    {
        public string UserName;
        public string Password;
        public Dictionary<string, object> Player;
        public List<string> PendingNotifies = new List<string>();
    }
}
