// Part of the game-server stand-in: the alliances, camps and mails as every social command sees them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;

namespace GameServer
{
    /// <summary>
    /// The social state shared by AllianceAction, CampAction, MailAction, RankingAction and
    /// PlayerAction's social commands.
    /// <para>An alliance is an "Alliance" object held by each of its members' players under
    /// "alliance" (one shared object; in the data the leader's player holds it whole and the other
    /// members hold {"id"} of it); it exists while it has members. A member's rank is
    /// Player.allianceJob (0 leader, 1 deputy, 2 member, as the screens read it) and its own record
    /// is Player.allianceData. The alliance's camp is "camp" (a Camp config of campConfigs.json) with
    /// its "side" (-1 while none is chosen); a player's own camp is Player.camp. In the data an
    /// alliance may list its pending join requests under "applyList" (mails of type 6 whose
    /// senderName is the applicant); they are kept here from then on, not in the alliance.</para>
    /// <para>A member who quits may not join or found an alliance for a day (restQuitAlliancePunishTime,
    /// in seconds). Mails are the player's mailList; battle logs are the player's attackPlunderMails,
    /// defencePlunderMails, duelTowerMails, attackSolarWarMails and defenceSolarWarMails.</para>
    /// </summary>
    internal static class Social
    {
        /// <summary>Player.allianceJob numbers (AllianceJob).</summary>
        public const int Leader = 0, Deputy = 1, Member = 2;
        public const int NoSide = -1;
        /// <summary>Mail.category (MailCategory) and the types of alliance mails (as EmailItem names them).</summary>
        public const int CategoryAlliance = 2, CategoryRecord = 3;
        public const int TypeWelcome = 3, TypeExpelled = 5, TypeApply = 6, TypeInvite = 7, TypeRefused = 8;
        /// <summary>Mail.status (MailStatus) and Mail.interStatus (MailInteractingStatus).</summary>
        public const int Unread = 0, Read = 1, Replied = 2;
        public const int Agreed = 0, Disagreed = 1, Pending = 2;
        /// <summary>A chat message's type for a system announcement (ChatWindow shows type 2 as one).</summary>
        private const int ChatSystem = 2, ChannelSystem = 0;
        public const double QuitPunishMs = 24 * 3600 * 1000.0, DayMs = 24 * 3600 * 1000.0;
        /// <summary>A member's zerg attack attempts and alliance support a day.</summary>
        public const int ZergAtkTimes = 3, SupportTimes = 1;

        /// <summary>A join request: its mail (as the leader sees it), the applicant and the alliance.</summary>
        public class Application
        {
            public Dictionary<string, object> Mail;
            public Account Applicant;
            public Dictionary<string, object> Alliance;
        }

        private class World
        {
            public bool Linked;
            public readonly List<Application> Applications = new List<Application>();
            /// <summary>When each account's quit punishment ends (server ms).</summary>
            public readonly Dictionary<Account, double> PunishedUntil = new Dictionary<Account, double>();
            /// <summary>The day (since the epoch) each account was last served on.</summary>
            public readonly Dictionary<Account, long> Day = new Dictionary<Account, long>();
        }

        private static readonly ConditionalWeakTable<GameState, World> Worlds = new ConditionalWeakTable<GameState, World>();

        /// <summary>
        /// Runs first in every social command: links the data's alliances once, brings the player's
        /// remaining quit punishment up to the request's time, and on a new day gives back the day's
        /// zerg attack attempts and alliance support.
        /// </summary>
        public static void Begin(Request request)
        {
            World world = Worlds.GetOrCreateValue(request.State);
            if (!world.Linked) Link(request.State, world);
            Dictionary<string, object> player = request.Account.Player;
            double until;
            if (player != null && world.PunishedUntil.TryGetValue(request.Account, out until))
                player["restQuitAlliancePunishTime"] = Math.Max(0, Math.Ceiling((until - request.Now) / 1000));
            long day = (long)(request.Now / DayMs), seen;
            Dictionary<string, object> data = Obj.GetObj(player, "allianceData");
            if (data != null && world.Day.TryGetValue(request.Account, out seen) && seen != day)
            {
                data["restZergAtkCampaignTimes"] = ZergAtkTimes;
                data["restTakeBssRewardTimes"] = SupportTimes;
            }
            if (player != null) world.Day[request.Account] = day;
        }

        private static void Link(GameState state, World world)
        {
            world.Linked = true;
            Dictionary<double, Dictionary<string, object>> byId = new Dictionary<double, Dictionary<string, object>>();
            foreach (Account account in Players(state))
            {
                Dictionary<string, object> a = Obj.GetObj(account.Player, "alliance");
                if (a == null) continue;
                Dictionary<string, object> known;
                if (!byId.TryGetValue(Obj.GetDouble(a, "id"), out known) || known.Count < a.Count) byId[Obj.GetDouble(a, "id")] = a;
            }
            foreach (Account account in Players(state))
            {
                Dictionary<string, object> player = account.Player;
                if (Obj.GetObj(player, "alliance") != null) player["alliance"] = byId[Obj.GetDouble(Obj.GetObj(player, "alliance"), "id")];
                LinkCamp(state, player);
            }
            foreach (Dictionary<string, object> alliance in byId.Values)
            {
                LinkCamp(state, alliance);
                foreach (Dictionary<string, object> mail in Obj.Items(alliance, "applyList"))
                {
                    Application application = new Application();
                    application.Mail = mail;
                    application.Applicant = state.FindAccountByPlayerName(Obj.GetString(mail, "senderName"));
                    application.Alliance = alliance;
                    if (application.Applicant != null) world.Applications.Add(application);
                }
                alliance.Remove("applyList");
                Recount(state, alliance);
            }
        }

