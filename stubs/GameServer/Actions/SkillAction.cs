// Part of the game-server stand-in: the commands of the client's SkillAction.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>SkillAction: the skills of the player's mechas and heroes (see <see cref="Armory"/>).</summary>
    public class SkillAction : ActionHandler
    {
        /// <summary>viewSkill(id): the skill, with what its training takes.</summary>
        public object[] viewSkill(Request request)
        {
            Armory.Derive(request.State, request.Player);
            return new object[] { Armory.Skill(request.Player, request.GetDouble("id")) };
        }

        /// <summary>
        /// trainSkill(id): the skill one level up (5 proficiency more, up to 100) for as many skill
        /// manuals as its level. Keys: SKILL_LEVEL_MAX, MATERIAL_NOT_ENOUGH. Answers the skill, then the player.
        /// </summary>
        public object[] trainSkill(Request request)
        {
            Dictionary<string, object> player = request.Player;
            Dictionary<string, object> skill = Armory.Skill(player, request.GetDouble("id"));
            int level = Obj.GetInt(skill, "level");
            if (level >= Armory.MaxSkillLevel) throw new GameException("SKILL_LEVEL_MAX");
            Armory.Take(player, "materials", "MAT_SKILL_MANUAL", level, "MATERIAL_NOT_ENOUGH");
            skill["level"] = level + 1;
            skill["proficiency"] = System.Math.Min(100, Obj.GetInt(skill, "proficiency") + 5);
            Armory.Derive(request.State, player);
            return new object[] { skill, player };
        }
    }
}
