// Part of the game-server stand-in: the state it serves, loaded from its data files and kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// Everything one running server holds: accounts (with their players), the shared configs by
    /// label, the new-player template, the chat, the sessions and the id counter. Loaded from a data
    /// folder at start; changes stay in memory (the files are not written back).
    /// <para>Data files: accounts.json (array of {userName, password, player?}), player.*.json (parts
    /// every player gets, key by key), newPlayer.json
    /// (the "Player" tree a new commander starts with) and every *Configs.json (arrays of config
    /// objects, each with a unique "label"). Inside players and configs, a "config" key whose value
    /// is a string names a config by label and is replaced by that (shared) config object.</para>
    /// </summary>
    public class GameState
    {
        public readonly List<Account> Accounts = new List<Account>();
        public readonly Dictionary<string, Dictionary<string, object>> Configs = new Dictionary<string, Dictionary<string, object>>();
        public readonly Dictionary<string, Account> Sessions = new Dictionary<string, Account>();
        public readonly List<ChatRecord> Chat = new List<ChatRecord>();
        /// <summary>The paid recharges: the day (as Request.Today) and the money paid.</summary>
        public readonly List<KeyValuePair<string, int>> Recharges = new List<KeyValuePair<string, int>>();
        /// <summary>The new-player template as read (config labels not yet replaced).</summary>
        public Dictionary<string, object> NewPlayerTemplate;

        private double lastId;
        private double lastChatTime;

        public static GameState Load(string dataFolder)
        {
            GameState state = new GameState();
            foreach (string file in Directory.GetFiles(dataFolder, "*Configs.json"))
            {
                foreach (object item in (List<object>)Json.ReadFile(file))
                {
                    Dictionary<string, object> config = (Dictionary<string, object>)item;
                    state.Configs.Add(Obj.GetString(config, "label"), config);
                }
            }
            foreach (Dictionary<string, object> config in state.Configs.Values) state.ResolveConfigs(config);

            state.NewPlayerTemplate = (Dictionary<string, object>)Json.ReadFile(Path.Combine(dataFolder, "newPlayer.json"));
            // player.*.json: parts of a player (keys such as mechs or heroes) that every player has,
            // the new-player template and the accounts' players alike; a part's key replaces the player's.
            List<Dictionary<string, object>> parts = new List<Dictionary<string, object>>();
            foreach (string file in Directory.GetFiles(dataFolder, "player.*.json").OrderBy(f => f, StringComparer.Ordinal))
                parts.Add((Dictionary<string, object>)Json.ReadFile(file));
            Action<Dictionary<string, object>> addParts = player =>
            {
                foreach (Dictionary<string, object> part in parts)
                    foreach (KeyValuePair<string, object> entry in part)
                        player[entry.Key] = Obj.DeepCopy(entry.Value);
            };
            addParts(state.NewPlayerTemplate);
            foreach (object item in (List<object>)Json.ReadFile(Path.Combine(dataFolder, "accounts.json")))
            {
                Dictionary<string, object> a = (Dictionary<string, object>)item;
                Account account = new Account();
                account.UserName = Obj.GetString(a, "userName");
                account.Password = Obj.GetString(a, "password");
                account.Player = Obj.GetObj(a, "player");
                if (account.Player != null) addParts(account.Player);
                if (account.Player != null) state.ResolveConfigs(account.Player);
                state.Accounts.Add(account);
            }

            // Ids go out as numbers the client keeps as doubles; new ones continue above every id in the data.
            Action<Dictionary<string, object>> noteId = obj =>
            {
                if (!obj.ContainsKey("id")) return;
                double id = Obj.GetDouble(obj, "id");
                obj["id"] = id;
                state.lastId = Math.Max(state.lastId, id);
            };
            foreach (Dictionary<string, object> config in state.Configs.Values) Obj.Walk(config, noteId);
            foreach (Account account in state.Accounts) Obj.Walk(account.Player, noteId);
            Obj.Walk(state.NewPlayerTemplate, noteId);
            return state;
        }

        /// <summary>Server time in ms since the Unix epoch.</summary>
        public double Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        /// <summary>A fresh object id.</summary>
        public double NextId()
        {
            lastId += 1;
            return lastId;
        }

        /// <summary>
        /// The creation time for a new chat message: now, but always later than the previous one,
        /// since the client keeps one chat row per createTime.
        /// </summary>
        public double NextChatTime()
        {
            lastChatTime = Math.Max(Now(), lastChatTime + 1);
            return lastChatTime;
        }

        public Account FindAccount(string userName)
        {
            foreach (Account account in Accounts)
            {
                if (string.Equals(account.UserName, userName, StringComparison.OrdinalIgnoreCase)) return account;
            }
            return null;
        }

        public Account FindAccountByPlayerName(string name)
        {
            foreach (Account account in Accounts)
            {
                if (account.Player != null && string.Equals(Obj.GetString(account.Player, "name"), name, StringComparison.OrdinalIgnoreCase))
                    return account;
            }
            return null;
        }

        public Dictionary<string, object> Config(string label)
        {
            Dictionary<string, object> config;
            if (!Configs.TryGetValue(label, out config)) throw new InvalidDataException("No config labelled " + label + ".");
            return config;
        }

        /// <summary>The config of that label when it is of that class; <paramref name="refusal"/> otherwise.</summary>
        public Dictionary<string, object> Config(string label, string className, string refusal)
        {
            Dictionary<string, object> config;
            if (label == null || !Configs.TryGetValue(label, out config) || Obj.ClassOf(config) != className) throw new GameException(refusal, label);
            return config;
        }

        /// <summary>
        /// Gives <paramref name="account"/> a player made from the new-player template: a copy with
        /// fresh ids, the given name and the account's user name, its config labels resolved.
        /// </summary>
        public Dictionary<string, object> CreatePlayer(Account account, string name)
        {
            Dictionary<string, object> player = (Dictionary<string, object>)Obj.DeepCopy(NewPlayerTemplate);
            Obj.Walk(player, obj =>
            {
                if (obj.ContainsKey("id")) obj["id"] = NextId();
            });
            player["name"] = name;
            player["userName"] = account.UserName;
            ResolveConfigs(player);
            account.Player = player;
            return player;
        }

        /// <summary>Queues a notice for the account's next listen.</summary>
        public void Notify(Account account, string notice)
        {
            account.PendingNotifies.Add(notice);
        }

        /// <summary>Replaces each "config": "LABEL" in a tree by the config of that label.</summary>
        private void ResolveConfigs(object value)
        {
            Dictionary<string, object> obj = value as Dictionary<string, object>;
            if (obj != null)
            {
                foreach (string key in new List<string>(obj.Keys))
                {
                    string label = obj[key] as string;
                    if (key == "config" && label != null)
                        obj[key] = Config(label);
                    else
                        ResolveConfigs(obj[key]);
                }
                return;
            }
            List<object> list = value as List<object>;
            if (list != null)
            {
                foreach (object item in list) ResolveConfigs(item);
            }
        }
    }
}
