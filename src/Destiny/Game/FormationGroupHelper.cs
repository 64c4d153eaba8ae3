using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// Hero groups: the gamer's saved groups and whether heroes meet a group's role requirements.
    /// </summary>
    public static class FormationGroupHelper
    {
        /// <summary>
        /// The gamer's saved heroes of the group, null when none are saved.
        /// </summary>
        public static FormationGroup GetFormationGroup(LocalGamer gamer, int groupID)
        {
            return gamer.GroupList.Find(t => t.GroupID == groupID);
        }

        /// <summary>
        /// Whether a hero of the basic role meets the requirement: the role itself, or a role of the required type.
        /// </summary>
        public static bool Contains(BasicRoleRequirement requirement, int basicRoleID)
        {
            if (requirement.Type == BasicRoleRequirementType.BasicRole)
            {
                return requirement.BasicRoleID == basicRoleID;
            }
            BasicRoleSource role = SourceCache<BasicRoleSource>.GetSource(basicRoleID);
            return requirement.Type == BasicRoleRequirementType.BasicRoleType && role != null && role.RoleType.ToInt() == requirement.BasicRoleID;
        }

        /// <summary>
        /// The group's requirements laid on the positions of heroList: a requirement a placed hero meets goes to his
        /// position, the others fill the positions left in order. Empty for an unknown group.
        /// </summary>
        public static List<BasicRoleRequirement> GetFormationGroupRequirements(int groupID, List<Hero> heroList)
        {
            GroupSource source = SourceCache<GroupSource>.GetSource(groupID);
            List<BasicRoleRequirement> requirementList = source == null ? new List<BasicRoleRequirement>() : source.BasicRoleRequirementList.Get(0).ToRequirement();
            int count = System.Math.Max(requirementList.Count, heroList.Count);
            BasicRoleRequirement[] placed = new BasicRoleRequirement[count];
            for (int i = 0; i < heroList.Count; i++)
            {
                Hero hero = heroList[i];
                BasicRoleRequirement requirement = hero == null ? null : requirementList.Find(t => Contains(t, hero.Data.BasicRoleID));
                if (requirement != null)
                {
                    placed[i] = requirement;
                    requirementList.Remove(requirement);
                }
            }
            for (int i = 0; i < count && requirementList.Count > 0; i++)
            {
                if (placed[i] == null)
                {
                    placed[i] = requirementList[0];
                    requirementList.RemoveAt(0);
                }
            }
            return placed.ToList();
        }

        /// <summary>
        /// Whether the heroes meet every requirement of the group, each hero meeting one.
        /// </summary>
        public static bool IsGroupActive(int groupID, List<Hero> heroList)
        {
            GroupSource source = SourceCache<GroupSource>.GetSource(groupID);
            if (source == null)
            {
                return false;
            }
            List<Hero> freeList = heroList.Where(t => t != null).ToList();
            foreach (BasicRoleRequirement requirement in source.BasicRoleRequirementList.Get(0).ToRequirement())
            {
                for (int i = 0; i < requirement.Number; i++)
                {
                    Hero hero = freeList.Find(t => Contains(requirement, t.Data.BasicRoleID));
                    if (hero == null)
                    {
                        return false;
                    }
                    freeList.Remove(hero);
                }
            }
            return true;
        }

        /// <summary>
        /// Every hero meeting the requirement, owned or not; those in usedIDList are marked used.
        /// </summary>
        public static List<GroupHero_UI> GetRequirementHero(LocalGamer gamer, BasicRoleRequirement requirement, List<int> usedIDList)
        {
            return SourceCache<HeroSource>.GetSourceList()
                .Where(t => Contains(requirement, t.BasicRoleID))
                .Select(t => new GroupHero_UI { HeroData = t, Hero = HeroHelper.GetHero(gamer, t.HeroID, false), IsUsed = usedIDList != null && usedIDList.Contains(t.HeroID) })
                .ToList();
        }
    }
}