        /// <summary>A camp in the data is replaced by the camp config of its label.</summary>
        private static void LinkCamp(GameState state, Dictionary<string, object> obj)
        {
            string label = Obj.GetString(Obj.GetObj(obj, "camp"), "label");
            if (label != null) obj["camp"] = state.Config(label);
        }

        /// <summary>The accounts that have a player.</summary>
        public static IEnumerable<Account> Players(GameState state)
        {
            return state.Accounts.Where(a => a.Player != null);
        }

        public static List<Dictionary<string, object>> Alliances(GameState state)
        {
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
            foreach (Account account in Players(state))
            {
                Dictionary<string, object> a = Obj.GetObj(account.Player, "alliance");
                if (a != null && !list.Contains(a)) list.Add(a);
            }
            return list;
        }

        /// <summary>The alliances by level, then experience, then members, then number.</summary>
        public static IEnumerable<Dictionary<string, object>> RankedAlliances(GameState state)
        {
            return Alliances(state).OrderByDescending(a => Obj.GetInt(a, "level")).ThenByDescending(a => Obj.GetDouble(a, "expCurLevel"))
                .ThenByDescending(a => Obj.GetInt(a, "memberAmount")).ThenBy(a => Obj.GetInt(a, "number"));
        }

        public static List<Account> Members(GameState state, Dictionary<string, object> alliance)
        {
            return Players(state).Where(a => Obj.GetObj(a.Player, "alliance") == alliance).ToList();
        }

        /// <summary>Keeps memberAmount and leaderName in step with the members.</summary>
        public static void Recount(GameState state, Dictionary<string, object> alliance)
        {
            List<Account> members = Members(state, alliance);
            alliance["memberAmount"] = members.Count;
            Account leader = members.FirstOrDefault(m => Obj.GetInt(m.Player, "allianceJob") == Leader);
            if (leader != null) alliance["leaderName"] = Obj.GetString(leader.Player, "name");
        }

