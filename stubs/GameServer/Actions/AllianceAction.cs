// Part of the game-server stand-in: the commands of the client's AllianceAction.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// AllianceAction: finding, founding, joining and leaving alliances, their members and ranks,
    /// their join requests and side, the alliance ship's techs (raised by donating gas and crystal)
    /// and the alliance's zerg attack campaigns. See <see cref="Social"/> for how alliances are kept.
    /// <para>Admittance (allianceAdmittanceType): 0 anyone joins at once, 1 a request the leader or a
    /// deputy answers (from admittanceLevel up), 2 no one. Founding costs FoundCost money. A donation
    /// adds its gas and crystal to the tech's experience, and one point a hundred to the donor's
    /// contribution and alliance tokens and to the alliance's experience.</para>
    /// </summary>
    public partial class AllianceAction : ActionHandler
    {
        private const int FoundCost = 500;
        private const int FirstMemberLimit = 20, MemberLimitPerLevel = 5;
        private const double ExpPerLevel = 1000.0;
        private const int AdmitAnyone = 0, AdmitNoOne = 2;
        private const string ZergAtkBlock = "CB_ALLIANCE_ZERG_ATK", ZergAtk = "ZERG_ATK", DailyLoot = "LOOT_ALLIANCE_DAILY";

        /// <summary>viewAlliance(id?): that alliance with its members; without id the player's, or nothing when it has none.</summary>
        public object[] viewAlliance(Request request)
        {
            Social.Begin(request);
            Dictionary<string, object> alliance = request.Parameters.ContainsKey("id")
                ? Social.AllianceById(request.State, request.GetDouble("id"))
                : Obj.GetObj(request.Player, "alliance");
            return alliance == null ? new object[0] : new object[] { Social.View(request.State, alliance) };
        }

        /// <summary>getAllianceList: every alliance, highest level first.</summary>
        public object[] getAllianceList(Request request)
        {
            Social.Begin(request);
            return Social.RankedAlliances(request.State).ToArray<object>();
        }

        /// <summary>searchAllianceByNumber(number): the alliance with that number, or none.</summary>
        public object[] searchAllianceByNumber(Request request)
        {
            Social.Begin(request);
            int number = request.GetInt("number");
            return Social.Alliances(request.State).Where(a => Obj.GetInt(a, "number") == number).ToArray<object>();
        }

        /// <summary>
        /// foundAlliance(allianceName, aaType, allianceQQ?, admittanceLevel?, innerPost?, mengZhuLine?):
        /// a new alliance led by the player, who pays FoundCost money; announced in the chat.
        /// </summary>
        public object[] foundAlliance(Request request)
        {
            Social.Begin(request);
            Dictionary<string, object> player = request.Player;
            string name = request.Get("allianceName").Trim();
            if (name.Length == 0) throw new GameException("ALLIANCE_NAME_EMPTY");
            if (Social.Alliances(request.State).Any(a => string.Equals(Obj.GetString(a, "name"), name, StringComparison.OrdinalIgnoreCase)))
                throw new GameException("ALLIANCE_NAME_EXISTS", name);
            if (Obj.GetObj(player, "alliance") != null) throw new GameException("ALLIANCE_ALREADY_IN");
            if (Obj.GetDouble(player, "restQuitAlliancePunishTime") > 0) throw new GameException("ALLIANCE_QUIT_PUNISH");
            if (Obj.GetInt(player, "money") < FoundCost) throw new GameException("MONEY_NOT_ENOUGH");

            Dictionary<string, object> alliance = Obj.New("Alliance");
            alliance["id"] = request.State.NextId();
            alliance["number"] = Social.Alliances(request.State).Select(a => Obj.GetInt(a, "number")).DefaultIfEmpty(1000).Max() + 1;
            alliance["name"] = name;
            alliance["level"] = 1;
            alliance["memberLimit"] = FirstMemberLimit;
            alliance["expCurLevel"] = 0.0;
            alliance["expNextLevel"] = ExpPerLevel;
            alliance["side"] = Social.NoSide;
            alliance["innerPost"] = "";
            alliance["outerPost"] = "";
            alliance["allianceQQ"] = 0.0;
            alliance["allianceAdmittanceType"] = AdmitAnyone;
            alliance["admittanceLevel"] = 0;
            SetInfo(request, alliance);
            List<object> techs = Obj.GetList(alliance, "techList");
            foreach (Dictionary<string, object> config in TechConfigs(request.State))
            {
                Dictionary<string, object> tech = Obj.New("Tech");
                tech["id"] = request.State.NextId();
                tech["config"] = config;
                tech["level"] = 0;
                tech["exp"] = 0.0;
                tech["expToCurLevel"] = 0.0;
                tech["expNextLevel"] = TechExpFor(config, 1);
                techs.Add(tech);
            }
            player["money"] = Obj.GetInt(player, "money") - FoundCost;
            Social.Join(request.State, request.Account, alliance, Social.Leader);
            Social.Announce(request.State, "CREATE_ALLIANCE", "playerName", Obj.GetString(player, "name"),
                "vipLevel", Obj.GetInt(player, "vipLevel").ToString(CultureInfo.InvariantCulture), "allianceName", name);
            return new object[] { player };
        }

        /// <summary>
        /// applyForJoin(name): an open alliance takes the player at once; one that admits by
        /// request gets the player's request (from its admittance level up); a closed one refuses.
        /// </summary>
        public object[] applyForJoin(Request request)
        {
            Social.Begin(request);
            Dictionary<string, object> player = request.Player;
            string name = request.Get("name");
            Dictionary<string, object> alliance = Social.Alliances(request.State).FirstOrDefault(a => Obj.GetString(a, "name") == name);
            if (alliance == null) throw new GameException("ALLIANCE_NOT_FOUND", name);
            Social.CheckCanJoin(request.State, request.Account, alliance);
            int admittance = Obj.GetInt(alliance, "allianceAdmittanceType");
            if (admittance == AdmitNoOne) throw new GameException("ALLIANCE_ADMITS_NO_ONE");
            if (admittance == AdmitAnyone)
            {
                Social.Join(request.State, request.Account, alliance, Social.Member);
                return new object[] { player };
            }
            if (Obj.GetDouble(player, "level") < Obj.GetInt(alliance, "admittanceLevel")) throw new GameException("PLAYER_LEVEL_TOO_LOW");
            List<Social.Application> applications = Social.Applications(request.State);
            if (applications.Any(a => a.Applicant == request.Account && a.Alliance == alliance && Obj.GetInt(a.Mail, "interStatus") == Social.Pending))
                throw new GameException("ALLIANCE_ALREADY_APPLIED");
            Social.Application application = new Social.Application();
            application.Mail = Social.NewMail(request, Social.CategoryAlliance, Social.TypeApply, Obj.GetString(player, "name"), "", "");
            application.Mail["senderLevel"] = (int)Obj.GetDouble(player, "level");
            application.Applicant = request.Account;
            application.Alliance = alliance;
            applications.Add(application);
            return new object[0];
        }

        /// <summary>
        /// quitAlliance: a member leaves (and may not join again for a day); a leader may only
        /// leave as the last member, which dissolves the alliance.
        /// </summary>
        public object[] quitAlliance(Request request)
        {
            Social.Begin(request);
            Dictionary<string, object> alliance = Social.OwnAlliance(request);
            if (Obj.GetInt(request.Player, "allianceJob") != Social.Leader)
                Social.Leave(request, request.Account, true);
            else if (Social.Members(request.State, alliance).Count > 1)
                throw new GameException("ALLIANCE_LEADER_CANNOT_QUIT");
            else
                Social.Disband(request, alliance);
            return new object[] { request.Player };
        }

        /// <summary>disbandAlliance: the leader dissolves the alliance once no one else is in it.</summary>
        public object[] disbandAlliance(Request request)
        {
            Social.Begin(request);
            Dictionary<string, object> alliance = Social.AllianceAs(request, Social.Leader);
            if (Social.Members(request.State, alliance).Count > 1) throw new GameException("ALLIANCE_NOT_EMPTY");
            Social.Disband(request, alliance);
            return new object[] { request.Player };
        }

        /// <summary>expelMember(playerId): the leader or a deputy expels a plain member, who is told by mail.</summary>
        public object[] expelMember(Request request)
        {
            Social.Begin(request);
            Dictionary<string, object> alliance = Social.AllianceAs(request, Social.Leader, Social.Deputy);
            Account member = MemberById(request, alliance, request.GetDouble("playerId"));
            if (member == request.Account) throw new GameException("ALLIANCE_EXPEL_SELF");
            if (Obj.GetInt(member.Player, "allianceJob") != Social.Member) throw new GameException("ALLIANCE_EXPEL_OFFICER");
            Social.Leave(request, member, false);
            Social.SendMail(request, member, Social.CategoryAlliance, Social.TypeExpelled, Obj.GetString(request.Player, "name"), "", "");
            return new object[] { Social.View(request.State, alliance) };
        }

        /// <summary>
        /// changeMemberAllianceJob(playerId, allianceJob): the leader makes another member deputy or
        /// member, or hands over the lead (and becomes a member).
        /// </summary>
        public object[] changeMemberAllianceJob(Request request)
        {
            Social.Begin(request);
            Dictionary<string, object> alliance = Social.AllianceAs(request, Social.Leader);
            Account member = MemberById(request, alliance, request.GetDouble("playerId"));
            int job = request.GetInt("allianceJob");
            if (job != Social.Leader && job != Social.Deputy && job != Social.Member) throw new GameException("PARAM_INVALID", "allianceJob");
            if (member == request.Account) throw new GameException("ALLIANCE_JOB_SELF");
            if (Obj.GetInt(member.Player, "allianceJob") == job) throw new GameException("ALLIANCE_JOB_UNCHANGED");
            member.Player["allianceJob"] = job;
            if (job == Social.Leader) request.Player["allianceJob"] = Social.Member;
            Social.Recount(request.State, alliance);
            return new object[] { Social.Summary(member.Player, false), Social.Summary(request.Player, false), alliance };
        }

        /// <summary>modifyAllianceInfo(aaType, allianceQQ?, admittanceLevel?, innerPost?, mengZhuLine?): the leader's settings.</summary>
        public object[] modifyAllianceInfo(Request request)
        {
            Social.Begin(request);
            Dictionary<string, object> alliance = Social.AllianceAs(request, Social.Leader);
            SetInfo(request, alliance);
            return new object[] { alliance };
        }

        /// <summary>viewApplyListForJoin: the alliance's unanswered join requests (for the leader and deputies).</summary>
        public object[] viewApplyListForJoin(Request request)
        {
            Social.Begin(request);
            Dictionary<string, object> alliance = Social.AllianceAs(request, Social.Leader, Social.Deputy);
            return Social.Applications(request.State)
                .Where(a => a.Alliance == alliance && Obj.GetInt(a.Mail, "interStatus") == Social.Pending)
                .Select(a => (object)a.Mail).ToArray();
        }

        /// <summary>choseSide(side): the leader picks the alliance's camp, once; it must be the leader's own camp if there is one.</summary>
        public object[] choseSide(Request request)
        {
            Social.Begin(request);
            Dictionary<string, object> alliance = Social.AllianceAs(request, Social.Leader);
            Dictionary<string, object> camp = Social.Camp(request.State, request.GetInt("side"));
            if (Obj.GetInt(alliance, "side") != Social.NoSide) throw new GameException("ALLIANCE_SIDE_CHOSEN");
            Dictionary<string, object> own = Obj.GetObj(request.Player, "camp");
            if (own != null && own != camp) throw new GameException("ALLIANCE_SIDE_DIFFERENT");
            alliance["side"] = Obj.GetInt(camp, "side");
            alliance["camp"] = camp;
            request.Player["camp"] = camp;
            return new object[] { alliance, request.Player };
        }

        /// <summary>viewAllianceTechList: the player's alliance with its ship techs.</summary>
        public object[] viewAllianceTechList(Request request)
        {
            Social.Begin(request);
            return new object[] { Social.OwnAlliance(request) };
        }

        /// <summary>appointDefaultResearchTech(techId): the tech the player's donations go to by default.</summary>
        public object[] appointDefaultResearchTech(Request request)
        {
            Social.Begin(request);
            Dictionary<string, object> tech = Tech(request, Social.OwnAlliance(request));
            Obj.GetObj(request.Player, "allianceData")["defaultResearchTechId"] = Obj.GetDouble(tech, "id");
            return new object[] { request.Player };
        }

        /// <summary>
        /// researchAllianceTech(techId, gas, crystal, buyLackResource): donates gas and crystal to a
        /// tech below its top level; with buyLackResource what the player lacks is bought with
        /// diamonds (Util.calcResourceToGems of the summed lack).
        /// </summary>
        public object[] researchAllianceTech(Request request)
        {
            Social.Begin(request);
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> alliance = Social.OwnAlliance(request);
            Dictionary<string, object> tech = Tech(request, alliance);
            int gas = request.GetInt("gas"), crystal = request.GetInt("crystal");
            if (gas < 0 || crystal < 0) throw new GameException("PARAM_INVALID", "gas/crystal");
            if (gas + crystal == 0) throw new GameException("ALLIANCE_DONATE_EMPTY");
            Dictionary<string, object> config = Obj.GetObj(tech, "config");
            if (Obj.GetInt(tech, "level") >= Obj.GetInt(config, "levelLimit")) throw new GameException("ALLIANCE_TECH_TOP_LEVEL");
            int lack = Math.Max(0, gas - Obj.GetInt(player, "gas")) + Math.Max(0, crystal - Obj.GetInt(player, "crystal"));
            if (lack > 0)
            {
                if (!request.GetBool("buyLackResource")) throw new GameException("RESOURCE_NOT_ENOUGH");
                ChestAction.Charge(player, 9, ManorRules.ResourceToGems(lack));
            }
            player["gas"] = Math.Max(0, Obj.GetInt(player, "gas") - gas);
            player["crystal"] = Math.Max(0, Obj.GetInt(player, "crystal") - crystal);

            tech["exp"] = Obj.GetDouble(tech, "exp") + gas + crystal;
            while (Obj.GetInt(tech, "level") < Obj.GetInt(config, "levelLimit") && Obj.GetDouble(tech, "exp") >= Obj.GetDouble(tech, "expNextLevel"))
            {
                int level = Obj.GetInt(tech, "level") + 1;
                tech["level"] = level;
                tech["expToCurLevel"] = tech["expNextLevel"];
                tech["expNextLevel"] = TechExpFor(config, level + 1);
            }

            int points = (gas + crystal) / 100;
            Dictionary<string, object> data = Obj.GetObj(player, "allianceData");
            data["contribution"] = Obj.GetInt(data, "contribution") + points;
            player["allianceToken"] = Obj.GetDouble(player, "allianceToken") + points;
            alliance["expCurLevel"] = Obj.GetDouble(alliance, "expCurLevel") + points;
            while (Obj.GetDouble(alliance, "expCurLevel") >= Obj.GetDouble(alliance, "expNextLevel"))
            {
                alliance["expCurLevel"] = Obj.GetDouble(alliance, "expCurLevel") - Obj.GetDouble(alliance, "expNextLevel");
                alliance["level"] = Obj.GetInt(alliance, "level") + 1;
                alliance["expNextLevel"] = ExpPerLevel * Obj.GetInt(alliance, "level");
                alliance["memberLimit"] = Obj.GetInt(alliance, "memberLimit") + MemberLimitPerLevel;
            }
            return new object[] { player, alliance };
        }

        /// <summary>
        /// takeDailyAllianceBssReward: the alliance's daily support (LOOT_ALLIANCE_DAILY), once a day
        /// (restTakeBssRewardTimes); answers the player and the LootResult.
        /// </summary>
        public object[] takeDailyAllianceBssReward(Request request)
        {
            Social.Begin(request);
            Social.OwnAlliance(request);
            Dictionary<string, object> data = Obj.GetObj(request.Player, "allianceData");
            if (Obj.GetInt(data, "restTakeBssRewardTimes") <= 0) throw new GameException("ALLIANCE_DAILY_TAKEN");
            data["restTakeBssRewardTimes"] = Obj.GetInt(data, "restTakeBssRewardTimes") - 1;
            Dictionary<string, object> loot = LootTableAction.Pay(request, LootTableAction.Table(request.State, DailyLoot), 1);
            return new object[] { request.Player, loot };
        }

        /// <summary>
        /// viewAllianceZergAtkCampaignBlock: the alliance's zerg attack campaigns (the Campaign configs
        /// whose label holds ZERG_ATK, open from their lower level limit) and the player's alliance
        /// record with the attempts left today.
        /// </summary>
        public object[] viewAllianceZergAtkCampaignBlock(Request request)
        {
            Social.Begin(request);
            Social.OwnAlliance(request);
            Dictionary<string, object> block = Obj.New("CampaignBlock");
            block["label"] = ZergAtkBlock;
            List<object> campaigns = Obj.GetList(block, "campaignList");
            foreach (Dictionary<string, object> config in request.State.Configs.Values
                .Where(c => Obj.ClassOf(c) == "Campaign" && (Obj.GetString(c, "label") ?? "").Contains(ZergAtk))
                .OrderBy(c => Obj.GetInt(c, "levelLowerLimit")))
            {
                campaigns.Add(Campaigns.View(request, Obj.GetString(config, "label"), Campaigns.DifficultyNormal));
            }
            return new object[] { block, Obj.GetObj(request.Player, "allianceData") };
        }

        /// <summary>
        /// reportAllianceZergAtkCampaignResult(cpgLabel, passedWaves, bssInfos?): the end of the zerg attack
        /// started last (casCampaign). It spends one of today's attempts (ZERG_ATK_TIMES_USED_UP) and pays the
        /// campaign's loot once for each wave destroyed, at most its waves. Answers the LootResult, the
        /// player's values and its alliance record.
        /// </summary>
        public object[] reportAllianceZergAtkCampaignResult(Request request)
        {
            Social.Begin(request);
            Social.OwnAlliance(request);
            Dictionary<string, object> player = request.Player;
            string label = request.Get("cpgLabel");
            Dictionary<string, object> battle = CampaignAction.StartedBattle(player, label);
            if (!label.Contains(ZergAtk)) throw new GameException("CAMPAIGN_NOT_ZERG_ATK", label);
            Dictionary<string, object> data = Obj.GetObj(player, "allianceData");
            if (Obj.GetInt(data, "restZergAtkCampaignTimes") <= 0) throw new GameException("ZERG_ATK_TIMES_USED_UP");
            int waves = request.GetInt("passedWaves");
            int maxWaves = Obj.Items(battle, "battleTeamList").Where(t => Obj.GetBool(t, "staticFlag"))
                .SelectMany(t => Obj.Items(t, "battleSoldierList")).Select(u => Obj.GetInt(u, "wave")).DefaultIfEmpty(0).Max();
            if (waves < 0 || waves > maxWaves) throw new GameException("PARAM_INVALID", "passedWaves");

            player.Remove("campaignBattle");
            data["restZergAtkCampaignTimes"] = Obj.GetInt(data, "restZergAtkCampaignTimes") - 1;
            Dictionary<string, object> loot = LootTableAction.Pay(request, Obj.GetObj(battle, "lootTable"), waves);
            return new object[] { loot, Campaigns.PlayerPart(player, Campaigns.LootKeys.Concat(new[] { "allianceToken" }).ToArray()), data };
        }

        /// <summary>The parameters founding and modifying share; a missing optional one keeps its value.</summary>
        private static void SetInfo(Request request, Dictionary<string, object> alliance)
        {
            string type = request.Get("aaType");
            int admittance = type.Length == 0 ? AdmitAnyone : request.GetInt("aaType");
            if (admittance < AdmitAnyone || admittance > AdmitNoOne) throw new GameException("PARAM_INVALID", "aaType");
            alliance["allianceAdmittanceType"] = admittance;
            if (request.Parameters.ContainsKey("admittanceLevel")) alliance["admittanceLevel"] = request.GetInt("admittanceLevel");
            if (request.Parameters.ContainsKey("allianceQQ")) alliance["allianceQQ"] = request.GetDouble("allianceQQ");
            if (request.Parameters.ContainsKey("innerPost")) alliance["innerPost"] = request.Get("innerPost");
            if (request.Parameters.ContainsKey("mengZhuLine")) alliance["outerPost"] = request.Get("mengZhuLine");
        }

        private static Account MemberById(Request request, Dictionary<string, object> alliance, double playerId)
        {
            Account member = Social.Members(request.State, alliance).FirstOrDefault(m => Obj.GetDouble(m.Player, "id") == playerId);
            if (member == null) throw new GameException("ALLIANCE_MEMBER_NOT_FOUND");
            return member;
        }

        private static Dictionary<string, object> Tech(Request request, Dictionary<string, object> alliance)
        {
            double id = request.GetDouble("techId");
            Dictionary<string, object> tech = Obj.Items(alliance, "techList").FirstOrDefault(t => Obj.GetDouble(t, "id") == id);
            if (tech == null) throw new GameException("ALLIANCE_TECH_NOT_FOUND");
            return tech;
        }

        /// <summary>The alliance ship's tech configs: TechConfigs whose rules give the experience of each level ("exp").</summary>
        private static IEnumerable<Dictionary<string, object>> TechConfigs(GameState state)
        {
            return state.Configs.Values.Where(c => Obj.ClassOf(c) == "TechConfig" && Obj.GetObj(c, "rules") != null && Obj.GetObj(c, "rules").ContainsKey("exp"))
                .OrderBy(c => Obj.GetString(c, "description"), StringComparer.Ordinal);
        }

        /// <summary>The experience a tech needs to reach <paramref name="level"/>; 0 past its top level.</summary>
        private static double TechExpFor(Dictionary<string, object> config, int level)
        {
            List<object> exp = Obj.GetList(Obj.GetObj(config, "rules"), "exp");
            return level >= 1 && level <= exp.Count ? Convert.ToDouble(exp[level - 1], CultureInfo.InvariantCulture) : 0.0;
        }
    }
}
