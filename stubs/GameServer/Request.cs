// Part of the game-server stand-in: what a command handler gets.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameServer
{
    /// <summary>
    /// One action request as a command sees it: the server state, the session's account, the
    /// request's parameters (already url-decoded), its time, and the notices to send back.
    /// </summary>
    public class Request
    {
        public Request(GameState state, Account account, Dictionary<string, string> parameters)
        {
            State = state;
            Account = account;
            Parameters = parameters;
            Now = state.Now();
            Notifies = new List<string>();
        }

        public GameState State { get; private set; }
        public Account Account { get; private set; }
        public Dictionary<string, string> Parameters { get; private set; }
        /// <summary>Server time of this request, in ms since the Unix epoch (the reply's systemTime).</summary>
        public double Now { get; private set; }
        /// <summary>Notices that go out in this reply's "notifies".</summary>
        public List<string> Notifies { get; private set; }

        /// <summary>The day of this request (UTC) as yyyy-MM-dd.</summary>
        public string Today()
        {
            return Day(Now);
        }

        /// <summary>The day (UTC) of a server time as yyyy-MM-dd.</summary>
        public static string Day(double ms)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds((long)ms).UtcDateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>The account's player; PLAYER_NOT_CREATED when it has none yet.</summary>
        public Dictionary<string, object> Player
        {
            get
            {
                if (Account.Player == null) throw new GameException("PLAYER_NOT_CREATED");
                return Account.Player;
            }
        }

        /// <summary>A parameter that must be present (it may be empty); PARAM_MISSING otherwise.</summary>
        public string Get(string name)
        {
            string value;
            if (!Parameters.TryGetValue(name, out value)) throw new GameException("PARAM_MISSING", name);
            return value;
        }

        public string Get(string name, string fallback)
        {
            string value;
            return Parameters.TryGetValue(name, out value) ? value : fallback;
        }

        /// <summary>A whole-number parameter; PARAM_INVALID when it is not one.</summary>
        public int GetInt(string name)
        {
            int value;
            if (!int.TryParse(Get(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                throw new GameException("PARAM_INVALID", name);
            return value;
        }

        /// <summary>A number parameter; PARAM_INVALID when it is not one.</summary>
        public double GetDouble(string name)
        {
            double value;
            if (!double.TryParse(Get(name), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                throw new GameException("PARAM_INVALID", name);
            return value;
        }

        /// <summary>A flag parameter: "true" in any case; anything else, or none, is false.</summary>
        public bool IsTrue(string name)
        {
            return string.Equals(Get(name, "false"), "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>A boolean parameter as the client sends it ("True"/"False"); PARAM_INVALID otherwise.</summary>
        public bool GetBool(string name)
        {
            bool value;
            if (!bool.TryParse(Get(name), out value)) throw new GameException("PARAM_INVALID", name);
            return value;
        }
    }
}