        public static Dictionary<string, object> AllianceById(GameState state, double id)
        {
            Dictionary<string, object> alliance = Alliances(state).FirstOrDefault(a => Obj.GetDouble(a, "id") == id);
            if (alliance == null) throw new GameException("ALLIANCE_NOT_FOUND", id.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return alliance;
        }

        /// <summary>The player's alliance; ALLIANCE_NONE when the player has none.</summary>
        public static Dictionary<string, object> OwnAlliance(Request request)
        {
            Dictionary<string, object> alliance = Obj.GetObj(request.Player, "alliance");
            if (alliance == null) throw new GameException("ALLIANCE_NONE");
            return alliance;
        }

        /// <summary>The player's alliance when the player holds one of the ranks; ALLIANCE_NO_RIGHT otherwise.</summary>
        public static Dictionary<string, object> AllianceAs(Request request, params int[] jobs)
        {
            Dictionary<string, object> alliance = OwnAlliance(request);
            if (!jobs.Contains(Obj.GetInt(request.Player, "allianceJob"))) throw new GameException("ALLIANCE_NO_RIGHT");
            return alliance;
        }

        /// <summary>An alliance as its screen shows it: the alliance with its members.</summary>
        public static Dictionary<string, object> View(GameState state, Dictionary<string, object> alliance)
        {
            Dictionary<string, object> view = new Dictionary<string, object>(alliance);
            List<object> members = new List<object>();
            foreach (Account member in Members(state, alliance)) members.Add(Summary(member.Player, false));
            view["memberList"] = members;
            return view;
        }

        /// <summary>
        /// What lists of players show of one (members, rankings): never its own lists or base, so
        /// the client's copy of the logged-in player keeps them. The alliance only when asked.
        /// </summary>
        public static Dictionary<string, object> Summary(Dictionary<string, object> player, bool withAlliance)
        {
            Dictionary<string, object> summary = Obj.New("Player");
            foreach (string key in new[] { "id", "name", "level", "prefab", "vipLevel", "plunderCup", "allianceJob", "allianceData", "camp" })
                if (player.ContainsKey(key)) summary[key] = player[key];
            if (withAlliance && Obj.GetObj(player, "alliance") != null) summary["alliance"] = player["alliance"];
            return summary;
        }

        /// <summary>The rules every way into an alliance checks (apply, invitation, approval).</summary>
        public static void CheckCanJoin(GameState state, Account account, Dictionary<string, object> alliance)
        {
            Dictionary<string, object> player = account.Player;
            if (Obj.GetObj(player, "alliance") != null) throw new GameException("ALLIANCE_ALREADY_IN");
            if (Obj.GetDouble(player, "restQuitAlliancePunishTime") > 0) throw new GameException("ALLIANCE_QUIT_PUNISH");
            if (Members(state, alliance).Count >= Obj.GetInt(alliance, "memberLimit")) throw new GameException("ALLIANCE_FULL");
            Dictionary<string, object> allianceCamp = Obj.GetObj(alliance, "camp"), camp = Obj.GetObj(player, "camp");
            if (allianceCamp != null && camp != null && Obj.GetInt(allianceCamp, "side") != Obj.GetInt(camp, "side"))
                throw new GameException("ALLIANCE_SIDE_DIFFERENT");
        }

        /// <summary>Makes the player a member of that rank, with a fresh alliance record; drops its other requests.</summary>
        public static void Join(GameState state, Account account, Dictionary<string, object> alliance, int job)
        {
            Dictionary<string, object> player = account.Player;
            player["alliance"] = alliance;
            player["allianceJob"] = job;
            Dictionary<string, object> data = Obj.New("AllianceData");
            data["id"] = state.NextId();
            data["contribution"] = 0;
            data["defaultResearchTechId"] = 0.0;
            data["allianceGoodsGotten"] = "";
            data["restZergAtkCampaignTimes"] = ZergAtkTimes;
            data["restTakeBssRewardTimes"] = SupportTimes;
            player["allianceData"] = data;
            Worlds.GetOrCreateValue(state).Applications.RemoveAll(a => a.Applicant == account && Obj.GetInt(a.Mail, "interStatus") == Pending);
            Recount(state, alliance);
        }

        /// <summary>Takes the player out of its alliance (its contribution goes); a quit is punished.</summary>
        public static void Leave(Request request, Account account, bool punish)
        {
            Dictionary<string, object> player = account.Player;
            Dictionary<string, object> alliance = Obj.GetObj(player, "alliance");
            player["alliance"] = null;
            player["allianceJob"] = 0;
            player["allianceData"] = null;
            if (punish)
            {
                Worlds.GetOrCreateValue(request.State).PunishedUntil[account] = request.Now + QuitPunishMs;
                player["restQuitAlliancePunishTime"] = QuitPunishMs / 1000;
            }
            Recount(request.State, alliance);
        }

        /// <summary>Every member leaves (unpunished) and the alliance's requests go with it.</summary>
        public static void Disband(Request request, Dictionary<string, object> alliance)
        {
            foreach (Account member in Members(request.State, alliance)) Leave(request, member, false);
            Worlds.GetOrCreateValue(request.State).Applications.RemoveAll(a => a.Alliance == alliance);
        }

        public static List<Application> Applications(GameState state)
        {
            return Worlds.GetOrCreateValue(state).Applications;
        }

        /// <summary>A new mail in the player's mailList.</summary>
        public static Dictionary<string, object> SendMail(Request request, Account to, int category, int type, string senderName, string subject, string content)
        {
            Dictionary<string, object> mail = NewMail(request, category, type, senderName, subject, content);
            Obj.GetList(to.Player, "mailList").Add(mail);
            return mail;
        }

        public static Dictionary<string, object> NewMail(Request request, int category, int type, string senderName, string subject, string content)
        {
            Dictionary<string, object> mail = Obj.New("Mail");
            mail["id"] = request.State.NextId();
            mail["category"] = category;
            mail["type"] = type;
            mail["status"] = Unread;
            mail["interStatus"] = Pending;
            mail["createDate"] = request.Now;
            mail["senderName"] = senderName ?? "";
            mail["senderLevel"] = 0;
            mail["subject"] = subject ?? "";
            mail["content"] = content ?? "";
            return mail;
        }

        /// <summary>A system announcement in the chat: every player's next listen brings it.</summary>
        public static void Announce(GameState state, string tag, params string[] attributes)
        {
            string xml = "<" + tag;
            for (int i = 0; i < attributes.Length; i += 2) xml += " " + attributes[i] + "=\"" + SecurityElement.Escape(attributes[i + 1]) + "\"";
            Dictionary<string, object> message = Obj.New("ChatMessage");
            message["id"] = state.NextId();
            message["createTime"] = state.NextChatTime();
            message["channel"] = ChannelSystem;
            message["talk"] = xml + "/>";
            message["type"] = ChatSystem;
            ChatRecord record = new ChatRecord();
            record.Message = message;
            state.Chat.Add(record);
        }

        /// <summary>A player's camp choice: the camp config of that side.</summary>
        public static Dictionary<string, object> Camp(GameState state, int side)
        {
            Dictionary<string, object> camp = Camps(state).FirstOrDefault(c => Obj.GetInt(c, "side") == side);
            if (camp == null) throw new GameException("CAMP_NOT_FOUND", side.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return camp;
        }

        public static List<Dictionary<string, object>> Camps(GameState state)
        {
            return state.Configs.Values.Where(c => Obj.ClassOf(c) == "Camp").OrderBy(c => Obj.GetInt(c, "side")).ToList();
        }
    }
}
