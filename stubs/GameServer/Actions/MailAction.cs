// Part of the game-server stand-in: the commands of the client's MailAction.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// MailAction: the player's mails (mailList), its battle logs, the alliance requests it answers
    /// and the announcements ("Mail" configs with a label, by position).
    /// <para>A mail with a reward (lootTableSettings, the loot XML of LootTableAction) stays unread
    /// until its reward is taken, once, which marks it REPLIED (the list leaves it out); reading any
    /// other mail marks it READ. An invitation (alliance mail of type 7 from a leader) is answered
    /// by the player; a join request (type 6) by the alliance's leader or a deputy. An answer marks
    /// the mail REPLIED with interStatus AGREED or DISAGREED; an agreed one makes its player a
    /// member, and an answered request is told to its applicant by mail.</para>
    /// </summary>
    public class MailAction : ActionHandler
    {
        /// <summary>viewSystemMailList: the player with its mails.</summary>
        public object[] viewSystemMailList(Request request)
        {
            return MailList(request, "mailList");
        }

        public object[] viewDuelTowerMailList(Request request)
        {
            return MailList(request, "duelTowerMails");
        }

        public object[] viewAttackPlunderMailList(Request request)
        {
            return MailList(request, "attackPlunderMails");
        }

        public object[] viewDefencePlunderMailList(Request request)
        {
            return MailList(request, "defencePlunderMails");
        }

        public object[] viewAttackSolarWarMailList(Request request)
        {
            return MailList(request, "attackSolarWarMails");
        }

        public object[] viewDefenceSolarWarMailList(Request request)
        {
            return MailList(request, "defenceSolarWarMails");
        }

        /// <summary>viewMail(id): the mail, read from now on unless a reward in it waits.</summary>
        public object[] viewMail(Request request)
        {
            Social.Begin(request);
            Dictionary<string, object> mail = Mail(request);
            bool rewardWaits = !string.IsNullOrEmpty(Obj.GetString(mail, "lootTableSettings")) && Obj.GetInt(mail, "status") == Social.Unread;
            if (!rewardWaits && Obj.GetInt(mail, "status") == Social.Unread) mail["status"] = Social.Read;
            return new object[] { mail };
        }

        /// <summary>takeMailReward(id): pays the mail's reward once; answers the player and the mail.</summary>
        public object[] takeMailReward(Request request)
        {
            Social.Begin(request);
            Dictionary<string, object> mail = Mail(request);
            string settings = Obj.GetString(mail, "lootTableSettings");
            if (string.IsNullOrEmpty(settings)) throw new GameException("MAIL_NO_REWARD");
            if (Obj.GetInt(mail, "status") == Social.Replied) throw new GameException("MAIL_REWARD_TAKEN");
            Dictionary<string, object> loot = Obj.New("LootResult");
            LootTableAction.Roll(request.State, settings, loot);
            LootTableAction.Apply(request, loot);
            mail["status"] = Social.Replied;
            return new object[] { request.Player, mail };
        }

        /// <summary>replyRequestMail(id, agree): answers an invitation of the player's or a join request to its alliance.</summary>
        public object[] replyRequestMail(Request request)
        {
            Social.Begin(request);
            double id = request.GetDouble("id");
            bool agree = request.GetBool("agree");
            Social.Application application = Social.Applications(request.State).FirstOrDefault(a => Obj.GetDouble(a.Mail, "id") == id);
            if (application != null)
            {
                Dictionary<string, object> alliance = Social.AllianceAs(request, Social.Leader, Social.Deputy);
                if (application.Alliance != alliance) throw new GameException("MAIL_NOT_FOUND");
                Answered(application.Mail);
                if (agree) Social.CheckCanJoin(request.State, application.Applicant, alliance);
                if (agree) Social.Join(request.State, application.Applicant, alliance, Social.Member);
                Answer(application.Mail, agree);
                Social.SendMail(request, application.Applicant, Social.CategoryAlliance, agree ? Social.TypeWelcome : Social.TypeRefused,
                    Obj.GetString(request.Player, "name"), "", "");
                return new object[] { application.Mail, Social.View(request.State, alliance) };
            }

            Dictionary<string, object> mail = Mail(request);
            if (Obj.GetInt(mail, "category") != Social.CategoryAlliance || Obj.GetInt(mail, "type") != Social.TypeInvite)
                throw new GameException("MAIL_NOT_A_REQUEST");
            Answered(mail);
            if (agree)
            {
                Account sender = request.State.FindAccountByPlayerName(Obj.GetString(mail, "senderName"));
                Dictionary<string, object> alliance = sender == null ? null : Obj.GetObj(sender.Player, "alliance");
                if (alliance == null) throw new GameException("ALLIANCE_NOT_FOUND");
                Social.CheckCanJoin(request.State, request.Account, alliance);
                Social.Join(request.State, request.Account, alliance, Social.Member);
            }
            Answer(mail, agree);
            return new object[] { mail, request.Player };
        }

        /// <summary>viewAnnoucementList: the announcements, by position.</summary>
        public object[] viewAnnoucementList(Request request)
        {
            return Announcements(request.State).ToArray<object>();
        }

        /// <summary>viewAnnoucement(label): one announcement.</summary>
        public object[] viewAnnoucement(Request request)
        {
            string label = request.Get("label");
            Dictionary<string, object> announcement = Announcements(request.State).FirstOrDefault(a => Obj.GetString(a, "label") == label);
            if (announcement == null) throw new GameException("ANNOUNCEMENT_NOT_FOUND", label);
            return new object[] { announcement };
        }

        /// <summary>A list of mails as the mail screen takes it: the player (only its id) holding them as mailList.</summary>
        private static object[] MailList(Request request, string key)
        {
            Social.Begin(request);
            Dictionary<string, object> view = Obj.New("Player");
            view["id"] = Obj.GetDouble(request.Player, "id");
            view["mailList"] = Obj.GetList(request.Player, key);
            return new object[] { view };
        }

        private static Dictionary<string, object> Mail(Request request)
        {
            double id = request.GetDouble("id");
            Dictionary<string, object> mail = Obj.Items(request.Player, "mailList").FirstOrDefault(m => Obj.GetDouble(m, "id") == id);
            if (mail == null) throw new GameException("MAIL_NOT_FOUND");
            return mail;
        }

        private static void Answered(Dictionary<string, object> mail)
        {
            if (Obj.GetInt(mail, "interStatus") != Social.Pending) throw new GameException("MAIL_ALREADY_REPLIED");
        }

        private static void Answer(Dictionary<string, object> mail, bool agree)
        {
            mail["interStatus"] = agree ? Social.Agreed : Social.Disagreed;
            mail["status"] = Social.Replied;
        }

        private static IEnumerable<Dictionary<string, object>> Announcements(GameState state)
        {
            return state.Configs.Values.Where(c => Obj.ClassOf(c) == "Mail").OrderBy(c => Obj.GetInt(c, "position"));
        }
    }
}
