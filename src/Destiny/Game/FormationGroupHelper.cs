using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// Hero groups: the gamer's saved groups and how a lineup meets a group's role requirements.
    /// </summary>
    public static class FormationGroupHelper
    {
        /// <summary>
        /// The gamer's saved group of that id, null when none is saved.
        /// </summary>
        public static FormationGroup GetFormationGroup(LocalGamer gamer, int groupID)
        {
            return gamer.GroupList.Find(t => t.GroupID == groupID);
        }

        /// <summary>
        /// Whether a hero of that basic role meets the requirement (its role, or its role type).
        /// </summary>
        public static bool Contains(this BasicRoleRequirement requirement, int basicRoleID)
        {
            if (requirement.Type == BasicRoleRequirementType.BasicRole)
            {
                return requirement.BasicRoleID == basicRoleID;
            }
            if (requirement.Type == BasicRoleRequirementType.BasicRoleType)
            {
                BasicRoleSource basicRole = SourceCache<BasicRoleSource>.GetSource(basicRoleID);
                return basicRole != null && basicRole.RoleType.ToInt() == requirement.BasicRoleID;
            }
            return false;
        }

        /// <summary>
        /// The group's requirement each hero of the lineup meets, in lineup order: each hero takes the
        /// first requirement still free that it meets; null for an empty slot or a hero meeting none.
        /// </summary>
        public static List<BasicRoleRequirement> GetFormationGroupRequirements(int groupID, List<Hero> heroList)
        {
            List<BasicRoleRequirement> result = new List<BasicRoleRequirement>();
            GroupSource source = SourceCache<GroupSource>.GetSource(groupID);
            List<BasicRoleRequirement> freeList = source == null || source.BasicRoleRequirementList.Count == 0
                ? new List<BasicRoleRequirement>()
                : source.BasicRoleRequirementList[0].ToRequirement();
            foreach (Hero hero in heroList)
            {
                BasicRoleRequirement found = hero == null || hero.Data == null
                    ? null
                    : freeList.Find(t => Contains(t, hero.Data.BasicRoleID));
                freeList.Remove(found);
                result.Add(found);
            }
            return result;
        }

        /// <summary>
        /// A group is active when every one of its requirements is met by a different hero of the lineup.
        /// </summary>
        public static bool IsGroupActive(int groupID, List<Hero> heroList)
        {
            GroupSource source = SourceCache<GroupSource>.GetSource(groupID);
            if (source == null || source.BasicRoleRequirementList.Count == 0)
            {
                return false;
            }
            int needed = source.BasicRoleRequirementList[0].ToRequirement().Count;
            return GetFormationGroupRequirements(groupID, heroList).FindAll(t => t != null).Count == needed;
        }

        /// <summary>
        /// Every hero meeting the requirement, the gamer's own or locked (not owned), marked used when
        /// its id is in usedIDList.
        /// </summary>
        public static List<GroupHero_UI> GetRequirementHero(LocalGamer gamer, BasicRoleRequirement requirement, List<int> usedIDList)
        {
            List<GroupHero_UI> list = new List<GroupHero_UI>();
            foreach (HeroSource heroData in SourceCache<HeroSource>.GetSourceList())
            {
                if (Contains(requirement, heroData.BasicRoleID))
                {
                    list.Add(new GroupHero_UI
                    {
                        Hero = gamer.GetHero(heroData.HeroID),
                        HeroData = heroData,
                        IsUsed = usedIDList != null && usedIDList.Contains(heroData.HeroID),
                    });
                }
            }
            return list;
        }
    }
}
