// Part of the game-server stand-in: the commands of the client's PlayerAction.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameServer
{
    /// <summary>PlayerAction: the account's player and the chat.</summary>
    public partial class PlayerAction : ActionHandler
    {
        /// <summary>Chat channels as the client numbers them (ChatWindow.ChatChannel).</summary>
        private const int ChannelSystem = 0, ChannelWorld = 1, ChannelCamp = 2, ChannelGuild = 3;
        /// <summary>ChatMessage.type of a player's message (2 is a system announce).</summary>
        private const int TypePlayer = 0;

        /// <summary>
        /// initData(mid?, v): the account's Player (with its arena data and expedition, once its level opens
        /// them), or no objects when it has none yet.
        /// </summary>
        public object[] initData(Request request)
        {
            Dictionary<string, object> player = request.Account.Player;
            if (player == null) return new object[0];
            if (Obj.GetDouble(player, "level") >= Pvp.DuelTowerLevel) DuelTowerDataAction.Data(request, player);
            if (Obj.GetDouble(player, "level") >= Pvp.ExpeditionLevel) BurningExpeditionAction.Data(request);
            return new object[] { player };
        }

        /// <summary>createPlayer(name, sex): makes the account's player from the template.</summary>
        public object[] createPlayer(Request request)
        {
            string name = request.Get("name").Trim();
            request.Get("sex");
            if (request.Account.Player != null) throw new GameException("PLAYER_EXISTS");
            if (name.Length == 0) throw new GameException("PLAYER_NAME_EMPTY");
            if (request.State.FindAccountByPlayerName(name) != null) throw new GameException("PLAYER_NAME_EXISTS", name);
            return new object[] { request.State.CreatePlayer(request.Account, name) };
        }

        /// <summary>talk(channel, msg): stores a chat message from the player and answers it.</summary>
        public object[] talk(Request request)
        {
            Dictionary<string, object> player = request.Player;
            int channel = request.GetInt("channel");
            string text = request.Get("msg");
            object campId = IdOf(player, "camp");
            object allianceId = IdOf(player, "alliance");
            bool allowed = channel == ChannelWorld
                || (channel == ChannelCamp && campId != null)
                || (channel == ChannelGuild && allianceId != null);
            if (!allowed) throw new GameException("CHAT_CHANNEL_NOT_ALLOWED", channel.ToString(CultureInfo.InvariantCulture));
            if (text.Trim().Length == 0) throw new GameException("CHAT_MESSAGE_EMPTY");

            Dictionary<string, object> message = Obj.New("ChatMessage");
            message["id"] = request.State.NextId();
            message["createTime"] = request.State.NextChatTime();
            message["channel"] = channel;
            message["sender"] = Obj.GetString(player, "name");
            message["senderPrefab"] = Obj.GetString(player, "prefab");
            message["senderLevel"] = (int)Obj.GetDouble(player, "level");
            message["talk"] = text;
            message["type"] = TypePlayer;

            ChatRecord record = new ChatRecord();
            record.Message = message;
            record.CampId = campId;
            record.AllianceId = allianceId;
            request.State.Chat.Add(record);
            return new object[] { message };
        }

        /// <summary>
        /// listen(timestamp): the chat messages created after timestamp (ms) in the channels the
        /// player sees, oldest first, and the notices waiting for the account.
        /// </summary>
        public object[] listen(Request request)
        {
            string since = request.Get("timestamp");
            double timestamp = since.Length == 0 ? 0 : request.GetDouble("timestamp");
            Dictionary<string, object> player = request.Account.Player;
            object campId = IdOf(player, "camp");
            object allianceId = IdOf(player, "alliance");

            List<object> messages = new List<object>();
            foreach (ChatRecord record in request.State.Chat)
            {
                if (Obj.GetDouble(record.Message, "createTime") <= timestamp) continue;
                int channel = Obj.GetInt(record.Message, "channel");
                bool visible = channel == ChannelSystem || channel == ChannelWorld
                    || (channel == ChannelCamp && campId != null && campId.Equals(record.CampId))
                    || (channel == ChannelGuild && allianceId != null && allianceId.Equals(record.AllianceId));
                if (visible) messages.Add(record.Message);
            }

            request.Notifies.AddRange(request.Account.PendingNotifies);
            request.Account.PendingNotifies.Clear();
            return messages.ToArray();
        }

        /// <summary>The id of the player's camp or alliance, or null when the player has none.</summary>
        private static object IdOf(Dictionary<string, object> player, string key)
        {
            Dictionary<string, object> obj = Obj.GetObj(player, key);
            return obj == null ? null : (object)Obj.GetDouble(obj, "id");
        }
    }
}
